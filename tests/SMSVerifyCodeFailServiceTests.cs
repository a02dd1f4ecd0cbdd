/*
 * Tests SMSVerifyCodeFailService on a cleared table that holds one record per user, with an
 * effective time and a deadline figure. UpDate inserts or replaces a user's record, GetAll filters
 * and pages the records, and IsExistDeadline checks whether now lies inside a record's window.
 */
using System;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class SMSVerifyCodeFailServiceTests
    {
        private readonly SMSVerifyCodeFailService service = SMSVerifyCodeFailService.Instance;

        public SMSVerifyCodeFailServiceTests()
        {
            TestDb.Execute("DELETE FROM SMSVerifyCodeFail");
        }

        /// <summary>
        /// Builds a record whose EffectiveTime is the given number of days from now.
        /// </summary>
        private static SMSVerifyCodeFailInfo Info(string userID, double effectiveDays, int deadline)
        {
            return new SMSVerifyCodeFailInfo { UserID = userID, EffectiveTime = DateTime.Now.AddDays(effectiveDays), Deadline = deadline };
        }

        [Fact]
        public void UpDateStoresThenReplacesTheUsersRecordAndGetAllPagesThem()
        {
            service.UpDate(Info("u1", 0, 3));
            // The second update replaces u1's record rather than adding one, so only two rows
            // exist.
            service.UpDate(Info("u1", 0, 5));
            service.UpDate(Info("u2", 0, 1));
            int count;

            // count reports both users while the page holds a single row, u1.
            var page = service.GetAll("", "", false, 2, 1, out count);
            Assert.Equal(2, count);
            Assert.Equal("u1", Assert.Single(page).UserID);
            // Filtering on u1 shows the Deadline of 5 from the second update.
            Assert.Equal(5, Assert.Single(service.GetAll("u1", "Deadline", true, 1, 10, out count)).Deadline);
        }

        [Fact]
        public void DeleteRemovesTheUsersRecord()
        {
            service.UpDate(Info("u1", 0, 3));

            service.Delete(new SMSVerifyCodeFailInfo { UserID = "u1" });

            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM SMSVerifyCodeFail"));
        }

        [Fact]
        public void IsExistDeadlineHoldsOnlyFromEffectiveTimeToTheDeadline()
        {
            // The window runs from EffectiveTime to Deadline days later. For past, -4 plus 3 ended
            // a day ago; for now, -1 plus 3 ends in two days; for later, +1 has not begun.
            service.UpDate(Info("later", 1, 3));
            service.UpDate(Info("past", -4, 3));
            service.UpDate(Info("now", -1, 3));
            string message;

            // An empty user ID throws rather than returning false.
            Assert.Throws<ArgumentNullException>(() => service.IsExistDeadline("", out message));
            Assert.False(service.IsExistDeadline("none", out message));
            Assert.Equal("不存在", message);
            Assert.False(service.IsExistDeadline("later", out message));
            Assert.Equal("还没有到生效时间", message);
            Assert.False(service.IsExistDeadline("past", out message));
            Assert.Equal("截止时间已经过期。", message);
            Assert.True(service.IsExistDeadline("now", out message));
        }
    }
}
