/*
 * Stores the setting rows of [UpKeyDatetimeSetting], each an on/off flag with a running date and
 * an hour range plus who created it. Add and Update share one parameter list built by Parameters,
 * and reads map rows through Map. The current setting is taken as the newest row rather than a
 * fixed one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class KeyDatetimeSettingProvider : ProviderBase
    {
        /// <summary>
        /// The setting created last, alone in the list; an empty list when there is none.
        /// </summary>
        public List<UpKeyDatetimeSetting> GetLastSetting()
        {
            int count;
            // A page of rows 1 to 1 ordered by CreateTime then ID, both descending, so a tie in
            // CreateTime goes to the higher ID; the total count is dropped.
            return QueryPage("*", "[UpKeyDatetimeSetting]", "[CreateTime] DESC, [ID] DESC", 1, 1, Map, out count);
        }

        /// <summary>
        /// Sets the new ID on info.
        /// </summary>
        public void Add(UpKeyDatetimeSetting info)
        {
            info.ID = Convert.ToInt32(Scalar("INSERT INTO [UpKeyDatetimeSetting] ([IsOpen], [RunningDate], [HourStart], [HourEnd], [CreateTime], [CreateUserID], [CreateUserName])"
                + " VALUES (@IsOpen, @RunningDate, @HourStart, @HourEnd, @CreateTime, @CreateUserID, @CreateUserName); SELECT SCOPE_IDENTITY()",
                Parameters(info)));
        }

        public void Update(UpKeyDatetimeSetting info)
        {
            // Every column is overwritten, CreateTime and the creator included; an ID with no row
            // changes nothing and raises no error.
            Execute("UPDATE [UpKeyDatetimeSetting] SET [IsOpen] = @IsOpen, [RunningDate] = @RunningDate, [HourStart] = @HourStart, [HourEnd] = @HourEnd,"
                + " [CreateTime] = @CreateTime, [CreateUserID] = @CreateUserID, [CreateUserName] = @CreateUserName WHERE [ID] = @ID",
                Parameters(info));
        }

        public UpKeyDatetimeSetting GetModel(int id)
        {
            return QueryOne("SELECT * FROM [UpKeyDatetimeSetting] WHERE [ID] = @ID", Map, "@ID", id);
        }

        private static object[] Parameters(UpKeyDatetimeSetting info)
        {
            // The INSERT in Add leaves @ID unused; the new ID comes from SCOPE_IDENTITY() instead.
            return new object[]
            {
                "@ID", info.ID, "@IsOpen", info.IsOpen, "@RunningDate", info.RunningDate, "@HourStart", info.HourStart, "@HourEnd", info.HourEnd,
                "@CreateTime", info.CreateTime, "@CreateUserID", info.CreateUserID, "@CreateUserName", info.CreateUserName
            };
        }

        /// <summary>
        /// NULL columns read as false, 0, DateTime.MinValue or "".
        /// </summary>
        private static UpKeyDatetimeSetting Map(IDataRecord r)
        {
            return new UpKeyDatetimeSetting
            {
                ID = Value<int>(r["ID"]),
                IsOpen = Value<bool>(r["IsOpen"]),
                RunningDate = Value<DateTime>(r["RunningDate"]),
                HourStart = Value<int>(r["HourStart"]),
                HourEnd = Value<int>(r["HourEnd"]),
                CreateTime = Value<DateTime>(r["CreateTime"]),
                CreateUserID = Text(r["CreateUserID"]),
                CreateUserName = Text(r["CreateUserName"])
            };
        }
    }
}
