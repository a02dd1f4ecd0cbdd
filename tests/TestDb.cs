using System.Runtime.CompilerServices;
using Xunit;
using ZALNERA.SSO.Management.DAL.Providers;

// The tests share one database, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    /// <summary>
    /// Registers the database stand-in's factory and runs the tests' own SQL on the main database.
    /// </summary>
    public static class TestDb
    {
        [ModuleInitializer]
        internal static void Register()
        {
            Stubs.SqlServerStandInFactory.Register();
        }

        public static int Execute(string sql, params object[] parameters)
        {
            using (var db = new DataConnection(ProviderBase.ConnectionName))
            {
                return db.CreateTextCommand(sql, parameters).ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql, params object[] parameters)
        {
            using (var db = new DataConnection(ProviderBase.ConnectionName))
            {
                return db.CreateTextCommand(sql, parameters).ExecuteScalar();
            }
        }
    }
}
