/*
 * Builds and sends one UTF-8 email over SMTP. Callers set the properties and add recipients, then
 * call Send, which creates a MailMessage and an SmtpClient for that one send and disposes both
 * afterwards. Recipients accumulate across AddRecipient calls and are never cleared, so a second
 * Send goes to everyone added so far.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace ZALNERA.SSO.Utility.Helpers
{
    public class MailHelper
    {
        private readonly List<string> recipients = new List<string>();

        public string Body { get; set; }
        public string From { get; set; }
        public string FromName { get; set; }
        public string Subject { get; set; }
        public string MailServerUserName { get; set; }
        public string MailServerPassWord { get; set; }
        public string MailDomain { get; set; }
        public int MailDomainPort { get; set; }
        public bool Html { get; set; }

        /// <summary>
        /// Each entry may hold several addresses separated by ",".
        /// </summary>
        public void AddRecipient(string[] addresses)
        {
            recipients.AddRange(addresses);
        }

        public void Send()
        {
            using (var message = new MailMessage())
            using (var client = new SmtpClient(MailDomain, MailDomainPort))
            {
                message.From = new MailAddress(From, FromName, Encoding.UTF8);
                foreach (string recipient in recipients)
                {
                    // MailAddressCollection.Add splits a comma-separated string, which is what
                    // lets one entry hold several addresses; a malformed address throws
                    // FormatException before anything is sent.
                    message.To.Add(recipient);
                }
                message.Subject = Subject;
                message.SubjectEncoding = Encoding.UTF8;
                message.Body = Body;
                message.BodyEncoding = Encoding.UTF8;
                message.IsBodyHtml = Html;
                client.Credentials = new NetworkCredential(MailServerUserName, MailServerPassWord);
                client.Send(message);
            }
        }
    }
}
