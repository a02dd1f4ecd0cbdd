/*
 * Exercises AuthInfoService against a fixture rebuilt before each test. Organisations run Head >
 * Branch > Team, plus a separate Other; u1 and u2 sit in Team and u3 in Other; systems are S1 to
 * S3. Grants are written through the Update methods from "id:flag" strings that Rows splits. They
 * are read back through query methods whose rows Flat joins with spaces.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class AuthInfoServiceTests
    {
        readonly AuthInfoService svc = new AuthInfoService();

        public AuthInfoServiceTests()
        {
            foreach (string table in "AuthInfo Organization Users [Position] [Group] GroupUser ConnectedSystem OrganizationConnectedSystem PositionConnectedSystem GroupConnectedSystem UserConnectedSystem".Split(' '))
            {
                TestDb.Execute("DELETE FROM " + table);
            }
            // Organization rows are id, name and parent id, with 0 meaning no parent. Position 9
            // makes a name search for Clerk match two positions.
            TestDb.Execute("INSERT INTO Organization VALUES (1, 'Head', 0), (2, 'Branch', 1), (3, 'Team', 2), (4, 'Other', 0);"
                + " INSERT INTO Users (UserID, UserName, OrgID, PositionID) VALUES ('u1', 'Ann', 3, 1), ('u2', 'Bob', 3, 5), ('u3', 'Cy', 4, 0);"
                + " INSERT INTO [Position] VALUES (1, 'Clerk'), (5, 'Manager'), (9, 'Clerk lead');"
                + " INSERT INTO [Group] VALUES (1, 'Sales'), (2, 'Sales east'); INSERT INTO GroupUser VALUES (1, 'u1'), (2, 'u3');"
                + " INSERT INTO ConnectedSystem (SystemCode, OrderIndex) VALUES ('S1', 1), ('S2', 2), ('S3', 3)");
        }

        /// <summary>
        /// Rows("1:true") gives {"1","true"}, while ":true" gives an empty id and "2:" an empty
        /// flag.
        /// </summary>
        static List<string[]> Rows(params string[] idAndFlag)
        {
            return idAndFlag.Select(v => v.Split(':')).ToList();
        }

        static IEnumerable<string> Flat(IEnumerable<string[]> rows)
        {
            return rows.Select(r => string.Join(" ", r));
        }

        [Fact]
        public void AuthInfoRecords()
        {
            var info = new AuthInfo { UserID = "u1", SystemCode = "S1" };
            svc.CreateAuthInfo(info);
            Assert.Equal("u1", svc.GetAuthInfo(info.ID).UserID);
            Assert.Equal(1, svc.GetCountBySystemAndID("u1", "S1"));
            svc.DeleteAuthInfo(info.ID);
            Assert.Empty(svc.GetAuthInfos());
        }

        [Fact]
        public void UsersSystemsThroughOrganisationPositionGroupsAndOwnRows()
        {
            Assert.True(svc.UpdateConnectedSystemOrg(3, "S1", true));
            Assert.True(svc.UpdateConnectedSystemPositions(Rows("1:True", "0:true"), "S2"));
            Assert.True(svc.UpdateConnectedSystemGroups(Rows("1:true", "-1:true"), "S1"));
            Assert.True(svc.UpdateConnectedSystemUsers(Rows("u1:false", ":true"), "S2"));
            // Three rows in all: position 1, group 1 and u1's own S2 row with false. Ids 0, -1 and
            // the empty one were not stored.
            Assert.Equal(3, TestDb.Scalar("SELECT (SELECT COUNT(*) FROM PositionConnectedSystem) + (SELECT COUNT(*) FROM GroupConnectedSystem) + (SELECT COUNT(*) FROM UserConnectedSystem)"));

            Assert.Equal(new[] { "S1", "S2" }, svc.GetUserAllSystemCodeByUserID("u1").Keys);
            // Flattened rows are object type, id and name, and these expectations use 1 for
            // organisation, 2 position, 3 group and 4 user.
            Assert.Equal(new[] { "1 3 Team", "3 1 Sales" }, Flat(svc.GetUserAllSystemCodeByUserID("S1", "u1")));
            Assert.Equal(new[] { "2 1 Clerk" }, Flat(svc.GetUserAllSystemCodeByUserID("S2", "u1")));
            Assert.Equal(new[] { "4 u1 Ann" }, Flat(svc.GetUserNotSystemCodeByUserID("S2", "u1")));
            // S2 is listed as not reached here, matching u1's own false row, even though S2 is a
            // key of the dictionary checked above.
            Assert.Equal(new[] { "S2", "S3" }, svc.GetUserNotSystemCodeByID("u1").Select(s => s.SystemCode));
        }

        [Fact]
        public void ABatchWithAMalformedIdOrFlagLeavesNothingChanged()
        {
            // Each batch holds one good row and one bad id or flag ("yes", "x", empty, "no").
            // Returning false with nothing stored means the good row is dropped too.
            Assert.False(svc.UpdateConnectedSystemOrgs(Rows("1:true", "2:yes"), "S1"));
            Assert.False(svc.UpdateConnectedSystemPositions(Rows("1:true", "x:true"), "S1"));
            Assert.False(svc.UpdateConnectedSystemGroups(Rows("1:true", "2:"), "S1"));
            Assert.False(svc.UpdateConnectedSystemUsers(Rows("u1:true", ":no"), "S1"));
            Assert.Equal(0, svc.GetSystemObjectCountBySystemCode("S1"));

            Assert.True(svc.UpdateConnectedSystemOrgs(Rows("1:true", "0:false"), "S1"));
            Assert.Equal(1, svc.GetSystemObjectCountBySystemCode("S1"));
        }

        [Fact]
        public void GrantToAnOrganisationAndChildrenReachesGrandchildren()
        {
            // Granting from Head reaches Branch and Team below it. Revoking from Branch then
            // removes Branch and Team and leaves only Head.
            Assert.True(svc.UpdateConnectedSystemOrgAndChild(1, "S1", true));
            Assert.Equal(new[] { "1", "2", "3" }, svc.QuerySystemObjectBySystemCode("S1", 1, 9).Select(o => o.ObjectID));
            Assert.True(svc.UpdateConnectedSystemOrgAndChild(2, "S1", false));
            Assert.Equal("Head", svc.QuerySystemObjectBySystemCode("S1", 1, 9).Single().ObjectName);
        }

        [Fact]
        public void PagesAndCountsWithTheirFlagForASystem()
        {
            TestDb.Execute("INSERT INTO OrganizationConnectedSystem VALUES (2, 'S1'); INSERT INTO PositionConnectedSystem VALUES (9, 'S1');"
                + " INSERT INTO GroupConnectedSystem VALUES (2, 'S1'); INSERT INTO UserConnectedSystem VALUES ('u2', 'S1', 1), ('u3', 'S1', 0)");
            Assert.Equal(3, svc.GetCountConnectedSystemOrgByOrgName("a", "S1"));
            // The last two arguments work as a 1-based inclusive row range. Rows 2 to 3 of Head,
            // Branch and Team are Branch, granted S1, and Team, not granted.
            Assert.Equal(new[] { true, false }, svc.QueryConnectedSystemOrgByOrgName("a", "S1", 2, 3).Select(o => o.Enabled));
            Assert.Equal(2, svc.GetCountPositionByPositionName("Clerk"));
            Assert.Equal(new[] { false, true }, svc.QueryPositionConnectedSystemBySystemCode("Clerk", "S1", 1, 2).Select(p => p.Enabled));
            Assert.Equal(2, svc.GetCountGroupByGroupName("Sales", ""));
            Assert.Equal(1, svc.GetCountGroupByGroupName("Sales", "u2"));
            Assert.True(svc.QueryGroupConnectedSystemBySystemCode("Sales", "S1", "u3", 1, 9).Single().Enabled);
            Assert.Equal(new[] { false, true }, svc.GetUserEnabledByOrgID(3, "S1").Select(u => u.Enabled));

            // S1 has five rows but only four count, because u3's row carries flag 0. Rows 2 to 3
            // in type order are position 9 and group 2.
            Assert.Equal(4, svc.GetSystemObjectCountBySystemCode("S1"));
            Assert.Equal(new[] { "2 9", "3 2" }, svc.QuerySystemObjectBySystemCode("S1", 2, 3).Select(o => o.ObjectType + " " + o.ObjectID));
        }

        [Fact]
        public void UserOrganisationChainsAndPositionLookups()
        {
            Assert.True(svc.ExistUser("u1"));
            Assert.False(svc.ExistUser("nobody"));
            Assert.Equal(new long[] { 1, 2, 3 }, svc.GetParentOrgsByOrgID(3).Select(o => o.OrgID));
            Assert.Equal("Other", svc.GetParentOrgsByUserID("u3").Single().OrgName);
            // The result is 2, the place of position 5 among the ids 1, 5 and 9.
            Assert.Equal(2, svc.GetLocatePositionRecordOrderByPositionID(5));
        }

        [Fact]
        public void AllowingAndRefusingOneSystemOrAll()
        {
            TestDb.Execute("INSERT INTO OrganizationConnectedSystem VALUES (3, 'S1'), (3, 'S2')");
            // With u1's organisation granted S1 and S2, refusing all leaves u1 reaching none of
            // the three systems. Allowing S3 adds a user-level row, refusing it again puts that
            // row among the refused, and allowing all clears every refusal.
            Assert.True(svc.NoAccessAllSystemCode("u1"));
            Assert.Equal(3, svc.GetUserNotSystemCodeByID("u1").Count);
            Assert.True(svc.AllowAccessSystemCode("u1", "S3"));
            Assert.Equal(new[] { "4 u1 Ann" }, Flat(svc.GetUserAllSystemCodeByUserID("S3", "u1")));
            Assert.True(svc.NoAccessSystemCode("u1", "S3"));
            Assert.Equal(new[] { "4 u1 Ann" }, Flat(svc.GetUserNotSystemCodeByUserID("S3", "u1")));
            Assert.True(svc.AllowAccessAllSystemCode("u1"));
            Assert.Empty(svc.GetUserNotSystemCodeByID("u1"));
        }
    }
}
