/*
 * Pairs a UserID with an integer AuthType; no other members.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UserAuthType
    {
        public string UserID { get; set; }
        public int AuthType { get; set; }
    }
}
