/*
 * Group ID and name, the item type of ConnectedSystem.Groups.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class Group
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
    }
}
