/*
 * Links a UserID to an Email and a MailServerId.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UserMailInfo
    {
        public string UserID { get; set; }
        public string Email { get; set; }
        public int MailServerId { get; set; }
    }
}
