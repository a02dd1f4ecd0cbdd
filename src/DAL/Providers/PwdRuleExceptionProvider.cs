/*
 * Keeps [Ba_PwdRuleException] rows, each pairing a UserID with an ExceptionType, which together
 * form the key. Single-row methods use the Key clause with parameters; the list methods take a
 * WHERE condition as SQL text and return DataSets, whose rows DataRowToModel turns into models.
 */
using System;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class PwdRuleExceptionProvider : ProviderBase
    {
        /// <summary>
        /// Shared by Exists, Delete and GetModel so the three match the same single row.
        /// </summary>
        private const string Key = " WHERE [UserID] = @UserID AND [ExceptionType] = @ExceptionType";

        public bool Exists(string UserID, int ExceptionType)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Ba_PwdRuleException]" + Key, "@UserID", UserID, "@ExceptionType", ExceptionType)) > 0;
        }

        public bool Add(PwdRuleException model)
        {
            // Nothing here checks for a duplicate; Exists tells whether the pair is already
            // stored.
            return Execute("INSERT INTO [Ba_PwdRuleException] ([UserID], [ExceptionType]) VALUES (@UserID, @ExceptionType)",
                "@UserID", model.UserID, "@ExceptionType", model.ExceptionType) > 0;
        }

        public bool Delete(string UserID, int ExceptionType)
        {
            return Execute("DELETE FROM [Ba_PwdRuleException]" + Key, "@UserID", UserID, "@ExceptionType", ExceptionType) > 0;
        }

        public PwdRuleException GetModel(string UserID, int ExceptionType)
        {
            DataTable table = QueryDataSet("SELECT * FROM [Ba_PwdRuleException]" + Key, "@UserID", UserID, "@ExceptionType", ExceptionType).Tables[0];
            // Only the first table of the DataSet is read; no row gives null.
            return table.Rows.Count > 0 ? DataRowToModel(table.Rows[0]) : null;
        }

        public DataSet GetList(string strWhere)
        {
            // strWhere is placed in the SQL as it stands and no parameters are sent, so it must
            // carry its own values.
            return QueryDataSet("SELECT * FROM [Ba_PwdRuleException]" + Where(strWhere));
        }

        /// <summary>
        /// The first Top rows in the order filedOrder (the key where empty).
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            // Top is the last row number; Top 0 or less gives rows BETWEEN 1 AND 0, an empty
            // table.
            return GetListByPage(strWhere, filedOrder, 1, Top);
        }

        public PwdRuleException DataRowToModel(DataRow row)
        {
            return new PwdRuleException
            {
                UserID = Text(row["UserID"]),
                ExceptionType = Value<int>(row["ExceptionType"])
            };
        }

        public int GetRecordCount(string strWhere)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Ba_PwdRuleException]" + Where(strWhere)));
        }

        /// <summary>
        /// Rows startIndex to endIndex (from 1, both included) in the order orderby (the key where
        /// empty), with their row number in [RowNo].
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // The table also has the [RowNo] column from PageSql; for example startIndex 11 and
            // endIndex 20 give the second page of ten.
            return QueryDataSet(PageSql("*", "[Ba_PwdRuleException]" + Where(strWhere), string.IsNullOrEmpty(orderby) ? "[UserID], [ExceptionType]" : orderby),
                "@fromRow", startIndex, "@toRow", endIndex);
        }
    }
}
