using System;
using System.Configuration;
using System.Data;
using System.Data.Common;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    /// <summary>
    /// One open connection to the database named in connectionStrings, through the factory that
    /// the host registered for its providerName.
    /// </summary>
    public class DataConnection : IDisposable
    {
        private readonly DbProviderFactory factory;
        private readonly DbConnection connection;

        public DataConnection(string connectionName)
            : this(connectionName, null)
        {
        }

        /// <summary>
        /// Opens connectionString (the entry's own when null) through the factory of the entry's
        /// providerName, for another database on the same kind of server.
        /// </summary>
        public DataConnection(string connectionName, string connectionString)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[connectionName];
            if (settings == null)
            {
                return;
            }
            factory = DbProviderFactories.GetFactory(settings.ProviderName);
            connection = factory.CreateConnection();
            connection.ConnectionString = connectionString ?? settings.ConnectionString;
            connection.Open();
        }

        public bool HasConnection
        {
            get { return connection != null && connection.State == ConnectionState.Open; }
        }

        public DbCommand CreateTextCommand(string commandText)
        {
            DbCommand cmd = connection.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = commandText;
            return cmd;
        }

        /// <summary>
        /// Adds the parameters given as name and value pairs.
        /// </summary>
        public DbCommand CreateTextCommand(string commandText, object[] parameters)
        {
            DbCommand cmd = CreateTextCommand(commandText);
            for (int i = 0; i < parameters.Length; i += 2)
            {
                cmd.Parameters.Add(CreateParameter((string)parameters[i], parameters[i + 1]));
            }
            return cmd;
        }

        public DbParameter CreateParameter(string name, object value)
        {
            DbParameter parameter = factory.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            return parameter;
        }

        public DataSet Fill(DbCommand cmd)
        {
            var ds = new DataSet();
            using (DbDataAdapter adapter = factory.CreateDataAdapter())
            {
                adapter.SelectCommand = cmd;
                adapter.Fill(ds);
            }
            return ds;
        }

        public void Dispose()
        {
            if (connection != null)
            {
                connection.Dispose();
            }
        }
    }
}
