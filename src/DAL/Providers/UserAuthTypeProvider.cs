/*
 * Keeps one authentication type per user id in [UserAuthType]. Add, Update and Delete return true
 * when a row changed, and Exists when at least one row matches. Listings return DataSets. GetList
 * with a top count reuses GetListByPage with rows 1 to Top. The page query comes from PageSql and
 * is bound through @fromRow and @toRow.
 */
using System;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class UserAuthTypeProvider : ProviderBase
    {
        public bool Exists(string UserID)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [UserAuthType] WHERE [UserID] = @UserID", "@UserID", UserID)) > 0;
        }

        public bool Add(UserAuthType model)
        {
            // Exists is not checked here; a caller chooses between Add and Update by calling
            // Exists first.
            return Execute("INSERT INTO [UserAuthType] ([UserID], [AuthType]) VALUES (@UserID, @AuthType)", "@UserID", model.UserID, "@AuthType", model.AuthType) > 0;
        }

        public bool Update(UserAuthType model)
        {
            return Execute("UPDATE [UserAuthType] SET [AuthType] = @AuthType WHERE [UserID] = @UserID", "@UserID", model.UserID, "@AuthType", model.AuthType) > 0;
        }

        public bool Delete(string UserID)
        {
            return Execute("DELETE FROM [UserAuthType] WHERE [UserID] = @UserID", "@UserID", UserID) > 0;
        }

        public UserAuthType GetModel(string UserID)
        {
            DataTable table = QueryDataSet("SELECT * FROM [UserAuthType] WHERE [UserID] = @UserID", "@UserID", UserID).Tables[0];
            // Only the first row is used; when none matches, the result is null.
            return table.Rows.Count > 0 ? DataRowToModel(table.Rows[0]) : null;
        }

        public DataSet GetList(string strWhere)
        {
            return QueryDataSet("SELECT * FROM [UserAuthType]" + Where(strWhere));
        }

        /// <summary>
        /// The first Top rows in the order filedOrder (the key where empty).
        /// </summary>
        public DataSet GetList(int Top, string strWhere, string filedOrder)
        {
            // For example, Top 10 asks for rows 1 to 10.
            return GetListByPage(strWhere, filedOrder, 1, Top);
        }

        public UserAuthType DataRowToModel(DataRow row)
        {
            return new UserAuthType
            {
                UserID = Text(row["UserID"]),
                AuthType = Value<int>(row["AuthType"])
            };
        }

        public int GetRecordCount(string strWhere)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [UserAuthType]" + Where(strWhere)));
        }

        /// <summary>
        /// Rows startIndex to endIndex (from 1, both included) in the order orderby (the key where
        /// empty), with their row number in [RowNo].
        /// </summary>
        public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
        {
            // An empty or null orderby falls back to [UserID], so the row numbers follow a fixed
            // order.
            return QueryDataSet(PageSql("*", "[UserAuthType]" + Where(strWhere), string.IsNullOrEmpty(orderby) ? "[UserID]" : orderby),
                "@fromRow", startIndex, "@toRow", endIndex);
        }
    }
}
