using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class OrganizationProvider : ProviderBase
    {
        public List<Organization> GetAll()
        {
            throw new NotImplementedException();
        }

        public Organization GetById(long id)
        {
            throw new NotImplementedException();
        }

        public void Add(Organization info)
        {
            throw new NotImplementedException();
        }

        public void Delete(Organization info)
        {
            throw new NotImplementedException();
        }

        public List<Organization> GetOrganizationsByParentOrgID(long parentOrgID)
        {
            throw new NotImplementedException();
        }

        public List<OrganizationConnectedSystem> GetOrganizationConnectedSystemByParentOrgID(long parentOrgID, string systemCode)
        {
            throw new NotImplementedException();
        }

        public List<Organization> QueryOrgsByName(string orgName, int page)
        {
            throw new NotImplementedException();
        }
    }
}
