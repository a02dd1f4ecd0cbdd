/*
 * Runs one PolicyService record through create, read, update and delete on a cleared Policy table.
 */
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class PolicyServiceTests
    {
        readonly PolicyService svc = new PolicyService();

        public PolicyServiceTests()
        {
            TestDb.Execute("DELETE FROM Policy");
        }

        [Fact]
        public void CreateGetListUpdateDelete()
        {
            var info = new Policy { PolicyName = "p1", Description = "d" };
            // CreatePolicy fills PolicyID, which every later call uses.
            svc.CreatePolicy(info);
            Assert.Equal("d", svc.GetPolicy(info.PolicyID).Description);
            Assert.Equal("p1", svc.GetPolicys().Single().PolicyName);

            // The update passes no Description; only the name is checked afterwards.
            svc.UpdatePolicy(new Policy { PolicyID = info.PolicyID, PolicyName = "p2" });
            Assert.Equal("p2", svc.GetAll().Single().PolicyName);

            svc.DeletePolicy(info.PolicyID);
            Assert.Empty(svc.GetAll());
        }
    }
}
