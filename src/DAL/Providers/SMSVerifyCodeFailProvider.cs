using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SMSVerifyCodeFailProvider : ProviderBase
    {
        private static readonly SMSVerifyCodeFailProvider _instance = new SMSVerifyCodeFailProvider();

        public static SMSVerifyCodeFailProvider Instance
        {
            get { return _instance; }
        }

        public void Update(SMSVerifyCodeFailInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public void Delete(SMSVerifyCodeFailInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public SMSVerifyCodeFailInfo GetById(string userID)
        {
            throw new NotImplementedException();
        }

        public List<SMSVerifyCodeFailInfo> GetAll(string userID, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            throw new NotImplementedException();
        }
    }
}
