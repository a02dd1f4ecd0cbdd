/*
 * Tests the shared SystemCategoryService on the category tree, category CRUD, and the links
 * between categories and connected systems. The seed makes 1, 2 and 3 a three-level chain and 5 a
 * second root. It also turns the Self row into ID 0 with parent 0, a root that is its own parent.
 * Systems A and B are linked to categories, and C to none.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class SystemCategoryServiceTests
    {
        readonly SystemCategoryService svc = SystemCategoryService.Instance;

        public SystemCategoryServiceTests()
        {
            TestDb.Execute("DELETE FROM SystemCategory; DELETE FROM SystemCategoryRel; DELETE FROM ConnectedSystem");
            // The UPDATE renumbers row 4 so its ID equals its parent, 0.
            TestDb.Execute("INSERT INTO SystemCategory VALUES (1, 'Root', 0), (2, 'Child', 1), (3, 'Grandchild', 2), (4, 'Self', 0), (5, 'Other root', 0);"
                + " UPDATE SystemCategory SET SystemCategoryId = 0 WHERE SystemCategoryId = 4; INSERT INTO SystemCategoryRel VALUES (2, 'A'), (3, 'A'), (2, 'B');"
                + " INSERT INTO ConnectedSystem (SystemCode, OrderIndex) VALUES ('A', 1), ('B', 2), ('C', 3)");
        }

        [Fact]
        public void TreeDescendsToGrandchildrenAndKeepsARootThatIsItsOwnParent()
        {
            List<SystemCategoryInfo> tree = svc.GetTreeData();
            // Roots come out as 0, 1 and 5, and category 0's ChildList is null rather than holding
            // itself.
            Assert.Equal(new[] { 0, 1, 5 }, tree.Select(c => c.SystemCategoryId));
            Assert.Null(tree[0].ChildList);
            Assert.Equal("Grandchild", tree[1].ChildList.Single().ChildList.Single().SystemCategoryName);
            // GetAll returns the flat list of all five rows.
            Assert.Equal(5, svc.GetAll().Count);
        }

        [Fact]
        public void AddGetUpdateDeleteAndChildren()
        {
            var info = new SystemCategoryInfo { SystemCategoryName = "New", ParentSystemCategoryId = 5 };
            // Add fills SystemCategoryId.
            svc.Add(info);
            Assert.Equal("New", svc.GetById(info.SystemCategoryId).SystemCategoryName);
            Assert.Equal(info.SystemCategoryId, svc.GetSystemCategoryByParentID(5).Single().SystemCategoryId);

            info.ParentSystemCategoryId = 1;
            svc.UpDate(info);
            // Re-parented under 1, the new category now sits beside Child.
            Assert.Equal(2, svc.GetSystemCategoryByParentID(1).Count);

            svc.Delete(info);
            Assert.Null(svc.GetById(info.SystemCategoryId));
        }

        [Fact]
        public void SystemsAtTheRootUnderACategoryAndAll()
        {
            // C belongs to no category, which makes it the only root system.
            Assert.Equal("C", svc.GetRootConnectedSystem().Single().SystemCode);
            Assert.Equal(new[] { "A", "B" }, svc.GetConnectedSystemByCategoryId(2).Select(s => s.SystemCode));
            Assert.Equal(3, svc.GetConnectedSystems().Count);
        }

        [Fact]
        public void ReplacingASystemsCategoriesSkipsIdsOfZeroOrLess()
        {
            Assert.Equal(new[] { 2, 3 }, svc.GetCategoryIDBySystemCode("A"));
            // The list replaces A's links: 0 and -1 are dropped, 1 and 5 are kept, and the old
            // links to 2 and 3 are gone.
            Assert.True(svc.UpDateSystemCategoryBySystemCode("A", new List<int> { 0, 5, -1, 1 }));
            Assert.Equal(new[] { 1, 5 }, svc.GetCategoryIDBySystemCode("A"));
        }
    }
}
