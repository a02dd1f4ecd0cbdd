/*
 * Writes and pages the [Log] table of login and authentication events. Log IDs come from the
 * caller, not the database. GetLogPage builds its WHERE text from only the filters given and hands
 * it to QueryPage, which counts the matching rows and then returns one numbered slice of them,
 * newest first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class LogProvider : ProviderBase
    {
        public List<Log> GetAll()
        {
            // LogID breaks ties between logs of the same time, so the order is stable.
            return Query("SELECT * FROM [Log] ORDER BY [LogTime] DESC, [LogID]", Map);
        }

        public void Add(Log info)
        {
            Execute("INSERT INTO [Log] ([LogID], [UserID], [LogTime], [SystemCode], [LoginIP], [AuthNum], [AuthToke], [AuthMAC], [LogType], [Message])"
                + " VALUES (@LogID, @UserID, @LogTime, @SystemCode, @LoginIP, @AuthNum, @AuthToke, @AuthMAC, @LogType, @Message)",
                "@LogID", info.LogID, "@UserID", info.UserID, "@LogTime", info.LogTime, "@SystemCode", info.SystemCode, "@LoginIP", info.LoginIP,
                "@AuthNum", info.AuthNum, "@AuthToke", info.AuthToke, "@AuthMAC", info.AuthMAC, "@LogType", info.LogType, "@Message", info.Message);
        }

        public List<Log> GetLogPage(string userID, int logType, DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            // A null byUserID leaves out the organisation filter.
            return GetLogPage(userID, logType, startDateTime, endDateTime, null, fromItem, toItem, out itemCount);
        }

        /// <summary>
        /// Logs from startDateTime to endDateTime (both included), newest first. An empty userID,
        /// a logType of 0 and an empty byUserID filter nothing.
        /// </summary>
        public List<Log> GetLogPage(string userID, int logType, DateTime startDateTime, DateTime endDateTime, string byUserID, int fromItem, int toItem, out int itemCount)
        {
            // Only the filter text varies; for example userID "u1", logType 0 and no byUserID give
            // the time range and [UserID] = @UserID, with no LogType test.
            string fromWhere = "[Log] WHERE [LogTime] BETWEEN @StartDateTime AND @EndDateTime"
                + (string.IsNullOrEmpty(userID) ? "" : " AND [UserID] = @UserID")
                + (logType == 0 ? "" : " AND [LogType] = @LogType")
                + (string.IsNullOrEmpty(byUserID) ? "" : " AND [UserID] IN (" + UsersOfByUser + ")");
            // All five parameters are always sent, including those the built text doesn't name; a
            // null userID or byUserID goes as DBNull. Rows fromItem to toItem, e.g. 1 to 20 for
            // the first page.
            return QueryPage("*", fromWhere, "[LogTime] DESC, [LogID]", fromItem, toItem, Map, out itemCount,
                "@StartDateTime", startDateTime, "@EndDateTime", endDateTime, "@UserID", userID, "@LogType", logType, "@byUserID", byUserID);
        }

        private static Log Map(IDataRecord r)
        {
            return new Log
            {
                LogID = Value<Guid>(r["LogID"]),
                UserID = Text(r["UserID"]),
                LogTime = Value<DateTime>(r["LogTime"]),
                SystemCode = Text(r["SystemCode"]),
                LoginIP = Text(r["LoginIP"]),
                AuthNum = Text(r["AuthNum"]),
                AuthToke = Text(r["AuthToke"]),
                AuthMAC = Text(r["AuthMAC"]),
                LogType = Value<int>(r["LogType"]),
                Message = Text(r["Message"])
            };
        }
    }
}
