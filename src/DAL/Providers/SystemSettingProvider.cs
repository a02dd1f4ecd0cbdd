/*
 * Stores timestamped setting contents in [SystemSetting] and reads them back: all of them, by id,
 * by creation-time range, or the latest one. GetPage and GetLastSetting both sort by CreateTime
 * and then ID descending. Rows with equal times therefore keep a fixed order, with the higher ID
 * first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SystemSettingProvider : ProviderBase
    {
        public List<SystemSetting> GetAll()
        {
            return Query("SELECT * FROM [SystemSetting] ORDER BY [ID]", Map);
        }

        public void Add(SystemSetting info)
        {
            // ID is left out of the insert, so the table must supply it.
            Execute("INSERT INTO [SystemSetting] ([Content], [CreateTime]) VALUES (@Content, @CreateTime)",
                "@Content", info.Content, "@CreateTime", info.CreateTime);
        }

        public SystemSetting GetById(long id)
        {
            return QueryOne("SELECT * FROM [SystemSetting] WHERE [ID] = @ID", Map, "@ID", id);
        }

        /// <summary>
        /// Settings created from startDateTime to endDateTime (both included), newest first.
        /// </summary>
        public List<SystemSetting> GetPage(DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            return QueryPage("*", "[SystemSetting] WHERE [CreateTime] BETWEEN @StartDateTime AND @EndDateTime", "[CreateTime] DESC, [ID] DESC",
                fromItem, toItem, Map, out itemCount, "@StartDateTime", startDateTime, "@EndDateTime", endDateTime);
        }

        /// <summary>
        /// The setting created last, or null when there is none.
        /// </summary>
        public SystemSetting GetLastSetting()
        {
            int count;
            // Asks for items 1 to 1 of that order, so at most one row comes back; the total in
            // count is not used.
            List<SystemSetting> list = QueryPage("*", "[SystemSetting]", "[CreateTime] DESC, [ID] DESC", 1, 1, Map, out count);
            return list.Count > 0 ? list[0] : null;
        }

        private static SystemSetting Map(IDataRecord r)
        {
            return new SystemSetting
            {
                ID = Value<long>(r["ID"]),
                Content = Text(r["Content"]),
                CreateTime = Value<DateTime>(r["CreateTime"])
            };
        }
    }
}
