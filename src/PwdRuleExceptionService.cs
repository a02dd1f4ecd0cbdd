/*
 * Wraps PwdRuleExceptionProvider for per-user password-rule exceptions keyed by user ID and
 * exception type, converting DataSet results to model lists where asked. One provider instance is
 * held for the service's lifetime and used by every method. Only the two-argument Exists consults
 * the PwdRuleException app setting; every other method goes to the provider without checking it.
 */
using System.Data;
using System.Collections.Generic;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility;
namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// Ba_PwdRuleException
    /// </summary>
    public class PwdRuleExceptionService
    {
        private readonly PwdRuleExceptionProvider dal = new PwdRuleExceptionProvider();
        public PwdRuleExceptionService()
        { }

        public bool Exists(string UserID, int ExceptionType)
        {
            string exceptionConfig = ConfigSettings.GetAppSetting("PwdRuleException");
            // This is an exact, case-sensitive match, so "True" or a missing setting makes every
            // user report no exception without touching the database.
            if (exceptionConfig == "true")
            {
                return dal.Exists(UserID, ExceptionType);
            }
            else
            {
                return false;
            }

        }
        public bool Exists(string UserID)
        {
            // Type 0 is always used and the setting is not checked, so this overload can return
            // true where the two-argument one returns false.
            return dal.Exists(UserID, 0);
        }
        public bool Add(PwdRuleException model)
        {
            return dal.Add(model);
        }

        public bool Delete(string UserID, int ExceptionType)
        {

            return dal.Delete(UserID, ExceptionType);
        }

        public PwdRuleException GetModel(string UserID, int ExceptionType)
        {

            return dal.GetModel(UserID, ExceptionType);
        }

        public DataSet GetList(string strWhere)
        {
            return dal.GetList(strWhere);
        }

        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(Top, strWhere, filedOrder);
        }

        public List<PwdRuleException> GetModelList(string strWhere)
        {
            DataSet ds = dal.GetList(strWhere);
            // Only the first table of the DataSet is converted.
            return DataTableToList(ds.Tables[0]);
        }

        public List<PwdRuleException> DataTableToList(DataTable dt)
        {
            List<PwdRuleException> modelList = new List<PwdRuleException>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                PwdRuleException model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // Rows the provider turns into null are dropped, so the list can be shorter
                    // than the table; an empty table gives an empty list.
                    model = dal.DataRowToModel(dt.Rows[n]);
                    if (model != null)
                    {
                        modelList.Add(model);
                    }
                }
            }
            return modelList;
        }

        public DataSet GetAllList()
        {
            // An empty filter string is passed as the where clause.
            return GetList("");
        }

        public int GetRecordCount(string strWhere)
        {
            return dal.GetRecordCount(strWhere);
        }
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
        }
    }
}
