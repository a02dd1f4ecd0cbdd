/*
 * Contract for organizations keyed by long ID: list, fetch, create and delete, plus listing the
 * children of a parent organization and its organization-system entries for a system code.
 */
using ZALNERA.SSO.Management.DAL.Models;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    public interface IOrganizationService
    {
        IEnumerable<Organization> GetOrganizations();
        Organization GetOrganization(long id);
        void CreateOrganization(Organization info);
        void DeleteOrganization(long id);
        List<Organization> GetOrganizationsByParentOrgID(long parentOrgID);

        List<OrganizationConnectedSystem> GetOrganizationConnectedSystemByParentOrgID(long parentOrgID,string systemCode);

    }
}
