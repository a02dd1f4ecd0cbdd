/*
 * Tests the shared LogService on how each Add method fills the stored fields, and on the paging
 * queries. Log rows and the three test users are deleted before every test. All log times are
 * counted back from a fixed noon, so the one-day windows below hold predictable sets.
 */
using System;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class LogServiceTests
    {
        private readonly LogService service = LogService.Instance;
        /// <summary>
        /// Because the base time is noon, logs a few minutes earlier still fall on today, while the
        /// one 3000 minutes back lies outside a one-day window.
        /// </summary>
        private readonly DateTime now = DateTime.Today.AddHours(12);

        public LogServiceTests()
        {
            TestDb.Execute("DELETE FROM [Log]; DELETE FROM Users WHERE UserID IN ('admin', 'u1', 'u2')");
        }

        /// <summary>
        /// Records a login the given number of minutes before noon, with placeholder system S and
        /// IP ip.
        /// </summary>
        private void Login(string userID, int minutesAgo, bool success, string message = null)
        {
            service.AddLogin(userID, now.AddMinutes(-minutesAgo), "S", "ip", "n", "t", "m", success, message);
        }

        [Fact]
        public void EachKindOfLogHasItsTypeAndMarker()
        {
            Login("u", 0, true);
            Login("u", 1, false);
            Login("u", 2, false, "given");
            service.AddModifyPasswordLog("u", now.AddMinutes(-3), "a");
            service.AddModifyPasswordLog("u", now.AddMinutes(-4), null, "ip");
            service.AddResetPasswordLog("u", now.AddMinutes(-5), "c");
            service.AddResetPasswordLog("u", now.AddMinutes(-6), "d", "ip");
            service.AddConnectedSystemLog("u", now.AddMinutes(-7), "S1", "ip", "e", LogType.LoginFailed);
            service.AddPolicyLog("u", now.AddMinutes(-8), "S2", "ip", "f", LogType.PasswordModified);
            var log = new Log { LogID = Guid.NewGuid(), UserID = "u", LogTime = now.AddDays(-1), SystemCode = "S", LoginIP = "i", AuthNum = "n", AuthToke = "t", AuthMAC = "m", LogType = 7, Message = "x" };
            service.Add(log);
            // Equivalent compares every property, so Add stores the given fields unchanged.
            Assert.Equivalent(log, service.GetLogs().Last());
            var logs = service.GetAll().Select(l => string.Join(" ", l.SystemCode, l.LoginIP, l.LogType, l.Message));
            // Entries appear in the order they were added. Logins are type 1 on success and 2 on
            // failure, with a generated message unless one is given. Password modify logs are type
            // 3 and resets type 4, both with an empty SystemCode. Without an IP, LoginIP holds a
            // marker that differs between modify and reset. Connected-system and policy logs keep
            // the type passed in.
            Assert.Equal(new[] { "S ip 1 用户 u 登录成功", "S ip 2 用户 u 登录失败", "S ip 2 given", " !.-.-.- 3 a", " ip 3 ", " !.!.-.- 4 c", " ip 4 d", "S1 ip 2 e", "S2 ip 3 f", "S i 7 x" }, logs);
        }

        [Fact]
        public void GetLogPageFiltersAndCountsAll()
        {
            TestDb.Execute("INSERT INTO Users (UserID, OrgID) VALUES ('admin', 1), ('u1', 1), ('u2', 2)");
            Login("u1", 0, true, "m0");
            Login("u1", 1, true, "m1");
            Login("u1", 2, true, "m2");
            Login("u1", 0, false);
            Login("u2", 0, true);
            Login("u1", 3000, true);
            int count;
            // The 1 selects type 1 logs. The day window holds three successful u1 logs, ordered
            // m0, m1, m2 from the newest, so rows 2 to 3 give m1 and m2 and count is 3.
            Assert.Equal(new[] { "m1", "m2" }, service.GetLogPage("u1", 1, now.AddDays(-1), now, 2, 3, out count).Select(l => l.Message));
            Assert.Equal(3, count);
            // An empty user and type 0 filter nothing, so the five logs inside the day are
            // counted.
            service.GetLogPage("", 0, now.AddDays(-1), now, 1, 1, out count);
            Assert.Equal(5, count);
            // Passing admin keeps only users with admin's OrgID, so u2 in org 2 drops out and the
            // four u1 logs remain.
            Assert.Equal(4, service.GetLogPage("", 0, now.AddDays(-1), now, "admin", 1, 9, out count).Count(l => l.UserID == "u1"));
            Assert.Equal(4, count);
        }
    }
}
