/*
 * Covers the user auth-type service against a table reset to tx1 and tx3 of type 1 and tx2 of type
 * 2. One test walks through add, exists, update, read and delete. The other checks filtered lists,
 * a top-N list with an explicit order, a row-range page, counts and model lists, using another
 * test class's Ids helper to join the IDs.
 */
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class UserAuthTypeServiceTests
    {
        private readonly UserAuthTypeService service = new UserAuthTypeService();

        public UserAuthTypeServiceTests()
        {
            TestDb.Execute("DELETE FROM UserAuthType");
            TestDb.Execute("INSERT INTO UserAuthType (UserID, AuthType) VALUES ('tx1', 1), ('tx2', 2), ('tx3', 1)");
        }

        [Fact]
        public void AddsUpdatesGetsAndDeletes()
        {
            Assert.True(service.Add(new UserAuthType { UserID = "tx4", AuthType = 1 }));
            Assert.True(service.Exists("tx4"));
            Assert.True(service.Update(new UserAuthType { UserID = "tx4", AuthType = 3 }));
            Assert.Equal(3, service.GetModel("tx4").AuthType);
            Assert.True(service.Delete("tx4"));
            Assert.False(service.Exists("tx4"));
            Assert.Null(service.GetModel("tx4"));
        }

        [Fact]
        public void ListsCountsAndPages()
        {
            Assert.Equal("tx1,tx3", PwdRuleExceptionServiceTests.Ids(service.GetList("AuthType = 1")));
            // The top 2 ordered by UserID DESC gives tx3, then tx2.
            Assert.Equal("tx3,tx2", PwdRuleExceptionServiceTests.Ids(service.GetList(2, "", "UserID DESC")));
            // Rows 2 to 3, with no filter or order, give tx2 and tx3.
            Assert.Equal("tx2,tx3", PwdRuleExceptionServiceTests.Ids(service.GetListByPage("", "", 2, 3)));
            Assert.Equal(3, service.GetAllList().Tables[0].Rows.Count);
            Assert.Equal(2, service.GetRecordCount("AuthType = 1"));
            Assert.Equal(2, Assert.Single(service.GetModelList("UserID = 'tx2'")).AuthType);
        }
    }
}
