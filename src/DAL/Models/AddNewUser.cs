/*
 * Holds a UserID and UserName that the AddNewUser provider's Add inserts.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class AddNewUser
    {
        public string UserID { get; set; }
        public string UserName { get; set; }
    }
}
