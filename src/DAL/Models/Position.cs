/*
 * Position ID and name, as AuthInfoProvider's MapPosition reads them.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class Position
    {
        public int PositionID { get; set; }
        public string PositionName { get; set; }
    }
}
