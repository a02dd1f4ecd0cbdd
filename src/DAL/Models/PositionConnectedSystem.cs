namespace ZALNERA.SSO.Management.DAL.Models
{
    public class PositionConnectedSystem
    {
        public int PositionID { get; set; }
    }
}
