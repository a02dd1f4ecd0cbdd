/*
 * Row of AuthInfoProvider's system-object listing; ObjectID holds numeric keys turned into text by
 * CONCAT, or the UserID.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class AuthorizationObject
    {
        /// <summary>
        /// "1" organisation, "2" position, "3" group, "4" user.
        /// </summary>
        public string ObjectType { get; set; }
        public string ObjectID { get; set; }
        public string ObjectName { get; set; }
    }
}
