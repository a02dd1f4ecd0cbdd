/*
 * Tests the singleton verification-code service on a VerifyCode table emptied before each test.
 * Insert writes a row directly with business code 1, a fixed serial, a chosen error count and an
 * expiry ten minutes after creation by default. This lets tests place codes in the past or at the
 * error limit. The tests cover the insert-or-update by business code and user, day-scoped reads,
 * the resend delay, verification with its checks in order, filtered paging and sorting, and the
 * database clock.
 */
using System;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;

namespace Security.Tests
{
    public class VerifyCodeServiceTests
    {
        private readonly VerifyCodeService service = VerifyCodeService.Instance;
        private readonly DateTime now = DateTime.Now;

        public VerifyCodeServiceTests()
        {
            TestDb.Execute("DELETE FROM VerifyCode");
        }

        /// <summary>
        /// Parameters are passed to TestDb.Execute as alternating name and value pairs.
        /// </summary>
        internal static void Insert(string userID, string code, DateTime createTime, int errorCount = 0, int expireMinutes = 10)
        {
            TestDb.Execute("INSERT INTO VerifyCode (BizCode, UserID, SerialNo, VerifyCode, CreateTime, ExpireTime, ErrorCount) VALUES (1, @u, 'AB12', @c, @t, @e, @n)",
                "@u", userID, "@c", code, "@t", createTime, "@e", createTime.AddMinutes(expireMinutes), "@n", errorCount);
        }

        [Fact]
        public void UpDateInsertsTheUsersRowThenUpdatesIt()
        {
            // Two UpDate calls for the same business code and user leave one row holding the
            // second code.
            service.UpDate(1, "u1", "S1", "111111", now, now.AddMinutes(10));
            service.UpDate(1, "u1", "S2", "222222", now, now.AddMinutes(10));

            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM VerifyCode"));
            Assert.Equal("222222", service.Get(1, "u1").VerifyCode);
        }

        [Fact]
        public void GetOfADayReadsOnlyThatDaysCode()
        {
            Insert("u1", "111111", now.AddDays(-1));

            // Get with a date finds only a code created on that day. Without a date, it finds the
            // row whenever it was created.
            Assert.Null(service.Get(1, "u1", now));
            Assert.Equal("111111", service.Get(1, "u1", now.AddDays(-1)).VerifyCode);
            Assert.Equal("111111", service.Get(1, "u1").VerifyCode);
        }

        [Fact]
        public void DeleteRemovesTheCode()
        {
            Insert("u1", "111111", now);

            Assert.Equal(1, service.Delete(1, "u1"));
            Assert.Null(service.Get(1, "u1"));
        }

        [Fact]
        public void TimeLeftGivesTheDelayLeftOrMinusOneAtTheErrorLimit()
        {
            Insert("u1", "111111", now.AddSeconds(-20));
            Insert("u2", "111111", now.AddSeconds(-20), 3);

            // The code was created 20 seconds ago and TimeLeft gives about 40, so the delay totals
            // 60 seconds. An error count of 3 gives -1, and a user with no row gives 0.
            Assert.InRange(service.TimeLeft(1, "u1", now), 39, 41);
            Assert.Equal(-1, service.TimeLeft(1, "u2", now));
            Assert.Equal(0, service.TimeLeft(1, "u3", now));
        }

        [Fact]
        public void VerifyCodeAndVerifyCodeTemporaryPasswordAcceptTheStoredCodeAndCountAWrongOne()
        {
            Insert("u1", "12ab56", now);
            Insert("u2", "PW12AB", now);
            string message;

            // The comparison ignores case, so the stored "12ab56" accepts "12AB56". Each wrong
            // code adds one to that row's ErrorCount and sets the message checked below.
            Assert.True(service.VerifyCode(1, "u1", "12AB56", out message));
            Assert.False(service.VerifyCode(1, "u1", "000000", out message));
            Assert.Equal("短信验证码错误，请重新输入。", message);
            Assert.True(service.VerifyCodeTemporaryPassword(1, "u2", "PW12AB", out message));
            Assert.False(service.VerifyCodeTemporaryPassword(1, "u2", "PW0000", out message));
            Assert.Equal("临时密码错误，请重新输入。", message);
            Assert.Equal(1, service.Get(1, "u1").ErrorCount);
            Assert.Equal(1, service.Get(1, "u2").ErrorCount);
        }

        [Fact]
        public void VerifyCodeChecksInputRecordExpiryAndErrorLimitBeforeTheComparison()
        {
            Insert("expired", "111111", now.AddMinutes(-20));
            Insert("locked", "111111", now, 3);
            string message;

            // The checks run in order: empty input, no row for the user, an expired row (created
            // 20 minutes ago with a 10-minute life), then an error count at 3. The locked row's
            // count stays 3 because it fails before the codes are compared.
            Assert.False(service.VerifyCode(1, "u1", "", out message));
            Assert.Equal("短信验证码为空", message);
            Assert.False(service.VerifyCode(1, "u1", "111111", out message));
            Assert.Equal("短信验证码不存在，请发送短信验证码", message);
            Assert.False(service.VerifyCode(1, "expired", "111111", out message));
            Assert.Equal("短信验证码已经过期，请重新发送短信验证码。", message);
            Assert.False(service.VerifyCode(1, "locked", "111111", out message));
            Assert.StartsWith("今天发送短信验证码次数已经超过规定次数", message);
            Assert.Equal(3, service.Get(1, "locked").ErrorCount);
        }

        [Fact]
        public void GetAllFiltersByUserBizCodeAndErrorCountAndPages()
        {
            Insert("u1", "111111", now);
            Insert("u2", "111111", now, 3);
            Insert("u3", "111111", now, 4);
            int count;

            // An error-count argument of 3 keeps u2 and u3 (counts 3 and 4), so count is 2. The
            // descending default order puts u3 first on the one-row page.
            var page = service.GetAll("", 1, 3, "", false, 1, 1, out count);
            Assert.Equal(2, count);
            Assert.Equal("u3", Assert.Single(page).UserID);
            // Business code 0 does not filter, so the user filter alone picks u1. Business code 2
            // matches nothing.
            Assert.Equal("u1", Assert.Single(service.GetAll("u1", 0, 0, "UserID", true, 1, 10, out count)).UserID);
            Assert.Empty(service.GetAll("", 2, 0, "", true, 1, 10, out count));
        }

        [Fact]
        public void GetAllSortsEachColumnOfTheDefaultKeyInTheGivenDirection()
        {
            service.UpDate(1, "vc1", "S1", "111111", now, now.AddMinutes(10));
            service.UpDate(2, "vc2", "S2", "222222", now, now.AddMinutes(10));
            int count;

            // An empty sort column uses the default key. Descending puts vc2, of business code 2,
            // before vc1, and ascending reverses them.
            Assert.Equal(new[] { "vc2", "vc1" }, service.GetAll("", 0, 0, "", false, 1, 10, out count).Select(c => c.UserID));
            Assert.Equal(2, count);
            Assert.Equal(new[] { "vc1", "vc2" }, service.GetAll("", 0, 0, "", true, 1, 10, out count).Select(c => c.UserID));
        }

        [Fact]
        public void UpDateErrorCountSetsTheCount()
        {
            Insert("u1", "111111", now, 3);

            // UpDateErrorCount reports one row changed and sets the count to the given value, here
            // taking 3 back to 0.
            Assert.Equal(1, service.UpDateErrorCount(1, "u1", 0));
            Assert.Equal(0, service.Get(1, "u1").ErrorCount);
        }

        [Fact]
        public void GetCurrentGivesTheDatabasesTime()
        {
            // GetCurrent reads the database clock, which must be within five seconds of the test's
            // own clock.
            Assert.InRange(service.GetCurrent(), now.AddSeconds(-5), now.AddSeconds(5));
        }
    }
}
