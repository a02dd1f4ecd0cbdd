using System.Data.Common;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class MessagesProvider : ProviderBase
    {
        /// <summary>
        /// Inserts the message into the SMS gateway's database named by connectionString, through
        /// the main database's factory.
        /// </summary>
        public void Add(string target, string message, string connectionString)
        {
            using (var db = new DataConnection(ConnectionName, connectionString))
            using (DbCommand cmd = db.CreateTextCommand("INSERT INTO [Messages] ([Target], [Message]) VALUES (@Target, @Message)", new object[] { "@Target", target, "@Message", message }))
            {
                cmd.ExecuteNonQuery();
            }
        }
    }
}
