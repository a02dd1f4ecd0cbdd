/*
 * A group plus Enabled, true when it is granted the queried system.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class GroupConnectedSystem
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public bool Enabled { get; set; }
    }
}
