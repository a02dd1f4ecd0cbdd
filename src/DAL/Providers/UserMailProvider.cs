using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class UserMailProvider : ProviderBase
    {
        private static readonly UserMailProvider _instance = new UserMailProvider();

        public static UserMailProvider Instance
        {
            get { return _instance; }
        }

        public UserMailInfo GetById(string userID)
        {
            throw new NotImplementedException();
        }

        public UserMailInfo GetById(string userID, string email)
        {
            throw new NotImplementedException();
        }

        public UserMailInfo GetFromUserMail(string userID, string email)
        {
            throw new NotImplementedException();
        }

        public void Add(UserMailInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public void Update(UserMailInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public int UpdateUserMail(UserMailInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public void Delete(UserMailInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public int Delete(string userID, string email)
        {
            throw new NotImplementedException();
        }

        public List<UserMailInfo> GetAll()
        {
            throw new NotImplementedException();
        }

        public List<UserMailInfo> GetAll(string userID, string email, int mailServerId, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            throw new NotImplementedException();
        }

        public List<MailServerInfo> GetAllMailServer()
        {
            throw new NotImplementedException();
        }
    }
}
