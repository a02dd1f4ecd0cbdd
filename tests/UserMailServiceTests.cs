/*
 * Tests the singleton user-mail service on tables reset to mail servers 1 and 2 and three
 * mailboxes: two for mx1 and one for mx2. A lookup by user alone returns mx1's a@x. A lookup by
 * user and email picks the exact mailbox.
 */
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class UserMailServiceTests
    {
        private readonly UserMailService service = UserMailService.Instance;

        public UserMailServiceTests()
        {
            TestDb.Execute("DELETE FROM UserMail");
            TestDb.Execute("DELETE FROM MailServer");
            TestDb.Execute("INSERT INTO MailServer (MailServerId) VALUES (1), (2)");
            TestDb.Execute("INSERT INTO UserMail (UserID, Email, MailServerId) VALUES ('mx1', 'a@x', 1), ('mx1', 'b@x', 2), ('mx2', 'c@x', 1)");
        }

        [Fact]
        public void GetsAMailbox()
        {
            Assert.Equal("a@x", service.GetById("mx1").Email);
            Assert.Equal(2, service.GetById("mx1", "b@x").MailServerId);
            Assert.Equal(2, service.GetFromUserMail("mx1", "b@x").MailServerId);
        }

        [Fact]
        public void AddsUpdatesAndDeletes()
        {
            service.Add(new UserMailInfo { UserID = "mx3", Email = "d@x", MailServerId = 1 });
            service.UpDate(new UserMailInfo { UserID = "mx3", Email = "d@x", MailServerId = 2 });
            Assert.Equal(2, service.GetById("mx3", "d@x").MailServerId);
            // UpdateUserMail returns the rows changed. That is 1 for mx3's existing mailbox and 0
            // for an email mx3 does not have.
            Assert.Equal(1, service.UpdateUserMail(new UserMailInfo { UserID = "mx3", Email = "d@x", MailServerId = 1 }));
            Assert.Equal(0, service.UpdateUserMail(new UserMailInfo { UserID = "mx3", Email = "e@x" }));
            // Deleting mx3's only mailbox leaves GetById("mx3") null. Delete by user and email
            // then returns 1, and 0 once the row is gone.
            service.Delete(new UserMailInfo { UserID = "mx3", Email = "d@x" });
            Assert.Null(service.GetById("mx3"));
            Assert.Equal(1, service.Delete("mx1", "a@x"));
            Assert.Equal(0, service.Delete("mx1", "a@x"));
        }

        [Fact]
        public void ListsMailboxesAndServers()
        {
            int count;
            Assert.Equal(3, service.GetAll().Count);
            // GetAll's numeric third argument filters by mail server, and 0 means any server. With
            // user mx1 and Email descending, page 1 of size 1 gives b@x with a count of 2.
            Assert.Equal("b@x", Assert.Single(service.GetAll("mx1", "", 0, "Email", false, 1, 1, out count)).Email);
            Assert.Equal(2, count);
            Assert.Equal(new[] { "c@x" }, service.GetAll("", "c", 1, "", true, 1, 5, out count).Select(m => m.Email));
            // Server 1 with no other filter counts a@x and c@x.
            service.GetAll("", "", 1, "", true, 1, 1, out count);
            Assert.Equal(2, count);
            Assert.Equal(new[] { 1, 2 }, service.GetAllMailServer().Select(s => s.MailServerId));
        }
    }
}
