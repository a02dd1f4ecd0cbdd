/*
 * Tests the singleton block-list service on a table reset to blocked users bx1 to bx3.
 */
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class UserBlockServiceTests
    {
        private readonly UserBlockService service = UserBlockService.Instance;

        public UserBlockServiceTests()
        {
            TestDb.Execute("DELETE FROM UserBlock");
            TestDb.Execute("INSERT INTO UserBlock (UserID) VALUES ('bx1'), ('bx2'), ('bx3')");
        }

        [Fact]
        public void UpDateStoresTheBlockOnceAndDeleteRemovesIt()
        {
            // Both UpDate calls for bx9 return 1. A single row results, which Get finds and Delete
            // removes.
            Assert.Equal(1, service.UpDate(new UserBlock { UserID = "bx9" }));
            Assert.Equal(1, service.UpDate(new UserBlock { UserID = "bx9" }));
            Assert.Equal("bx9", service.Get("bx9").UserID);
            Assert.Equal(1, service.Delete("bx9"));
            Assert.Null(service.Get("bx9"));
        }

        [Fact]
        public void AuthorizeRefusesAnEmptyIdAndABlockedUser()
        {
            string message;
            // Authorize is false for an empty ID and for a listed user. It is true for bx9, which
            // is not in the table.
            Assert.False(service.Authorize("", out message));
            Assert.True(service.Authorize("bx9", out message));
            Assert.False(service.Authorize("bx1", out message));
        }

        [Fact]
        public void GetAllPagesSortedWithTheTotal()
        {
            int count;
            // Sorted by UserID descending, rows 1 to 2 give bx3 and bx2, and count is all three
            // matches of "bx". The filter "2" matches only bx2.
            Assert.Equal(new[] { "bx3", "bx2" }, service.GetAll("bx", "UserID", false, 1, 2, out count).Select(b => b.UserID));
            Assert.Equal(3, count);
            Assert.Equal("bx2", Assert.Single(service.GetAll("2", "UserID", true, 1, 2, out count)).UserID);
            Assert.Equal(1, count);
        }
    }
}
