/*
 * One grant row linking an OrgID to a SystemCode, as SetGrant writes.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class OrganizationConnectedSystem
    {
        public long OrgID { get; set; }
        public string SystemCode { get; set; }
    }
}
