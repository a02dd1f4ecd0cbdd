using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class VerifyCodeProvider : ProviderBase
    {
        private static readonly VerifyCodeProvider _instance = new VerifyCodeProvider();

        public static VerifyCodeProvider Instance
        {
            get { return _instance; }
        }

        public VerifyCodeInfo Get(int bizCode, string userID)
        {
            throw new NotImplementedException();
        }

        public VerifyCodeInfo Get(int bizCode, string userID, DateTime createTime)
        {
            throw new NotImplementedException();
        }

        public int Delete(int bizCode, string userID)
        {
            throw new NotImplementedException();
        }

        public void Update(VerifyCodeInfo entityInfo)
        {
            throw new NotImplementedException();
        }

        public void AddErrorCount(int bizCode, string userID)
        {
            throw new NotImplementedException();
        }

        public List<VerifyCodeInfo> GetAll(string userID, int bizCode, int errorCount, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            throw new NotImplementedException();
        }

        public int UpDateErrorCount(int bizCode, string userID, int errorCount)
        {
            throw new NotImplementedException();
        }

        public DateTime GetCurrent()
        {
            throw new NotImplementedException();
        }
    }
}
