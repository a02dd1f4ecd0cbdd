using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class PwdRuleExceptionProvider : ProviderBase
    {
        public bool Exists(string UserID, int ExceptionType)
        {
            throw new NotImplementedException();
        }

        public bool Add(PwdRuleException model)
        {
            throw new NotImplementedException();
        }

        public bool Delete(string UserID, int ExceptionType)
        {
            throw new NotImplementedException();
        }

        public PwdRuleException GetModel(string UserID, int ExceptionType)
        {
            throw new NotImplementedException();
        }

        public DataSet GetList(string strWhere)
        {
            throw new NotImplementedException();
        }

        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            throw new NotImplementedException();
        }

        public PwdRuleException DataRowToModel(DataRow row)
        {
            throw new NotImplementedException();
        }

        public int GetRecordCount(string strWhere)
        {
            throw new NotImplementedException();
        }

        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            throw new NotImplementedException();
        }
    }
}
