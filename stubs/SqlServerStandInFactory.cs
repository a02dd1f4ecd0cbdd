// Stand-in for SQL Server's client factory: hands every call on to MySqlConnector (MariaDB in
// MSSQL mode, started by start-db.sh), except that ExecuteScalar narrows an Int64 that fits to an
// Int32, as SQL Server gives COUNT(*) and SCOPE_IDENTITY() casts.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace Stubs
{
    public sealed class SqlServerStandInFactory : DbProviderFactory
    {
        public const string InvariantName = "SqlServerStandIn";
        public static readonly SqlServerStandInFactory Instance = new SqlServerStandInFactory();

        /// <summary>
        /// Registers this factory under InvariantName, the providerName of the configs.
        /// </summary>
        public static void Register()
        {
            DbProviderFactories.RegisterFactory(InvariantName, Instance);
        }

        public override DbConnection CreateConnection() => new StandInConnection();
        public override DbCommand CreateCommand() => new StandInCommand(new MySqlCommand());
        public override DbParameter CreateParameter() => new MySqlParameter();
        public override DbDataAdapter CreateDataAdapter() => new StandInDataAdapter();

        private sealed class StandInDataAdapter : DbDataAdapter
        {
        }

        private sealed class StandInConnection : DbConnection
        {
            private readonly MySqlConnection inner = new MySqlConnection();

            public override string ConnectionString { get => inner.ConnectionString; set => inner.ConnectionString = value; }
            public override string Database => inner.Database;
            public override string DataSource => inner.DataSource;
            public override string ServerVersion => inner.ServerVersion;
            public override ConnectionState State => inner.State;
            public override void ChangeDatabase(string databaseName) => inner.ChangeDatabase(databaseName);
            public override void Close() => inner.Close();
            public override void Open() => inner.Open();
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => inner.BeginTransaction(isolationLevel);
            protected override DbCommand CreateDbCommand() => new StandInCommand(inner.CreateCommand()) { Connection = this };

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    inner.Dispose();
                }
                base.Dispose(disposing);
            }

            internal MySqlConnection Inner => inner;
        }

        private sealed class StandInCommand : DbCommand
        {
            private readonly MySqlCommand inner;
            private DbConnection connection;

            public StandInCommand(MySqlCommand inner)
            {
                this.inner = inner;
            }

            public override string CommandText { get => inner.CommandText; set => inner.CommandText = value; }
            public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
            public override CommandType CommandType { get => inner.CommandType; set => inner.CommandType = value; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get => inner.UpdatedRowSource; set => inner.UpdatedRowSource = value; }
            protected override DbParameterCollection DbParameterCollection => inner.Parameters;
            protected override DbTransaction DbTransaction { get => inner.Transaction; set => inner.Transaction = (MySqlTransaction)value; }

            protected override DbConnection DbConnection
            {
                get => connection;
                set
                {
                    connection = value;
                    inner.Connection = ((StandInConnection)value)?.Inner;
                }
            }

            public override void Cancel() => inner.Cancel();
            public override int ExecuteNonQuery() => inner.ExecuteNonQuery();
            public override void Prepare() => inner.Prepare();
            protected override DbParameter CreateDbParameter() => inner.CreateParameter();
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => inner.ExecuteReader(behavior);

            public override object ExecuteScalar()
            {
                object value = inner.ExecuteScalar();
                // Any Int64 that fits is narrowed, including values SQL Server itself returns as
                // Int64, such as COUNT_BIG or bigint columns. SqlCommand would hand those back as
                // long.
                if (value is long l && l >= int.MinValue && l <= int.MaxValue)
                {
                    return (int)l;
                }
                if (value is ulong u && u <= int.MaxValue)
                {
                    return (int)u;
                }
                return value;
            }
        }
    }
}
