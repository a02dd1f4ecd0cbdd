/*
 * Tests the AddNewUser staging service against the AddNewUser and Users tables, seeding an
 * existing user ax1 named Old before each test.
 */
using Xunit;
using ZALNERA.SSO.Management.BLL;
using NewUser = ZALNERA.SSO.Management.DAL.Models.AddNewUser;

namespace Security.Tests
{
    public class AddNewUserTests
    {
        private readonly AddNewUser service = new AddNewUser();

        public AddNewUserTests()
        {
            TestDb.Execute("DELETE FROM AddNewUser");
            TestDb.Execute("DELETE FROM Users WHERE UserID IN ('ax1', 'ax2')");
            TestDb.Execute("INSERT INTO Users (UserID, UserName) VALUES ('ax1', 'Old')");
        }

        [Fact]
        public void AddStagesAUserAndReturnsItsId()
        {
            int id = service.Add(new NewUser { UserID = "ax2", UserName = "New" });
            Assert.Equal("ax2", TestDb.Scalar("SELECT UserID FROM AddNewUser WHERE ID = @id", "@id", id));
            Assert.True(service.Exists("ax2"));
            // Exists is expected to look only at staged rows, because ax1 is in Users but not
            // staged.
            Assert.False(service.Exists("ax1"));
        }

        [Fact]
        public void ImportMovesOnlyUsersThatAreNew()
        {
            service.Add(new NewUser { UserID = "ax1", UserName = "Staged" });
            service.Add(new NewUser { UserID = "ax2", UserName = "New" });
            // Both ax1 and ax2 are staged. The import must add ax2, leave ax1's name as Old and
            // empty the staging table, and the empty table is counted as an Int32 0.
            service.ExecProcedureTempAddNewUser();
            Assert.Equal("Old", TestDb.Scalar("SELECT UserName FROM Users WHERE UserID = 'ax1'"));
            Assert.Equal("New", TestDb.Scalar("SELECT UserName FROM Users WHERE UserID = 'ax2'"));
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM AddNewUser"));
        }
    }
}
