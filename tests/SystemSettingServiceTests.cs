/*
 * Checks the settings service against a table reset before each test to four settings, created 2,
 * 0, 1 and 48 hours before today at noon. With those times h0 is the newest, a one-day window
 * holds three rows, and pages run newest first. The second test renames the table so reads and
 * writes fail, and renames it back afterwards.
 */
using System;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class SystemSettingServiceTests
    {
        private readonly SystemSettingService service = new SystemSettingService();
        private readonly DateTime now = DateTime.Today.AddHours(12);

        public SystemSettingServiceTests()
        {
            TestDb.Execute("DELETE FROM SystemSetting");
            foreach (int h in new[] { 2, 0, 1, 48 })
            {
                service.Add(new SystemSetting { Content = "h" + h, CreateTime = now.AddHours(-h) });
            }
        }

        [Fact]
        public void AddListFindPageAndLast()
        {
            SystemSetting last = service.GetLastSetting();
            Assert.Equal(("h0", now), (last.Content, last.CreateTime));
            Assert.Equal((4, 4), (service.GetAll().Count, service.GetSystemSettings().Count()));
            Assert.Equivalent(last, service.GetById(last.ID));
            int count;
            // The last two numbers act as a 1-based row range. In the window are h0, h1 and h2
            // (h48 falls outside), so rows 2 to 3 are h1 and h2. count stays the full match count
            // of 3.
            Assert.Equal(new[] { "h1", "h2" }, service.GetPage(now.AddDays(-1), now, 2, 3, out count).Select(s => s.Content));
            Assert.Equal(3, count);
            Assert.Equal("h0", service.GetSystemSettingPage(now.AddDays(-1), now, 1, 1, out count).Single().Content);
            Assert.Equal(3, count);
        }

        [Fact]
        public void AddAndGetByIdPassOnTheStoresFailure()
        {
            TestDb.Execute("RENAME TABLE SystemSetting TO SystemSettingGone");
            try
            {
                Assert.ThrowsAny<Exception>(() => service.Add(new SystemSetting { Content = "lost", CreateTime = now }));
                Assert.ThrowsAny<Exception>(() => service.GetById(1));
            }
            finally
            {
                // Renaming the table back in finally keeps it for later tests even when an
                // assertion throws.
                TestDb.Execute("RENAME TABLE SystemSettingGone TO SystemSetting");
            }
        }
    }
}
