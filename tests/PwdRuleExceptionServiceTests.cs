/*
 * Tests PwdRuleExceptionService on the Ba_PwdRuleException table, seeded with px1 and px3 of type
 * 0 and px2 of type 1. The listing methods return DataSets and take raw SQL conditions and
 * ordering. Exists depends on the PwdRuleException app setting, which the last test rewrites in
 * the configuration file and then writes back.
 */
using System.Configuration;
using System.Data;
using System.Linq;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL.Models;

namespace Security.Tests
{
    public class PwdRuleExceptionServiceTests
    {
        private readonly PwdRuleExceptionService service = new PwdRuleExceptionService();

        public PwdRuleExceptionServiceTests()
        {
            TestDb.Execute("DELETE FROM Ba_PwdRuleException");
            TestDb.Execute("INSERT INTO Ba_PwdRuleException (UserID, ExceptionType) VALUES ('px1', 0), ('px2', 1), ('px3', 0)");
        }

        /// <summary>
        /// Joins the UserID column of the first table in row order, so the expected strings check
        /// ordering too.
        /// </summary>
        internal static string Ids(DataSet ds)
        {
            return string.Join(",", ds.Tables[0].Rows.Cast<DataRow>().Select(r => r["UserID"]));
        }

        [Fact]
        public void AddsGetsAndDeletes()
        {
            Assert.True(service.Add(new PwdRuleException { UserID = "px4", ExceptionType = 2 }));
            Assert.Equal(2, service.GetModel("px4", 2).ExceptionType);
            Assert.True(service.Delete("px4", 2));
            Assert.Null(service.GetModel("px4", 2));
            // A second delete finds no row and returns false.
            Assert.False(service.Delete("px4", 2));
        }

        [Fact]
        public void ListsCountsAndPages()
        {
            Assert.Equal("px1,px3", Ids(service.GetList("ExceptionType = 0")));
            // The top 2 rows with no condition, ordered by UserID descending.
            Assert.Equal("px3,px2", Ids(service.GetList(2, "", "UserID DESC")));
            // Rows 2 to 3 in default order give px2 and px3.
            Assert.Equal("px2,px3", Ids(service.GetListByPage("", "", 2, 3)));
            Assert.Equal(3, service.GetAllList().Tables[0].Rows.Count);
            Assert.Equal(2, service.GetRecordCount("ExceptionType = 0"));
            Assert.Equal(1, Assert.Single(service.GetModelList("UserID = 'px2'")).ExceptionType);
        }

        [Fact]
        public void ExistsHonoursTheSwitchButTheOneArgumentFormChecksType0Always()
        {
            Assert.True(service.Exists("px2", 1));
            Assert.False(service.Exists("px2", 0));
            Assert.True(service.Exists("px1"));
            Assert.False(service.Exists("px2"));
            // With the value True, Exists(px2, 1) returns false, while the one-argument form still
            // finds px1.
            SetSwitch("True");
            try
            {
                Assert.False(service.Exists("px2", 1));
                Assert.True(service.Exists("px1"));
            }
            finally
            {
                // Lower-case true is written back in finally, even when an assertion above fails.
                SetSwitch("true");
            }
        }

        private static void SetSwitch(string value)
        {
            // Saves the setting into the running executable's configuration file and refreshes
            // appSettings, so the next ConfigurationManager read sees the new value.
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["PwdRuleException"].Value = value;
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
        }
    }
}
