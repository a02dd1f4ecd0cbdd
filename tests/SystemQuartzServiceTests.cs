/*
 * Exercises the singleton upgrade service against a shared database. Attachments are created,
 * linked to version numbers, looked up and marked deleted. Submitting an upgrade for a system type
 * creates a time window plus one version row for each connected system of that type. The
 * constructor empties the attachment, upgrade and connected-system tables, so every test starts
 * with no rows.
 */
using System;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class SystemQuartzServiceTests
    {
        private readonly SystemQuartzService service = SystemQuartzService.Instance;

        public SystemQuartzServiceTests()
        {
            TestDb.Execute("DELETE FROM UpAttachmentRel; DELETE FROM UpAttachment; DELETE FROM UPSystemVersionUpgrade; DELETE FROM UPSystemUpgrade; DELETE FROM ConnectedSystem");
        }

        /// <summary>
        /// Creates an attachment with target path "bin" and links it to the given version with a
        /// third argument of 1. It returns the new ID so tests can look the attachment up by ID, by
        /// file name or by version.
        /// </summary>
        private Guid Attach(int versionNo, string fileName)
        {
            Guid id = service.AddAttachment(new UpAttachment { FileName = fileName, TargetPath = "bin" });
            service.AddAttachmentRel(versionNo, id, 1);
            return id;
        }

        [Fact]
        public void AttachmentsAreLinkedFoundAndMarkedDeleted()
        {
            Guid a = Attach(1, "a"), b = Attach(1, "b");
            // A third attachment on version 2 shows that the version-1 list and lookups ignore
            // other versions.
            Attach(2, "c");
            Assert.Equal("a", service.GetById(a).FileName);
            Assert.Equal(b, service.GetByFileName(1, "b", "bin").ID);
            // After DeleteAttByID, GetById still returns the row with IsDeleted set. The version
            // list and the file-name lookup no longer include it.
            service.DeleteAttByID(b);
            Assert.True(service.GetById(b).IsDeleted);
            Assert.Equal(a, service.GetAllAttListByVersionNo(1).Single().ID);
            Assert.Null(service.GetByFileName(1, "b", "bin"));
        }

        [Fact]
        public void SubmitGivesRowsToSystemsOfTheTypeOnly()
        {
            TestDb.Execute("INSERT INTO ConnectedSystem (SystemCode, SystemChName, SystemURL, RootDirectory, SystemType) VALUES ('A', 'n', 'u', 'd', 1), ('B', 'n', 'u', 'd', 2), ('C', 'n', 'u', 'd', 1)");
            // Only type 1 is passed in. The window read back is tomorrow, hours 2 to 6, and open.
            int v = service.SumbitSystemUpgrade(new UPSystemUpgrade(), 1);
            var window = new KeyDatetimeSettingService().GetModel(service.GetSystemUpgradeByVersionID(v).UpTimeID);
            Assert.Equal((DateTime.Today.AddDays(1), 2, 6, true), (window.RunningDate, window.HourStart, window.HourEnd, window.IsOpen));
            Assert.Equal(v, service.GetAllSystemUpgrade().Single().VersionNo);
            var upgrades = new SystemUpgradeService();
            // Code, name, URL, root directory and completed state are joined into one string per
            // row, so "AnudFalse" is system A, copied from ConnectedSystem and not completed.
            // System B, of type 2, gets no row.
            var rows = upgrades.GetListByVersionNo(v).Select(r => r.SystemCode + r.SystemName + r.SysURL + r.RootDirectory + r.CompletedState);
            Assert.Equal(new[] { "AnudFalse", "CnudFalse" }, rows);
            service.DelSystemUpgrade(v);
            Assert.Empty(service.GetAllSystemUpgrade());
            Assert.Empty(upgrades.GetListByVersionNo(v));
        }
    }
}
