/*
 * Forwards organization queries, inserts and deletes to an OrganizationProvider created in each
 * method, with no validation, caching or transaction of its own; GetOrganizations and GetAll reach
 * the same provider call.
 */
using System.Collections.Generic;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility;

namespace ZALNERA.SSO.Management.BLL
{
    public class OrganizationService : IOrganizationService
    {
        public OrganizationService()
        {
        }

        public IEnumerable<ZALNERA.SSO.Management.DAL.Models.Organization> GetOrganizations()
        {
            OrganizationProvider provider = new OrganizationProvider();
            return provider.GetAll();
        }

        public ZALNERA.SSO.Management.DAL.Models.Organization GetOrganization(long id)
        {
            OrganizationProvider provider = new OrganizationProvider();
            return provider.GetById(id);
        }

        public void CreateOrganization(ZALNERA.SSO.Management.DAL.Models.Organization info)
        {
            OrganizationProvider provider = new OrganizationProvider();
            provider.Add(info);
        }

        public void DeleteOrganization(long id)
        {
            OrganizationProvider provider = new OrganizationProvider();
            // The stub sets only OrgID, and the rest of the Organization keeps its default values.
            provider.Delete(new ZALNERA.SSO.Management.DAL.Models.Organization() { OrgID = id });
        }

        public List<Organization> GetAll()
        {
            OrganizationProvider provider = new OrganizationProvider();
            return provider.GetAll();
        }

        public List<Organization> GetOrganizationsByParentOrgID(long parentOrgID)
        {
            OrganizationProvider provider = new OrganizationProvider();
            return provider.GetOrganizationsByParentOrgID(parentOrgID);
        }

        public List<OrganizationConnectedSystem> GetOrganizationConnectedSystemByParentOrgID(long parentOrgID, string systemCode)
        {
            OrganizationProvider provider = new OrganizationProvider();
            // Both arguments pass through unchanged, so matching the parent organization against
            // the system code is left entirely to the provider.
            return provider.GetOrganizationConnectedSystemByParentOrgID(parentOrgID,systemCode);
        }

        public List<Organization> QueryOrgsByName(string orgName, int page)
        {
            OrganizationProvider provider = new OrganizationProvider();
            // page goes to the provider as given, with no range check or page-size handling here.
            return provider.QueryOrgsByName(orgName,page);
        }
    }
}
