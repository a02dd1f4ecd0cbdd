/*
 * Keeps one [SMSVerifyCodeFail] row per user, with an effective time and a deadline number. A
 * single shared Instance is exposed, while each call still opens its own connection through
 * ProviderBase. Update writes or creates the row, and GetAll pages the rows with QuerySortedPage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SMSVerifyCodeFailProvider : ProviderBase
    {
        private static readonly SMSVerifyCodeFailProvider _instance = new SMSVerifyCodeFailProvider();

        public static SMSVerifyCodeFailProvider Instance
        {
            get { return _instance; }
        }

        public void Update(SMSVerifyCodeFailInfo entityInfo)
        {
            object[] parameters = { "@UserID", entityInfo.UserID, "@EffectiveTime", entityInfo.EffectiveTime, "@Deadline", entityInfo.Deadline };
            // Tries UPDATE first and INSERTs only when no row matched, so a user keeps one row;
            // both statements reuse the same parameters.
            if (Execute("UPDATE [SMSVerifyCodeFail] SET [EffectiveTime] = @EffectiveTime, [Deadline] = @Deadline WHERE [UserID] = @UserID", parameters) == 0)
            {
                Execute("INSERT INTO [SMSVerifyCodeFail] ([UserID], [EffectiveTime], [Deadline]) VALUES (@UserID, @EffectiveTime, @Deadline)", parameters);
            }
        }

        public void Delete(SMSVerifyCodeFailInfo entityInfo)
        {
            Execute("DELETE FROM [SMSVerifyCodeFail] WHERE [UserID] = @UserID", "@UserID", entityInfo.UserID);
        }

        public SMSVerifyCodeFailInfo GetById(string userID)
        {
            return QueryOne("SELECT * FROM [SMSVerifyCodeFail] WHERE [UserID] = @UserID", Map, "@UserID", userID);
        }

        /// <summary>
        /// An empty userID filters nothing.
        /// </summary>
        public List<SMSVerifyCodeFailInfo> GetAll(string userID, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            // COALESCE turns a null @UserID into '', so null and empty both select every row.
            // Sorted by orderBy, or [UserID] when empty, with the direction appended: orderBy
            // "[Deadline]", asc false, pageIndex 2, pageSize 10 give [Deadline] DESC, rows 11 to
            // 20.
            return QuerySortedPage("[SMSVerifyCodeFail] WHERE COALESCE(@UserID, '') = '' OR [UserID] = @UserID",
                orderBy, asc, "[UserID]", pageIndex, pageSize, Map, out recordCount, "@UserID", userID);
        }

        private static SMSVerifyCodeFailInfo Map(IDataRecord r)
        {
            return new SMSVerifyCodeFailInfo
            {
                UserID = Text(r["UserID"]),
                EffectiveTime = Value<DateTime>(r["EffectiveTime"]),
                Deadline = Value<int>(r["Deadline"])
            };
        }
    }
}
