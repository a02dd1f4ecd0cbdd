/*
 * Manages upgrade runs in [UPSystemUpgrade] and their per-system rows in [UPSystemVersionUpgrade],
 * which are located by VersionNo together with SystemCode. Add reads back the identity the
 * database gives a new upgrade, and later CreateUPSystemVersionUpgrade calls must carry that
 * VersionNo. The IsOpen and Flness flags are switched by version, by UpTimeID, or for a whole task
 * type. The strWhere methods append caller-written condition text after the table name through
 * Where, with no parameters. MapUpgrade is shared with SystemQuartzProvider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SystemUpgradeProvider : ProviderBase
    {
        /// <summary>
        /// The version rows of the upgrade of taskType with the highest VersionNo.
        /// </summary>
        public List<UPSystemVersionUpgrade> GetLastSYSUpgrade(int taskType)
        {
            // The subquery picks the largest VersionNo among upgrades of taskType. If there are
            // none it yields NULL, the equality matches nothing and the list is empty. For
            // example, upgrades 3 and 7 of type 2 give the rows of version 7.
            return Query("SELECT * FROM [UPSystemVersionUpgrade] WHERE [VersionNo] = (SELECT MAX(u.[VersionNo]) FROM [UPSystemUpgrade] u WHERE u.[TaskType] = @TaskType) ORDER BY [SystemCode]",
                MapVersion, "@TaskType", taskType);
        }

        public List<UPSystemVersionUpgrade> GetUPSystemVersionUpgradeByVersionID(int versionID)
        {
            return Query("SELECT * FROM [UPSystemVersionUpgrade] WHERE [VersionNo] = @VersionNo ORDER BY [SystemCode]", MapVersion, "@VersionNo", versionID);
        }

        /// <summary>
        /// Sets the new VersionNo on info; CreateTime is the time of the insert.
        /// </summary>
        public void Add(UPSystemUpgrade info)
        {
            // Both statements run in one batch, so SCOPE_IDENTITY returns the identity made by
            // this insert. It comes back as a decimal, hence Convert.ToInt32. CreateTime is taken
            // from the server clock; info.CreateTime is neither sent nor set.
            info.VersionNo = Convert.ToInt32(Scalar("INSERT INTO [UPSystemUpgrade] ([UpTimeID], [TaskType], [IsOpen], [Flness], [CreateTime])"
                + " VALUES (@UpTimeID, @TaskType, @IsOpen, @Flness, CURRENT_TIMESTAMP); SELECT SCOPE_IDENTITY()", Parameters(info)));
        }

        public void Update(UPSystemUpgrade info)
        {
            // CreateTime is not written, so it keeps the value set at insert.
            Execute("UPDATE [UPSystemUpgrade] SET [UpTimeID] = @UpTimeID, [TaskType] = @TaskType, [IsOpen] = @IsOpen, [Flness] = @Flness"
                + " WHERE [VersionNo] = @VersionNo", Parameters(info));
        }

        /// <summary>
        /// Opens (1) or closes (0) the upgrade whose VersionNo is id.
        /// </summary>
        public void UpdateUpSystemVersionIsOpen(int id, int isOpen)
        {
            // Any non-zero isOpen opens the upgrade; for example, 2 is sent as true.
            Execute("UPDATE [UPSystemUpgrade] SET [IsOpen] = @IsOpen WHERE [VersionNo] = @VersionNo", "@IsOpen", isOpen != 0, "@VersionNo", id);
        }

        /// <summary>
        /// Opens (1) or closes (0) the upgrades that run in the key time window systemSettingID.
        /// </summary>
        public void UpdateUpSystemVersionIsOpenBySettingID(int systemSettingID, int isOpen)
        {
            // Matches every upgrade with that UpTimeID, so several rows can change at once.
            Execute("UPDATE [UPSystemUpgrade] SET [IsOpen] = @IsOpen WHERE [UpTimeID] = @UpTimeID", "@IsOpen", isOpen != 0, "@UpTimeID", systemSettingID);
        }

        public void CreateUPSystemVersionUpgrade(UPSystemVersionUpgrade info)
        {
            Execute("INSERT INTO [UPSystemVersionUpgrade] ([VersionNo], [SystemCode], [SystemName], [SysURL], [RootDirectory], [CompletedState], [OptionTime], [Message])"
                + " VALUES (@VersionNo, @SystemCode, @SystemName, @SysURL, @RootDirectory, @CompletedState, @OptionTime, @Message)", Parameters(info));
        }

        public void UpdateUPSystemVersionUpgrade(UPSystemVersionUpgrade info)
        {
            // VersionNo and SystemCode only locate the row; changing either means deleting the row
            // and creating it again.
            Execute("UPDATE [UPSystemVersionUpgrade] SET [SystemName] = @SystemName, [SysURL] = @SysURL, [RootDirectory] = @RootDirectory,"
                + " [CompletedState] = @CompletedState, [OptionTime] = @OptionTime, [Message] = @Message WHERE [VersionNo] = @VersionNo AND [SystemCode] = @SystemCode",
                Parameters(info));
        }

        /// <summary>
        /// Marks every upgrade of taskType as carried out.
        /// </summary>
        public void UpdateSystemUpgradeFlness(int taskType)
        {
            // Affects all upgrades of the type, not only the latest one.
            Execute("UPDATE [UPSystemUpgrade] SET [Flness] = 1 WHERE [TaskType] = @TaskType", "@TaskType", taskType);
        }

        /// <summary>
        /// Closes every upgrade of taskType.
        /// </summary>
        public void UpdateSystemUpgradeIsOpen(int taskType)
        {
            // Like UpdateSystemUpgradeFlness, this changes every upgrade of the type at once.
            Execute("UPDATE [UPSystemUpgrade] SET [IsOpen] = 0 WHERE [TaskType] = @TaskType", "@TaskType", taskType);
        }

        /// <summary>
        /// Upgrades created from startDateTime to endDateTime (both included), newest first.
        /// </summary>
        public List<UPSystemUpgrade> GetPage(DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            // Filters by CreateTime but orders by VersionNo descending.
            return QueryPage("*", "[UPSystemUpgrade] WHERE [CreateTime] BETWEEN @StartDateTime AND @EndDateTime", "[VersionNo] DESC",
                fromItem, toItem, MapUpgrade, out itemCount, "@StartDateTime", startDateTime, "@EndDateTime", endDateTime);
        }

        public List<UPSystemVersionUpgrade> GetListByVersionNo(int versionNo)
        {
            // Returns the same rows, ordered by SystemCode, as
            // GetUPSystemVersionUpgradeByVersionID.
            return GetUPSystemVersionUpgradeByVersionID(versionNo);
        }

        /// <summary>
        /// Deletes the upgrade with its version rows.
        /// </summary>
        public void DelSystemUpgrade(int versionNo)
        {
            // The version rows are deleted first, in the same batch, so none are left pointing at
            // a removed upgrade.
            Execute("DELETE FROM [UPSystemVersionUpgrade] WHERE [VersionNo] = @VersionNo; DELETE FROM [UPSystemUpgrade] WHERE [VersionNo] = @VersionNo",
                "@VersionNo", versionNo);
        }

        public void DelSystemVersionUpgrade(int versionNo, string systemCode)
        {
            Execute("DELETE FROM [UPSystemVersionUpgrade] WHERE [VersionNo] = @VersionNo AND [SystemCode] = @SystemCode",
                "@VersionNo", versionNo, "@SystemCode", systemCode);
        }

        /// <summary>
        /// True when a row was deleted.
        /// </summary>
        public bool DeleteSystemVersionUpgrade(string strWhere)
        {
            // No parameters are passed, so any values must already be written into strWhere.
            return Execute("DELETE FROM [UPSystemVersionUpgrade]" + Where(strWhere)) > 0;
        }

        public DataSet GetSystemUpgradeList(string strWhere)
        {
            return QueryDataSet("SELECT * FROM [UPSystemUpgrade]" + Where(strWhere));
        }

        public DataSet GetSystemVersionUpgradeList(string strWhere)
        {
            return QueryDataSet("SELECT * FROM [UPSystemVersionUpgrade]" + Where(strWhere));
        }

        public bool ExistsInSystemVersionUpgrade(string strWhere)
        {
            // COUNT(*) comes back as an object that Convert.ToInt32 turns into an int before the
            // comparison.
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [UPSystemVersionUpgrade]" + Where(strWhere))) > 0;
        }

        /// <summary>
        /// Names and values alternate in the array, the layout that Execute and Scalar take
        /// throughout these providers.
        /// </summary>
        private static object[] Parameters(UPSystemUpgrade info)
        {
            return new object[]
            {
                "@VersionNo", info.VersionNo, "@UpTimeID", info.UpTimeID, "@TaskType", info.TaskType, "@IsOpen", info.IsOpen, "@Flness", info.Flness
            };
        }

        private static object[] Parameters(UPSystemVersionUpgrade info)
        {
            return new object[]
            {
                "@VersionNo", info.VersionNo, "@SystemCode", info.SystemCode, "@SystemName", info.SystemName, "@SysURL", info.SysURL,
                "@RootDirectory", info.RootDirectory, "@CompletedState", info.CompletedState, "@OptionTime", info.OptionTime, "@Message", info.Message
            };
        }

        /// <summary>
        /// Also maps SystemQuartzProvider's upgrade rows.
        /// </summary>
        internal static UPSystemUpgrade MapUpgrade(IDataRecord r)
        {
            return new UPSystemUpgrade
            {
                VersionNo = Value<int>(r["VersionNo"]),
                UpTimeID = Value<int>(r["UpTimeID"]),
                TaskType = Value<int>(r["TaskType"]),
                IsOpen = Value<bool>(r["IsOpen"]),
                Flness = Value<bool>(r["Flness"]),
                CreateTime = Value<DateTime>(r["CreateTime"])
            };
        }

        /// <summary>
        /// Reads the same eight columns that Parameters for a version row writes.
        /// </summary>
        private static UPSystemVersionUpgrade MapVersion(IDataRecord r)
        {
            return new UPSystemVersionUpgrade
            {
                VersionNo = Value<int>(r["VersionNo"]),
                SystemCode = Text(r["SystemCode"]),
                SystemName = Text(r["SystemName"]),
                SysURL = Text(r["SysURL"]),
                RootDirectory = Text(r["RootDirectory"]),
                CompletedState = Value<bool>(r["CompletedState"]),
                OptionTime = Value<DateTime>(r["OptionTime"]),
                Message = Text(r["Message"])
            };
        }
    }
}
