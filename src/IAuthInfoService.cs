/*
 * Contract for listing, fetching, creating and deleting auth info records, plus counting them by
 * user ID and system code.
 */
using ZALNERA.SSO.Management.DAL.Models;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
	public interface IAuthInfoService
	{
		IEnumerable<AuthInfo> GetAuthInfos();
		AuthInfo GetAuthInfo(int id);
		void CreateAuthInfo(AuthInfo info);
		void DeleteAuthInfo(int id);
	    int GetCountBySystemAndID(string userID, string systemCode);
	}
}
