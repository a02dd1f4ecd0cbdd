/*
 * Records which user ids are blocked in [UserBlock], one row per user, through one shared
 * instance. Update2 stores a block whether or not one exists already. GetAll pages through the
 * blocks with an optional filter on part of the id.
 */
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
            return QueryOne("SELECT * FROM [UserBlock] WHERE [UserID] = @UserID", Map, "@UserID", userID);
        }

        /// <summary>
        /// Stores the block, inserting it when the user has none; returns the rows changed.
        /// </summary>
        public int Update2(UserBlock entityInfo)
        {
            // The update leaves the data as it is but reports whether the user's row exists. On
            // zero rows the insert adds it; for example, a new user gives 0 here and then 1 from
            // the insert.
            int rows = Execute("UPDATE [UserBlock] SET [UserID] = @UserID WHERE [UserID] = @UserID", "@UserID", entityInfo.UserID);
            return rows > 0 ? rows : Execute("INSERT INTO [UserBlock] ([UserID]) VALUES (@UserID)", "@UserID", entityInfo.UserID);
        }

        public int Delete(string userID)
        {
            return Execute("DELETE FROM [UserBlock] WHERE [UserID] = @UserID", "@UserID", userID);
        }

        /// <summary>
        /// A page of the blocks whose user id contains userID (an empty one matches all).
        /// </summary>
        public List<UserBlock> GetAll(string userID, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            // The LIKE condition is added only for a non-empty id; @UserID is passed either way.
            string where = "[UserBlock]" + (string.IsNullOrEmpty(userID) ? "" : " WHERE [UserID] LIKE CONCAT('%', @UserID, '%')");
            return QuerySortedPage(where, orderBy, asc, "[UserID]", pageIndex, pageSize, Map, out recordCount, "@UserID", userID);
        }

        private static UserBlock Map(IDataRecord r)
        {
            return new UserBlock
            {
                UserID = Text(r["UserID"])
            };
        }
    }
}
