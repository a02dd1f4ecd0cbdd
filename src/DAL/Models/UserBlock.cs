/*
 * Carries only a UserID, nothing else.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UserBlock
    {
        public string UserID { get; set; }
    }
}
