/*
 * Checks AccountPolicyService.MaxPwdAge against TP_AccountPolicy, which the constructor empties
 * before each test. The tests cover the default on an empty table, one row inserted and then
 * updated on writes, and a cached value that is reread only after a minute.
 */
using System;
using System.Reflection;
using Xunit;
using ZALNERA.SSO.Management.BLL;

namespace Security.Tests
{
    public class AccountPolicyServiceTests
    {
        public AccountPolicyServiceTests()
        {
            TestDb.Execute("DELETE FROM TP_AccountPolicy");
        }

        [Fact]
        public void MaxPwdAgeDefaultsTo180WhenTheTableIsEmpty()
        {
            Assert.Equal(180, new AccountPolicyService().MaxPwdAge);
        }

        [Fact]
        public void SettingMaxPwdAgeInsertsOneRowThenUpdatesIt()
        {
            new AccountPolicyService().MaxPwdAge = 90;
            Assert.Equal(90, new AccountPolicyService().MaxPwdAge);

            new AccountPolicyService().MaxPwdAge = 60;
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM TP_AccountPolicy"));
            Assert.Equal(60, new AccountPolicyService().MaxPwdAge);
        }

        [Fact]
        public void MaxPwdAgeIsCachedForOneMinute()
        {
            var service = new AccountPolicyService();
            service.MaxPwdAge = 90;
            TestDb.Execute("UPDATE TP_AccountPolicy SET maxPwdAge = 30");
            // The private lastGetTime field is reached by reflection and backdated. At 50 seconds
            // ago the cached 90 still comes back; at 61 seconds ago the 30 written straight to the
            // table is read.
            var lastGetTime = typeof(AccountPolicyService).GetField("lastGetTime", BindingFlags.NonPublic | BindingFlags.Instance);
            lastGetTime.SetValue(service, DateTime.Now.AddSeconds(-50));
            Assert.Equal(90, service.MaxPwdAge);
            lastGetTime.SetValue(service, DateTime.Now.AddSeconds(-61));
            Assert.Equal(30, service.MaxPwdAge);
        }
    }
}
