/*
 * Stores users' mailboxes in [UserMail], each a user id with an address and the id of its mail
 * server, and lists the mail servers. A mailbox is found by user id and address together. Update,
 * UpdateUserMail and both Delete overloads key on that pair, so neither part can be changed in
 * place. The filtered GetAll builds its WHERE from the non-empty criteria and pages through
 * QuerySortedPage, using the shared instance like the rest.
 */
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class UserMailProvider : ProviderBase
    {
        private static readonly UserMailProvider _instance = new UserMailProvider();

        public static UserMailProvider Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// The user's first mailbox by address.
        /// </summary>
        public UserMailInfo GetById(string userID)
        {
            // ORDER BY makes the choice fixed when a user has several mailboxes: the address that
            // sorts lowest is returned.
            return QueryOne("SELECT * FROM [UserMail] WHERE [UserID] = @UserID ORDER BY [Email]", Map, "@UserID", userID);
        }

        public UserMailInfo GetById(string userID, string email)
        {
            return QueryOne("SELECT * FROM [UserMail] WHERE [UserID] = @UserID AND [Email] = @Email", Map, "@UserID", userID, "@Email", email);
        }

        public UserMailInfo GetFromUserMail(string userID, string email)
        {
            return GetById(userID, email);
        }

        public void Add(UserMailInfo entityInfo)
        {
            Execute("INSERT INTO [UserMail] ([UserID], [Email], [MailServerId]) VALUES (@UserID, @Email, @MailServerId)",
                "@UserID", entityInfo.UserID, "@Email", entityInfo.Email, "@MailServerId", entityInfo.MailServerId);
        }

        public void Update(UserMailInfo entityInfo)
        {
            // The changed-row count from UpdateUserMail is dropped here.
            UpdateUserMail(entityInfo);
        }

        /// <summary>
        /// Sets the mail server of the mailbox (user and address); returns the rows changed.
        /// </summary>
        public int UpdateUserMail(UserMailInfo entityInfo)
        {
            // Only MailServerId changes; UserID and Email locate the row.
            return Execute("UPDATE [UserMail] SET [MailServerId] = @MailServerId WHERE [UserID] = @UserID AND [Email] = @Email",
                "@UserID", entityInfo.UserID, "@Email", entityInfo.Email, "@MailServerId", entityInfo.MailServerId);
        }

        public void Delete(UserMailInfo entityInfo)
        {
            // Removes the mailbox with this user id and address, whatever MailServerId the entity
            // holds.
            Delete(entityInfo.UserID, entityInfo.Email);
        }

        public int Delete(string userID, string email)
        {
            return Execute("DELETE FROM [UserMail] WHERE [UserID] = @UserID AND [Email] = @Email", "@UserID", userID, "@Email", email);
        }

        public List<UserMailInfo> GetAll()
        {
            return Query("SELECT * FROM [UserMail] ORDER BY [UserID], [Email]", Map);
        }

        /// <summary>
        /// A page of the mailboxes whose user id and address contain userID and email (an empty
        /// one matches all), of mail server mailServerId (0 for all).
        /// </summary>
        public List<UserMailInfo> GetAll(string userID, string email, int mailServerId, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            // WHERE 1 = 1 lets every optional condition begin with AND.
            string where = "[UserMail] WHERE 1 = 1";
            if (!string.IsNullOrEmpty(userID))
            {
                where += " AND [UserID] LIKE CONCAT('%', @UserID, '%')";
            }
            if (!string.IsNullOrEmpty(email))
            {
                where += " AND [Email] LIKE CONCAT('%', @Email, '%')";
            }
            // Zero means no server filter, so a server whose id is 0 cannot be selected on its
            // own.
            if (mailServerId != 0)
            {
                where += " AND [MailServerId] = @MailServerId";
            }
            // All three parameters are passed even when their conditions were left out of the SQL.
            return QuerySortedPage(where, orderBy, asc, "[UserID]", pageIndex, pageSize, Map, out recordCount, "@UserID", userID, "@Email", email, "@MailServerId", mailServerId);
        }

        public List<MailServerInfo> GetAllMailServer()
        {
            return Query("SELECT * FROM [MailServer] ORDER BY [MailServerId]", MapServer);
        }

        private static UserMailInfo Map(IDataRecord r)
        {
            return new UserMailInfo
            {
                UserID = Text(r["UserID"]),
                Email = Text(r["Email"]),
                MailServerId = Value<int>(r["MailServerId"])
            };
        }

        private static MailServerInfo MapServer(IDataRecord r)
        {
            return new MailServerInfo
            {
                MailServerId = Value<int>(r["MailServerId"])
            };
        }
    }
}
