/*
 * Tests the user service on Users and UserConnectedSystem rows whose IDs start with ux. These are
 * deleted and reseeded before each test, so other rows in the shared tables are left alone. The
 * seed puts ux1 and ux2 in organisation 3301 and ux3 in 3302, and only ux1 has a password, "old".
 * Tests cover create, update and delete, listing and paging, password change and reset,
 * single-field status updates that return rows changed, and per-system user lists.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;

namespace Security.Tests
{
    public class UserServiceTests
    {
        private readonly UserService service = new UserService();
        /// <summary>
        /// A fixed day used for both set and expiry times, so stored values can be compared
        /// exactly.
        /// </summary>
        private readonly DateTime day = new DateTime(2030, 1, 2);

        public UserServiceTests()
        {
            TestDb.Execute("DELETE FROM Users WHERE UserID LIKE 'ux%'");
            TestDb.Execute("DELETE FROM UserConnectedSystem WHERE UserID LIKE 'ux%'");
            TestDb.Execute("INSERT INTO Users (UserID, UserName, OrgID, Password) VALUES ('ux1', 'Ux Ann', 3301, 'old'), ('ux2', 'Ux Bob', 3301, NULL), ('ux3', 'Cy', 3302, NULL)");
        }

        private User Get(string id)
        {
            return service.GetUser(id);
        }

        [Fact]
        public void CreatesUpdatesAndDeletesAUser()
        {
            service.CreateUser(new User { UserID = "ux9", UserName = "New", OrgID = 3303, PwdExpires = day });
            // The user is read back through UserProvider directly. A Mobil that was never set
            // comes back as an empty string.
            User user = new UserProvider().GetById("ux9");
            Assert.Equal(("New", 3303L, "", day), (user.UserName, user.OrgID, user.Mobil, user.PwdExpires));
            user.Mobil = "139";
            service.UpdateUser(user);
            Assert.Equal("139", Get("ux9").Mobil);
            service.DeleteUser("ux9");
            Assert.Null(Get("ux9"));
        }

        [Fact]
        public void ListsUsers()
        {
            Assert.Equal(3, service.GetAll().Count(u => u.UserID.StartsWith("ux")));
            // The name prefix "Ux " matches Ux Ann and Ux Bob, but not Cy.
            Assert.Equal(new[] { "ux1", "ux2" }, service.GetUserIDsByUserName("Ux "));
            // The where string is raw SQL combined with OrgID 3301, which leaves only ux2.
            Assert.Equal("ux2", Assert.Single(service.GetUserListByOrgID("UserName LIKE '%Bob'", 3301).Tables[0].Rows.Cast<DataRow>())["UserID"]);
            Assert.Equal(2, service.GetListByProcedure("UserName LIKE 'Ux%'", "UP_GetUserList").Tables[0].Rows.Count);
        }

        [Fact]
        public void PagesCountAllMatchesAndByUserIDNarrowsToItsOrganisation()
        {
            int count;
            // Both name matches, ux1 and ux2, are counted, and the arguments 2 and 1 return the
            // second of them.
            Assert.Equal("ux2", Assert.Single(service.GetUsersByIDAndName("ux", "Ux", 2, 1, out count)).UserID);
            Assert.Equal(2, count);
            // The overload with an extra user ID narrows the list to that user's organisation,
            // 3302, so only ux3 comes back.
            Assert.Equal(new[] { "ux3" }, service.GetUsersByIDAndName("ux", "", "ux3", 1, 5, out count).Select(u => u.UserID));
            // With no name filter, all three ux users are counted.
            service.GetUsersByIDAndName("ux", "", "", 1, 1, out count);
            Assert.Equal(3, count);
            // Rows 2 to 3 of the three ux users give ux2 and ux3, and count is still 3.
            Assert.Equal(new[] { "ux2", "ux3" }, service.GetUsersPageBySqlWhere("UserID LIKE 'ux%'", 2, 3, out count).Select(u => u.UserID));
            Assert.Equal(3, count);
        }

        [Fact]
        public void ModifyPasswordNeedsTheOldPassword()
        {
            // ModifyPassword takes the old password last. A wrong one returns false, whether one
            // or two new passwords are given, and "old" stays stored.
            Assert.False(service.ModifyPassword("ux1", day, day, "new", "bad"));
            Assert.False(service.ModifyPassword("ux1", day, day, "new", "new2", "bad"));
            Assert.Equal("old", Get("ux1").Password);
            // Changing old to mid, then mid to new and new2, shows that each call checks against
            // the password the previous call stored. The second call also sets Password2,
            // PwdLastSet and PwdExpires from its arguments.
            Assert.True(service.ModifyPassword("ux1", day, day, "mid", "old"));
            Assert.True(service.ModifyPassword("ux1", day, day.AddDays(1), "new", "new2", "mid"));
            User user = Get("ux1");
            Assert.Equal(("new", "new2", day, day.AddDays(1)), (user.Password, user.Password2, user.PwdLastSet, user.PwdExpires));
        }

        [Fact]
        public void ResetPasswordStoresWithoutTheOldOne()
        {
            // ResetPassword takes no old password, so it succeeds on ux2, whose password is NULL.
            Assert.True(service.ResetPassword("ux2", day, day, "a"));
            Assert.Equal(day, Get("ux2").PwdExpires);
            Assert.True(service.ResetPassword("ux2", day, day, "b", "b2"));
            Assert.Equal("b b2", Get("ux2").Password + " " + Get("ux2").Password2);
        }

        [Fact]
        public void StatusUpdatesReturnTheRowsChanged()
        {
            // UpDateUserStatus for a missing user returns 0.
            Assert.Equal(0, service.UpDateUserStatus("ux0", 1));
            Assert.Equal(1, service.UpDateUserStatus("ux1", 3));
            Assert.Equal(1, service.UpDateUserPwdExpires("ux1", 4, day));
            Assert.Equal(1, service.UpDateUserMustChangePasswordOnNextLogon("ux1", true, 5));
            Assert.Equal(1, service.UpDateUserPwdLastSet("ux1", 6, day.AddDays(1)));
            // The final control value of 7 comes from this last call. The expiry, the must-change
            // flag and the last-set date written by the earlier calls are kept.
            Assert.Equal(1, service.UpDateUserStatus(new User { UserID = "ux1", UserAccountControl = 7 }));
            User user = Get("ux1");
            Assert.Equal((7, day, true, day.AddDays(1)), (user.UserAccountControl, user.PwdExpires, user.UserMustChangePasswordOnNextLogon, user.PwdLastSet));
        }

        [Fact]
        public void QuerySystemUserListByOrgIDTellsWhoMayUseTheSystem()
        {
            TestDb.Execute("INSERT INTO UserConnectedSystem (UserID, SystemCode, Enabled) VALUES ('ux1', 'S3', 1), ('ux2', 'S3', 0), ('ux3', 'S4', 1)");
            // For system S3 and organisations 3301 and 3302, every user is listed with Enabled
            // taken from their S3 link. ux2 is disabled there, and ux3, linked only to S4, shows
            // 0.
            DataTable table = service.QuerySystemUserListByOrgID("S3", "3301,3302").Tables[0];
            Assert.Equal(new[] { "ux1:1", "ux2:0", "ux3:0" }, table.Rows.Cast<DataRow>().Select(r => r["UserID"] + ":" + r["Enabled"]));
        }
    }
}
