/*
 * Exercises ConnectedSystemService against the test database and the menu script file it writes.
 * Each test starts with the ConnectedSystem and OrganizationConnectedSystem tables cleared and one
 * displayed system, B, stored, so the list and menu assertions depend on that seed. The menu file
 * is read back from a fixed path after each change, which shows that create, update and delete
 * each rewrite it.
 */
using System.IO;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class ConnectedSystemServiceTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so this service and the constructor's seed
        /// are fresh every time.
        /// </summary>
        readonly ConnectedSystemService svc = new ConnectedSystemService();

        public ConnectedSystemServiceTests()
        {
            // The grant table is cleared too, so rows left by another test cannot affect the
            // delete assertions.
            TestDb.Execute("DELETE FROM ConnectedSystem; DELETE FROM OrganizationConnectedSystem");
            svc.CreateConnectedSystem(new ConnectedSystem { SystemCode = "B", ShortName = "Bee", Display = true, OrderIndex = 2, SystemURL = "http://b" });
        }

        static string Menu()
        {
            return File.ReadAllText("/tmp/sso-tests-menu.js");
        }

        [Fact]
        public void CreateAndUpdateRewriteTheMenuFile()
        {
            svc.CreateConnectedSystem(new ConnectedSystem { SystemCode = "A", ShortName = "Ay", OrderIndex = 1, SystemURL = "http://a" });
            // Each system is one entry of code, short name, display flag as 0 or 1, order index
            // and URL, joined by semicolons in ascending order index: A with index 1 comes before
            // B with index 2.
            Assert.Equal("window.wd_all_sso_menuInfo = \"A,Ay,0,1,http://a;B,Bee,1,2,http://b\";", Menu());
            Assert.Equal(new[] { "A", "B" }, svc.GetAll().Select(s => s.SystemCode));

            // The update sets no URL, so A's entry ends with an empty field, and its new index 7
            // moves it after B.
            svc.UpdateConnectedSystem(new ConnectedSystem { SystemCode = "A", ShortName = "Az", SystemChName = "A sys", OrderIndex = 7 });
            Assert.Equal("A sys", svc.GetConnectedSystem("A").SystemChName);
            Assert.Equal("window.wd_all_sso_menuInfo = \"B,Bee,1,2,http://b;A,Az,0,7,\";", Menu());
        }

        [Fact]
        public void DeleteRemovesTheSystemWithItsGrantsAndEmptiesTheMenuFile()
        {
            TestDb.Execute("INSERT INTO OrganizationConnectedSystem VALUES (1, 'B')");
            Assert.True(svc.DeleteConnectedSystem("B"));
            Assert.Null(svc.GetConnectedSystem("B"));
            Assert.Equal(0, TestDb.Scalar("SELECT COUNT(*) FROM OrganizationConnectedSystem"));
            // With no systems left, the file is empty rather than holding an empty assignment.
            Assert.Equal("", Menu());
        }

        [Fact]
        public void ListByWhereAndCountByCode()
        {
            // The argument is a raw SQL condition.
            Assert.Equal("B", svc.GetConnectedSystemList("Display = 1").Single().SystemCode);
            Assert.Empty(svc.GetConnectedSystemList("Display = 0"));
            Assert.Equal(1, svc.GetCount("B"));
            Assert.Equal(0, svc.GetCount("X"));
        }
    }
}
