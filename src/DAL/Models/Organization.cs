namespace ZALNERA.SSO.Management.DAL.Models
{
    public class Organization
    {
        public long OrgID { get; set; }
        public string OrgName { get; set; }
        public long ParentOrgID { get; set; }
    }
}
