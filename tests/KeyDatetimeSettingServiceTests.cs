/*
 * Checks that UpKeyDatetimeSetting rows survive create, fetch and update unchanged, and that
 * GetLastSetting returns a single row picked by CreateTime rather than by insertion order.
 */
using System;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class KeyDatetimeSettingServiceTests
    {
        private readonly KeyDatetimeSettingService service = new KeyDatetimeSettingService();

        public KeyDatetimeSettingServiceTests()
        {
            TestDb.Execute("DELETE FROM UpKeyDatetimeSetting");
        }

        /// <summary>
        /// Stores a setting whose CreateTime is the given number of hours after midnight today, and
        /// returns it with the ID the service assigned.
        /// </summary>
        private UpKeyDatetimeSetting Create(int hour)
        {
            var info = new UpKeyDatetimeSetting { IsOpen = true, RunningDate = DateTime.Today, HourStart = 2, HourEnd = 6, CreateTime = DateTime.Today.AddHours(hour), CreateUserID = "1", CreateUserName = "n" };
            service.CreateUpKeyDatetimeSetting(info);
            return info;
        }

        [Fact]
        public void CreateUpdateAndLast()
        {
            Create(1);
            UpKeyDatetimeSetting info = Create(3);
            // This one is created third but at 2 o'clock, so the one made at 3 o'clock stays the
            // latest.
            Create(2);
            Assert.Equivalent(info, service.GetModel(info.ID));
            info.IsOpen = false;
            info.HourEnd = 5;
            service.UpdateUpKeyDatetimeSetting(info);
            Assert.Equivalent(info, service.GetModel(info.ID));
            Assert.Equal(info.ID, Assert.Single(service.GetLastSetting()).ID);
        }
    }
}
