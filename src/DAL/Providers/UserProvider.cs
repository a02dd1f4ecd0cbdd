/*
 * Handles user accounts in [Users]: whole-row inserts and updates, searches, password changes and
 * status changes. Whole rows go through Parameters and Map, which cover the same thirteen columns.
 * Password changes share SetPassword, which always rewrites the password and its two dates. The
 * SQL tail it receives can add the second password and the old-password check. Status changes
 * share UpdateStatus, which always writes UserAccountControl and at most one more column. Several
 * searches return DataSets, and some take raw condition text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class UserProvider : ProviderBase
    {
        public List<User> GetAll()
        {
            return Query("SELECT * FROM [Users] ORDER BY [UserID]", Map);
        }

        public User GetUser(string id)
        {
            return GetById(id);
        }

        public User GetById(string id)
        {
            return QueryOne("SELECT * FROM [Users] WHERE [UserID] = @UserID", Map, "@UserID", id);
        }

        public void Add(User info)
        {
            // UserID comes from the caller, since the insert names it explicitly.
            Execute("INSERT INTO [Users] ([UserID], [UserName], [OrgID], [PositionID], [Mobil], [Email], [RTXNo], [Password], [Password2], [PwdLastSet], [PwdExpires], [UserAccountControl], [UserMustChangePasswordOnNextLogon])"
                + " VALUES (@UserID, @UserName, @OrgID, @PositionID, @Mobil, @Email, @RTXNo, @Password, @Password2, @PwdLastSet, @PwdExpires, @UserAccountControl, @UserMustChangePasswordOnNextLogon)",
                Parameters(info));
        }

        public void Update(User info)
        {
            Execute("UPDATE [Users] SET [UserName] = @UserName, [OrgID] = @OrgID, [PositionID] = @PositionID, [Mobil] = @Mobil, [Email] = @Email, [RTXNo] = @RTXNo,"
                + " [Password] = @Password, [Password2] = @Password2, [PwdLastSet] = @PwdLastSet, [PwdExpires] = @PwdExpires, [UserAccountControl] = @UserAccountControl,"
                + " [UserMustChangePasswordOnNextLogon] = @UserMustChangePasswordOnNextLogon WHERE [UserID] = @UserID",
                Parameters(info));
        }

        public void Delete(User info)
        {
            Execute("DELETE FROM [Users] WHERE [UserID] = @UserID", "@UserID", info.UserID);
        }

        public List<string> GetUserIDsByUserName(string userName)
        {
            // Matches the name anywhere in the text; the lambda reads only the id column.
            return Query("SELECT [UserID] FROM [Users] WHERE [UserName] LIKE CONCAT('%', @UserName, '%') ORDER BY [UserID]", r => Text(r["UserID"]), "@UserName", userName);
        }

        public List<User> GetUsersByIDAndName(string userID, string userName, int pageIndex, int pageSize, out int recordCount)
        {
            // Passing null for byUserID leaves out the administrator filter.
            return GetUsersByIDAndName(userID, userName, null, pageIndex, pageSize, out recordCount);
        }

        /// <summary>
        /// Users whose id and name contain userID and userName (an empty one matches all), of the
        /// organisation of the administrator byUserID (empty for all).
        /// </summary>
        public List<User> GetUsersByIDAndName(string userID, string userName, string byUserID, int pageIndex, int pageSize, out int recordCount)
        {
            string where = "[Users] WHERE 1 = 1";
            if (!string.IsNullOrEmpty(userID))
            {
                where += " AND [UserID] LIKE CONCAT('%', @UserID, '%')";
            }
            if (!string.IsNullOrEmpty(userName))
            {
                where += " AND [UserName] LIKE CONCAT('%', @UserName, '%')";
            }
            // The id list comes from the SQL in UsersOfByUser, inserted here as a subquery.
            if (!string.IsNullOrEmpty(byUserID))
            {
                where += " AND [UserID] IN (" + UsersOfByUser + ")";
            }
            // No orderBy is given, only ascending order and the [UserID] default.
            return QuerySortedPage(where, null, true, "[UserID]", pageIndex, pageSize, Map, out recordCount,
                "@UserID", userID, "@UserName", userName, "@byUserID", byUserID);
        }

        public List<User> GetUsersPageBySqlWhere(string sqlWhere, int fromItem, int toItem, out int itemCount)
        {
            return QueryPage("*", "[Users]" + Where(sqlWhere), "[UserID]", fromItem, toItem, Map, out itemCount);
        }

        public bool ModifyPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, string oldPwd)
        {
            // The old password must equal the stored one; otherwise no row changes and the result
            // is false.
            return SetPassword(" WHERE [UserID] = @UserID AND [Password] = @OldPassword", userId, pwdLastSet, pwdExpires, pwd, "@OldPassword", oldPwd);
        }

        public bool ModifyPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, string pwd2, string oldPwd)
        {
            return SetPassword(", [Password2] = @Password2 WHERE [UserID] = @UserID AND [Password] = @OldPassword", userId, pwdLastSet, pwdExpires, pwd,
                "@Password2", pwd2, "@OldPassword", oldPwd);
        }

        public bool ResetPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd)
        {
            // A reset skips the old-password check, so it changes the row whenever the user id
            // exists.
            return SetPassword(" WHERE [UserID] = @UserID", userId, pwdLastSet, pwdExpires, pwd);
        }

        public bool ResetPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, string pwd2)
        {
            // Like the four-argument reset, but it also writes [Password2].
            return SetPassword(", [Password2] = @Password2 WHERE [UserID] = @UserID", userId, pwdLastSet, pwdExpires, pwd, "@Password2", pwd2);
        }

        public int UpDateUserStatus(User userinfo)
        {
            // Only UserID and UserAccountControl are taken from userinfo.
            return UpDateUserStatus(userinfo.UserID, userinfo.UserAccountControl);
        }

        public int UpDateUserStatus(string userID, int userAccountControl)
        {
            return UpdateStatus(userID, userAccountControl, null, null);
        }

        public int UpDateUserPwdExpires(string userID, int userAccountControl, DateTime pwdExpires)
        {
            return UpdateStatus(userID, userAccountControl, "PwdExpires", pwdExpires);
        }

        public int UpDateUserMustChangePasswordOnNextLogon(string userID, bool userMustChangePasswordOnNextLogon, int userAccountControl)
        {
            return UpdateStatus(userID, userAccountControl, "UserMustChangePasswordOnNextLogon", userMustChangePasswordOnNextLogon);
        }

        public int UpDateUserPwdLastSet(string userID, int userAccountControl, DateTime pwdLastSet)
        {
            return UpdateStatus(userID, userAccountControl, "PwdLastSet", pwdLastSet);
        }

        /// <summary>
        /// The rows of the stored procedure ProcedureName, given strWhere as its parameter @strWhere.
        /// </summary>
        public DataSet GetListByProcedure(string strWhere, string ProcedureName)
        {
            // The connection and the command are both disposed on leaving, after Fill has produced
            // the DataSet.
            using (DataConnection db = CreateConnection())
            using (DbCommand cmd = db.CreateTextCommand(ProcedureName, new object[] { "@strWhere", strWhere }))
            {
                // Switches the command so that ProcedureName runs as a stored procedure, with
                // @strWhere as its parameter.
                cmd.CommandType = CommandType.StoredProcedure;
                return db.Fill(cmd);
            }
        }

        /// <summary>
        /// The users of organisation groupid, narrowed by strWhere.
        /// </summary>
        public DataSet GetUserListByOrgID(string strWhere, int groupid)
        {
            // When strWhere is given it is wrapped in parentheses, so an OR inside it cannot widen
            // the OrgID filter.
            return QueryDataSet("SELECT * FROM [Users] WHERE [OrgID] = @OrgID" + (string.IsNullOrEmpty(strWhere) ? "" : " AND (" + strWhere + ")") + " ORDER BY [UserID]",
                "@OrgID", groupid);
        }

        /// <summary>
        /// The users of the organisations in orgidList (ids separated by commas), with [Enabled] 1
        /// where the user's own allowance of systemCode is enabled, else 0.
        /// </summary>
        public DataSet QuerySystemUserListByOrgID(string systemCode, string orgidList)
        {
            // For example, "3,5" gives @org0 = 3 and @org1 = 5, and the clause IN (@org0, @org1).
            // Each id must parse as a long or Convert.ToInt64 throws; an empty list yields one
            // empty id and fails the same way.
            string[] orgIDs = orgidList.Split(',');
            string[] names = new string[orgIDs.Length];
            var parameters = new List<object> { "@SystemCode", systemCode };
            for (int i = 0; i < orgIDs.Length; i++)
            {
                names[i] = "@org" + i;
                parameters.Add(names[i]);
                parameters.Add(Convert.ToInt64(orgIDs[i]));
            }
            // The LEFT JOIN keeps users with no row for systemCode, and the CASE turns their NULL
            // into 0.
            return QueryDataSet("SELECT u.*, CASE WHEN ucs.[Enabled] = 1 THEN 1 ELSE 0 END AS [Enabled] FROM [Users] u"
                + " LEFT JOIN [UserConnectedSystem] ucs ON ucs.[UserID] = u.[UserID] AND ucs.[SystemCode] = @SystemCode"
                + " WHERE u.[OrgID] IN (" + string.Join(", ", names) + ") ORDER BY u.[OrgID], u.[UserID]", parameters.ToArray());
        }

        private bool SetPassword(string rest, string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, params object[] more)
        {
            // The fixed parameters are appended after the extras from more, so both sets reach the
            // one statement.
            var parameters = new List<object>(more) { "@UserID", userId, "@Password", pwd, "@PwdLastSet", pwdLastSet, "@PwdExpires", pwdExpires };
            // rest supplies the WHERE clause and may first add [Password2]; the result is true
            // when Execute reports more than zero rows.
            return Execute("UPDATE [Users] SET [Password] = @Password, [PwdLastSet] = @PwdLastSet, [PwdExpires] = @PwdExpires" + rest, parameters.ToArray()) > 0;
        }

        /// <summary>
        /// Sets the user's UserAccountControl and, where column is given, that column to value.
        /// </summary>
        private int UpdateStatus(string userID, int userAccountControl, string column, object value)
        {
            // For example, column PwdExpires gives SET [UserAccountControl] = @UserAccountControl,
            // [PwdExpires] = @Value. With no column, @Value is still passed but not named in the
            // SQL.
            return Execute("UPDATE [Users] SET [UserAccountControl] = @UserAccountControl" + (column == null ? "" : ", [" + column + "] = @Value") + " WHERE [UserID] = @UserID",
                "@UserID", userID, "@UserAccountControl", userAccountControl, "@Value", value);
        }

        private static object[] Parameters(User info)
        {
            return new object[]
            {
                "@UserID", info.UserID, "@UserName", info.UserName, "@OrgID", info.OrgID, "@PositionID", info.PositionID, "@Mobil", info.Mobil,
                "@Email", info.Email, "@RTXNo", info.RTXNo, "@Password", info.Password, "@Password2", info.Password2, "@PwdLastSet", info.PwdLastSet,
                "@PwdExpires", info.PwdExpires, "@UserAccountControl", info.UserAccountControl,
                "@UserMustChangePasswordOnNextLogon", info.UserMustChangePasswordOnNextLogon
            };
        }

        internal static User Map(IDataRecord r)
        {
            return new User
            {
                UserID = Text(r["UserID"]),
                UserName = Text(r["UserName"]),
                OrgID = Value<long>(r["OrgID"]),
                PositionID = Value<int>(r["PositionID"]),
                Mobil = Text(r["Mobil"]),
                Email = Text(r["Email"]),
                RTXNo = Text(r["RTXNo"]),
                Password = Text(r["Password"]),
                Password2 = Text(r["Password2"]),
                PwdLastSet = Value<DateTime>(r["PwdLastSet"]),
                PwdExpires = Value<DateTime>(r["PwdExpires"]),
                UserAccountControl = Value<int>(r["UserAccountControl"]),
                UserMustChangePasswordOnNextLogon = Value<bool>(r["UserMustChangePasswordOnNextLogon"])
            };
        }
    }
}
