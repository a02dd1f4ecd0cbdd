/*
 * Tests GroupService on groups, their members and their links to connected systems. The
 * constructor clears the four tables and stores users u1 to u3 and groups 1 Admins and 2 Sub
 * admins, and the counts and pages below follow from that seed. Name filters match substrings, so
 * dmin matches both seeded groups.
 */
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class GroupServiceTests
    {
        readonly GroupService svc = new GroupService();

        public GroupServiceTests()
        {
            // Group is bracketed because GROUP is an SQL keyword.
            TestDb.Execute("DELETE FROM [Group]; DELETE FROM GroupUser; DELETE FROM GroupConnectedSystem; DELETE FROM Users");
            TestDb.Execute("INSERT INTO Users (UserID, UserName) VALUES ('u1', 'Ann Lee'), ('u2', 'Bo Lee'), ('u3', 'Cy');"
                + " INSERT INTO [Group] VALUES (1, 'Admins'), (2, 'Sub admins')");
        }

        [Fact]
        public void CreateListNameTakenDelete()
        {
            svc.CreateGroup(new Group { GroupName = "Users" });
            // The new group follows the two seeded ones.
            Assert.Equal(new[] { "Admins", "Sub admins", "Users" }, svc.GetAllGroups().Select(g => g.GroupName));
            Assert.True(svc.IsExistsGroup("Admins"));
            Assert.False(svc.IsExistsGroup("Admin"));

            svc.AddUserToGroup(1, "u1");
            // Deleting group 1 also removes the membership row added just above.
            Assert.True(svc.DeleteGroupById(1));
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM GroupUser"));
        }

        [Fact]
        public void CountAndPageOfGroupsWithTheirLinkToASystem()
        {
            TestDb.Execute("INSERT INTO [Group] VALUES (3, 'Users'); INSERT INTO GroupConnectedSystem VALUES (1, 'S')");
            Assert.Equal(2, svc.GetCountGroupByGroupName("dmin"));
            // The last two arguments act as first and last row numbers. Rows 1 to 2 give both
            // matches: Admins is enabled through its link to S, and Sub admins is not. Rows 2 to 2
            // give only Sub admins.
            Assert.Equal(new[] { true, false }, svc.QueryGroupConnectedSystemBySystemCode("dmin", "S", 1, 2).Select(g => g.Enabled));
            Assert.Equal("Sub admins", svc.QueryGroupConnectedSystemBySystemCode("dmin", "S", 2, 2).Single().GroupName);
        }

        [Fact]
        public void MembersAddCheckCountPageRemove()
        {
            Assert.True(svc.AddUserToGroup(1, "u1"));
            svc.AddUserToGroup(1, "u2");
            svc.AddUserToGroup(1, "u3");
            Assert.True(svc.IsExistsUserFromGroup(1, "u2"));
            // Only u1 and u2 have Lee in their names, so u3 is a member but is not counted.
            Assert.Equal(2, svc.GetCountUserOfGroupByUserNameAndGroupID(1, "Lee"));
            // Rows 2 to 5 of the two Lee matches leave only the second one, Bo Lee.
            Assert.Equal("Bo Lee", svc.QueryGroupUserByGroupIDAndUserName(1, "Lee", 2, 5).Single().UserName);

            Assert.True(svc.RemoveUserFromGroup(1, "u2"));
            Assert.False(svc.IsExistsUserFromGroup(1, "u2"));
        }
    }
}
