/*
 * Stores verification codes in the VerifyCode table, keyed by BizCode and UserID, through the
 * ProviderBase helpers QueryOne, Execute, QuerySortedPage and Scalar. Map turns each row into a
 * VerifyCodeInfo. Every keyed statement appends Key, so Get, Delete, Update, AddErrorCount and
 * UpDateErrorCount all act on the same pair. Update is an upsert: it tries the UPDATE first and
 * inserts only when no row matched. GetCurrent returns the database server's clock, not the
 * host's.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class VerifyCodeProvider : ProviderBase
    {
        private const string Key = " WHERE [BizCode] = @BizCode AND [UserID] = @UserID";

        private static readonly VerifyCodeProvider _instance = new VerifyCodeProvider();

        public static VerifyCodeProvider Instance
        {
            get { return _instance; }
        }

        public VerifyCodeInfo Get(int bizCode, string userID)
        {
            // ORDER BY puts the newest row first, so a pair with several rows yields its latest
            // code.
            return QueryOne("SELECT * FROM [VerifyCode]" + Key + " ORDER BY [CreateTime] DESC", Map, "@BizCode", bizCode, "@UserID", userID);
        }

        /// <summary>
        /// The latest code created on the day of createTime.
        /// </summary>
        public VerifyCodeInfo Get(int bizCode, string userID, DateTime createTime)
        {
            // This is a half-open day range. A createTime at 15:30 gives @Day at that day's
            // midnight and @NextDay at the next midnight, so a row at exactly the next midnight is
            // excluded by the strict <.
            return QueryOne("SELECT * FROM [VerifyCode]" + Key + " AND [CreateTime] >= @Day AND [CreateTime] < @NextDay ORDER BY [CreateTime] DESC", Map,
                "@BizCode", bizCode, "@UserID", userID, "@Day", createTime.Date, "@NextDay", createTime.Date.AddDays(1));
        }

        public int Delete(int bizCode, string userID)
        {
            return Execute("DELETE FROM [VerifyCode]" + Key, "@BizCode", bizCode, "@UserID", userID);
        }

        public void Update(VerifyCodeInfo entityInfo)
        {
            // One array serves both the UPDATE and the fallback INSERT because both statements use
            // the same parameter names.
            object[] parameters =
            {
                "@BizCode", entityInfo.BizCode, "@UserID", entityInfo.UserID, "@SerialNo", entityInfo.SerialNo, "@VerifyCode", entityInfo.VerifyCode,
                "@CreateTime", entityInfo.CreateTime, "@ExpireTime", entityInfo.ExpireTime, "@ErrorCount", entityInfo.ErrorCount
            };
            // Execute returns the affected row count, and 0 means the pair has no row yet.
            if (Execute("UPDATE [VerifyCode] SET [SerialNo] = @SerialNo, [VerifyCode] = @VerifyCode, [CreateTime] = @CreateTime, [ExpireTime] = @ExpireTime, [ErrorCount] = @ErrorCount" + Key, parameters) == 0)
            {
                Execute("INSERT INTO [VerifyCode] ([BizCode], [UserID], [SerialNo], [VerifyCode], [CreateTime], [ExpireTime], [ErrorCount])"
                    + " VALUES (@BizCode, @UserID, @SerialNo, @VerifyCode, @CreateTime, @ExpireTime, @ErrorCount)", parameters);
            }
        }

        public void AddErrorCount(int bizCode, string userID)
        {
            // The increment happens inside SQL, so no prior read is needed, and a pair with no row
            // changes nothing.
            Execute("UPDATE [VerifyCode] SET [ErrorCount] = [ErrorCount] + 1" + Key, "@BizCode", bizCode, "@UserID", userID);
        }

        /// <summary>
        /// An empty userID or a bizCode of 0 filters nothing; errorCount keeps the rows with at least
        /// that many errors.
        /// </summary>
        public List<VerifyCodeInfo> GetAll(string userID, int bizCode, int errorCount, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            // COALESCE makes a null userID filter like an empty one. The text "[BizCode],
            // [UserID]" is passed as the fallback order beside orderBy.
            return QuerySortedPage("[VerifyCode] WHERE (COALESCE(@UserID, '') = '' OR [UserID] = @UserID) AND (@BizCode = 0 OR [BizCode] = @BizCode) AND [ErrorCount] >= @ErrorCount",
                orderBy, asc, "[BizCode], [UserID]", pageIndex, pageSize, Map, out recordCount, "@UserID", userID, "@BizCode", bizCode, "@ErrorCount", errorCount);
        }

        public int UpDateErrorCount(int bizCode, string userID, int errorCount)
        {
            // The returned row count is 0 when the pair has no code.
            return Execute("UPDATE [VerifyCode] SET [ErrorCount] = @ErrorCount" + Key, "@BizCode", bizCode, "@UserID", userID, "@ErrorCount", errorCount);
        }

        public DateTime GetCurrent()
        {
            return Convert.ToDateTime(Scalar("SELECT CURRENT_TIMESTAMP"));
        }

        private static VerifyCodeInfo Map(IDataRecord r)
        {
            return new VerifyCodeInfo
            {
                BizCode = Value<int>(r["BizCode"]),
                UserID = Text(r["UserID"]),
                SerialNo = Text(r["SerialNo"]),
                VerifyCode = Text(r["VerifyCode"]),
                CreateTime = Value<DateTime>(r["CreateTime"]),
                ExpireTime = Value<DateTime>(r["ExpireTime"]),
                ErrorCount = Value<int>(r["ErrorCount"])
            };
        }
    }
}
