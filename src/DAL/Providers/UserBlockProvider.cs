using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class UserBlockProvider : ProviderBase
    {
        private static readonly UserBlockProvider _instance = new UserBlockProvider();

        public static UserBlockProvider Instance
        {
            get { return _instance; }
        }

        public UserBlock GetById(string userID)
        {
            throw new NotImplementedException();
        }

        public int Update2(UserBlock entityInfo)
        {
            throw new NotImplementedException();
        }

        public int Delete(string userID)
        {
            throw new NotImplementedException();
        }

        public List<UserBlock> GetAll(string userID, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            throw new NotImplementedException();
        }
    }
}
