/*
 * Tests OrganizationService against an Organization table seeded as a small tree: Head with parent
 * 0 at the top, Sales A and Sales B under it, and Team under Sales A. The link table is cleared
 * too, so each test adds only the links it checks.
 */
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class OrganizationServiceTests
    {
        readonly OrganizationService svc = new OrganizationService();

        public OrganizationServiceTests()
        {
            TestDb.Execute("DELETE FROM Organization; DELETE FROM OrganizationConnectedSystem");
            TestDb.Execute("INSERT INTO Organization VALUES (1, 'Head', 0), (2, 'Sales A', 1), (3, 'Sales B', 1), (4, 'Team', 2)");
        }

        [Fact]
        public void CreateGetListDelete()
        {
            // The caller gives the ID here; it is not generated.
            svc.CreateOrganization(new Organization { OrgID = 9, OrgName = "New", ParentOrgID = 1 });
            Assert.Equal("New", svc.GetOrganization(9).OrgName);

            svc.DeleteOrganization(9);
            Assert.Null(svc.GetOrganization(9));
            // Only the four seeded rows remain.
            Assert.Equal(4, svc.GetOrganizations().Count());
        }

        [Fact]
        public void ChildrenAndTheirLinksToASystem()
        {
            TestDb.Execute("INSERT INTO OrganizationConnectedSystem VALUES (3, 'S'), (4, 'S'), (2, 'T')");
            Assert.Equal(new long[] { 2, 3 }, svc.GetOrganizationsByParentOrgID(1).Select(o => o.OrgID));
            // Only direct children of 1 are considered: 4 is linked to S but is a grandchild, and
            // 2 is linked only to T, which leaves 3.
            Assert.Equal(3, svc.GetOrganizationConnectedSystemByParentOrgID(1, "S").Single().OrgID);
        }

        [Fact]
        public void QueryOrgsByNamePagesTenAPage()
        {
            // This adds eleven Shop rows with IDs 10 to 20, all matching hop. Page 1 is full at
            // ten and page 2 holds only ID 20, so pages run in ascending ID.
            for (int i = 10; i < 21; i++)
            {
                TestDb.Execute("INSERT INTO Organization VALUES (@id, 'Shop', 0)", "@id", i);
            }
            Assert.Equal(10, svc.QueryOrgsByName("hop", 1).Count);
            Assert.Equal(20, svc.QueryOrgsByName("hop", 2).Single().OrgID);
        }
    }
}
