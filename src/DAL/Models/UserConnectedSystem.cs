/*
 * A user plus Enabled, true when the user's own row allows the system.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UserConnectedSystem
    {
        public string UserID { get; set; }
        public string UserName { get; set; }
        public bool Enabled { get; set; }
    }
}
