namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UPSystemUpgrade
    {
        public int VersionNo { get; set; }
        public int UpTimeID { get; set; }
    }
}
