namespace ZALNERA.SSO.Management.DAL.Models
{
    public class SystemSetting
    {
        public long ID { get; set; }
    }
}
