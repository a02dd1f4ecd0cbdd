namespace ZALNERA.SSO.Management.DAL.Models
{
    public class Organization
    {
        public long OrgID { get; set; }
        public string OrgName { get; set; }
        public long ParentOrgID { get; set; }

        /// <summary>
        /// Whether the organisation is granted the system that a query for one system asked about.
        /// </summary>
        public bool Enabled { get; set; }
    }
}
