namespace ZALNERA.SSO.Management.DAL.Models
{
    public class Policy
    {
        public int PolicyID { get; set; }
    }
}
