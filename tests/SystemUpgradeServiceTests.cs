/*
 * Tests the upgrade service's version-level rows and per-system rows, on tables emptied before
 * each test. Helpers create an upgrade and return its number as read from the object passed in.
 * Another helper reads one column of every upgrade as a comma list in the order
 * GetSystemUpgradeList returns, so assertions compare whole columns at once.
 */
using System;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class SystemUpgradeServiceTests
    {
        private readonly SystemUpgradeService service = new SystemUpgradeService();

        public SystemUpgradeServiceTests()
        {
            TestDb.Execute("DELETE FROM UPSystemVersionUpgrade; DELETE FROM UPSystemUpgrade");
        }

        /// <summary>
        /// Returns info.VersionNo after the create call, so CreateUPSystemUpgrade must set the
        /// number on the object it was given.
        /// </summary>
        private int Upgrade(int taskType, int upTimeID = 0)
        {
            var info = new UPSystemUpgrade { TaskType = taskType, UpTimeID = upTimeID };
            service.CreateUPSystemUpgrade(info);
            return info.VersionNo;
        }

        private void Row(int versionNo, string systemCode)
        {
            service.CreateUPSystemVersionUpgrade(new UPSystemVersionUpgrade { VersionNo = versionNo, SystemCode = systemCode, OptionTime = DateTime.Today });
        }

        private string Upgrades(string column)
        {
            // An empty filter lists all upgrades. Each value goes through Convert.ToInt32, so the
            // result reads like "1,1,0".
            return string.Join(",", service.GetSystemUpgradeList("").Tables[0].Select().Select(r => Convert.ToInt32(r[column])));
        }

        [Fact]
        public void UpdateOpenCloseFinish()
        {
            int a = Upgrade(1, 5), b = Upgrade(1);
            Upgrade(2);
            service.UpdateUPSystemUpgrade(new UPSystemUpgrade { VersionNo = a, TaskType = 3, UpTimeID = 5 });
            service.UpdateUpSystemVersionIsOpen(b, 1);
            // Opens every upgrade whose setting ID is 5, which reaches a. Upgrade b was opened by
            // its version number, and the type-2 upgrade stays closed, giving "1,1,0".
            service.UpdateUpSystemVersionIsOpenBySettingID(5, 1);
            Assert.Equal(("3,1,2", "1,1,0"), (Upgrades("TaskType"), Upgrades("IsOpen")));
            // Both calls pass task type 1. Afterwards IsOpen reads "1,0,0" and Flness "0,1,0": a,
            // now type 3, keeps its open flag, while b, of type 1, is closed and marked.
            service.UpdateSystemUpgradeIsOpen(1);
            service.UpdateSystemUpgradeFlness(1);
            Assert.Equal(("1,0,0", "0,1,0"), (Upgrades("IsOpen"), Upgrades("Flness")));
        }

        [Fact]
        public void VersionRows()
        {
            int v = Upgrade(1);
            Row(v, "A");
            Row(v, "B");
            Row(v, "C");
            // Only system A's row is changed. The list read back has A first, with message "ok".
            service.UpdateUPSystemVersionUpgrade(new UPSystemVersionUpgrade { VersionNo = v, SystemCode = "A", CompletedState = true, OptionTime = DateTime.Today, Message = "ok" });
            Assert.Equal("ok", service.GetListByVersionNo(v)[0].Message);
            service.DelSystemVersionUpgrade(v, "B");
            Assert.Equal(new[] { "A", "C" }, service.GetUPSystemVersionUpgradeByVersionID(v).Select(r => r.SystemCode));
            Assert.Equal(1, service.GetSystemVersionUpgradeList("CompletedState = 1").Tables[0].Rows.Count);
            // DeleteSystemVersionUpgrade, ExistsInSystemVersionUpgrade and
            // GetSystemVersionUpgradeList take raw SQL conditions. The list's count of 1 is A's
            // completed row.
            Assert.True(service.DeleteSystemVersionUpgrade("SystemCode = 'C'"));
            Assert.False(service.ExistsInSystemVersionUpgrade("SystemCode = 'C'"));
        }

        [Fact]
        public void LastOfATaskTypeAndPages()
        {
            Row(Upgrade(1), "A");
            Row(Upgrade(1), "B");
            Row(Upgrade(2), "C");
            // Of the two type-1 upgrades, only the later one's row, B, is returned.
            Assert.Equal("B", service.GetLastSYSUpgrade(1).Single().SystemCode);
            int count;
            DateTime now = DateTime.Now;
            // Rows 1 to 1 of the three upgrades in the hour window give the type-2 one, which is
            // the newest, and count is 3. A window wholly in the future returns nothing.
            Assert.Equal(2, service.GetPage(now.AddHours(-1), now.AddHours(1), 1, 1, out count).Single().TaskType);
            Assert.Equal(3, count);
            Assert.Empty(service.GetPage(now.AddHours(1), now.AddHours(2), 1, 9, out count));
        }
    }
}
