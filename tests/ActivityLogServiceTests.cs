/*
 * Writes four log entries through ActivityLogService and reads each back as LogType, LoginIP and
 * Message joined by CONCAT.
 */
using System;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class ActivityLogServiceTests
    {
        public ActivityLogServiceTests()
        {
            TestDb.Execute("DELETE FROM ActivityLog");
        }

        private static object Stored(string userID)
        {
            return TestDb.Scalar("SELECT CONCAT(LogType, LoginIP, Message) FROM ActivityLog WHERE UserID = @u", "@u", userID);
        }

        [Fact]
        public void AddsUnlessTheFormatDoesNotFit()
        {
            var service = ActivityLogService.Instance;
            service.Add(new ActivityLog { Id = Guid.NewGuid(), LogTime = DateTime.Now, UserID = "u1", LogType = 1, LoginIP = "i", Message = "a" });
            service.AddLog("u2", 2, "i", "b");
            service.AddLog("u3", 3, "i", "{0}-{1}", "x", "y");
            // This call has two placeholders but one argument. The test expects the call not to
            // throw and no row to be stored, so Stored("u4") gives null.
            service.AddLog("u4", 4, "i", "{0}-{1}", "x");
            Assert.Equal(new[] { "1ia", "2ib", "3ix-y", null }, new[] { Stored("u1"), Stored("u2"), Stored("u3"), Stored("u4") });
        }
    }
}
