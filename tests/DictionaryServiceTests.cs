/*
 * Checks DictionaryService create, lookup by generated ID, listing by type and delete against a
 * cleared DictionaryTable.
 */
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class DictionaryServiceTests
    {
        readonly DictionaryService svc = new DictionaryService();

        public DictionaryServiceTests()
        {
            TestDb.Execute("DELETE FROM DictionaryTable");
        }

        [Fact]
        public void CreateGetListByTypeDelete()
        {
            var info = new DictionaryInfo { DictionaryType = "sex", DictionaryName = "M", DictionaryValue = "1" };
            // CreateDictionary fills info.ID, and the lookup and delete below rely on it.
            svc.CreateDictionary(info);
            svc.CreateDictionary(new DictionaryInfo { DictionaryType = "level", DictionaryName = "high" });
            Assert.Equal("1", svc.GetDictionary(info.ID).DictionaryValue);
            Assert.Equal(2, svc.GetDictionarys().Count());
            Assert.Equal("M", svc.GetDictionarysByType("sex").Single().DictionaryName);

            svc.DeleteDictionary(info.ID);
            // Only the entry of type level is left, so delete removed just the given ID.
            Assert.Equal("level", svc.GetAll().Single().DictionaryType);
        }
    }
}
