/*
 * A position plus Enabled, true when it is granted the queried system.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class PositionConnectedSystem
    {
        public int PositionID { get; set; }
        public string PositionName { get; set; }
        public bool Enabled { get; set; }
    }
}
