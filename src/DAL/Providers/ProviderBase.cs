using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    /// <summary>
    /// Base of every provider: the connection helper, and short forms for running SQL. Parameters
    /// are given as name and value pairs, such as ("@UserID", userID).
    /// </summary>
    public abstract class ProviderBase
    {
        /// <summary>
        /// The connectionStrings entry of the main database.
        /// </summary>
        public const string ConnectionName = "SSO";

        /// <summary>
        /// The users that an administrator (@byUserID) may see: those of the administrator's own
        /// organisation.
        /// </summary>
        protected const string UsersOfByUser = "SELECT bu.[UserID] FROM [Users] bu WHERE bu.[OrgID] = (SELECT ba.[OrgID] FROM [Users] ba WHERE ba.[UserID] = @byUserID)";

        public DataConnection CreateConnection()
        {
            return new DataConnection(ConnectionName);
        }

        protected List<T> Query<T>(string sql, Func<IDataRecord, T> map, params object[] parameters)
        {
            var list = new List<T>();
            using (DataConnection db = CreateConnection())
            using (DbCommand cmd = db.CreateTextCommand(sql, parameters))
            using (DbDataReader rd = cmd.ExecuteReader())
            {
                while (rd.Read())
                {
                    list.Add(map(rd));
                }
            }
            return list;
        }

        /// <summary>
        /// The first row mapped, or null when there is none.
        /// </summary>
        protected T QueryOne<T>(string sql, Func<IDataRecord, T> map, params object[] parameters) where T : class
        {
            List<T> list = Query(sql, map, parameters);
            return list.Count > 0 ? list[0] : null;
        }

        protected int Execute(string sql, params object[] parameters)
        {
            using (DataConnection db = CreateConnection())
            using (DbCommand cmd = db.CreateTextCommand(sql, parameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        protected object Scalar(string sql, params object[] parameters)
        {
            using (DataConnection db = CreateConnection())
            using (DbCommand cmd = db.CreateTextCommand(sql, parameters))
            {
                return cmd.ExecuteScalar();
            }
        }

        protected DataSet QueryDataSet(string sql, params object[] parameters)
        {
            using (DataConnection db = CreateConnection())
            using (DbCommand cmd = db.CreateTextCommand(sql, parameters))
            {
                return db.Fill(cmd);
            }
        }

        /// <summary>
        /// Rows fromRow to toRow (from 1, both included) of "SELECT columns FROM fromWhere" in the
        /// given order, with the number of all matching rows.
        /// </summary>
        protected List<T> QueryPage<T>(string columns, string fromWhere, string orderBy, int fromRow, int toRow, Func<IDataRecord, T> map, out int count, params object[] parameters)
        {
            count = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + fromWhere, parameters));
            var all = new List<object>(parameters) { "@fromRow", fromRow, "@toRow", toRow };
            return Query(PageSql(columns, fromWhere, orderBy), map, all.ToArray());
        }

        /// <summary>
        /// Page pageIndex (from 1) of pageSize rows of "SELECT * FROM fromWhere", sorted by orderBy
        /// (each column of key when empty) ascending or descending, with the number of all matching rows.
        /// </summary>
        protected List<T> QuerySortedPage<T>(string fromWhere, string orderBy, bool asc, string key, int pageIndex, int pageSize, Func<IDataRecord, T> map, out int count, params object[] parameters)
        {
            string direction = asc ? " ASC" : " DESC";
            return QueryPage("*", fromWhere, (string.IsNullOrEmpty(orderBy) ? key.Replace(",", direction + ",") : orderBy) + direction,
                (pageIndex - 1) * pageSize + 1, pageIndex * pageSize, map, out count, parameters);
        }

        /// <summary>
        /// Rows @fromRow to @toRow of "SELECT columns FROM fromWhere" in the given order, with their
        /// row number in [RowNo].
        /// </summary>
        protected static string PageSql(string columns, string fromWhere, string orderBy)
        {
            return "SELECT * FROM (SELECT " + columns + ", ROW_NUMBER() OVER (ORDER BY " + orderBy + ") AS [RowNo] FROM " + fromWhere
                + ") p WHERE p.[RowNo] BETWEEN @fromRow AND @toRow ORDER BY p.[RowNo]";
        }

        /// <summary>
        /// " WHERE strWhere", or nothing for an empty strWhere.
        /// </summary>
        protected static string Where(string strWhere)
        {
            return string.IsNullOrEmpty(strWhere) ? "" : " WHERE " + strWhere;
        }

        /// <summary>
        /// A text column's value; NULL gives "".
        /// </summary>
        protected static string Text(object value)
        {
            return value == DBNull.Value ? "" : value.ToString();
        }

        /// <summary>
        /// A column's value converted to T; NULL gives T's default.
        /// </summary>
        protected static T Value<T>(object value)
        {
            if (value == null || value == DBNull.Value)
            {
                return default(T);
            }
            if (value is T)
            {
                return (T)value;
            }
            if (typeof(T) == typeof(Guid))
            {
                return (T)(object)new Guid(value.ToString());
            }
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
