/*
 * Holds only a MailServerId, the key UserMailInfo also carries.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class MailServerInfo
    {
        public int MailServerId { get; set; }
    }
}
