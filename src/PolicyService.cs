/*
 * Creates a PolicyProvider per call and forwards policy listing, lookup, insert, update and delete
 * to it; GetPolicys and GetAll return the same provider result under different declared types.
 */
using System.Collections.Generic;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility;

namespace ZALNERA.SSO.Management.BLL
{
    public class PolicyService : IPolicyService
    {
        public PolicyService()
        {
        }

        public IEnumerable<ZALNERA.SSO.Management.DAL.Models.Policy> GetPolicys()
        {
            PolicyProvider provider = new PolicyProvider();
            return provider.GetAll();
        }

        public ZALNERA.SSO.Management.DAL.Models.Policy GetPolicy(int id)
        {
            PolicyProvider provider = new PolicyProvider();
            return provider.GetById(id);
        }

        public void CreatePolicy(ZALNERA.SSO.Management.DAL.Models.Policy info)
        {
            PolicyProvider provider = new PolicyProvider();
            provider.Add(info);
        }

        public void UpdatePolicy(ZALNERA.SSO.Management.DAL.Models.Policy info)
        {
            PolicyProvider provider = new PolicyProvider();
            // Exceptions from the provider reach the caller unchanged.
            provider.Update(info);
        }

        public void DeletePolicy(int id)
        {
            PolicyProvider provider = new PolicyProvider();
            // Only PolicyID is filled in on the object passed to Delete; the other fields stay at
            // their defaults.
            provider.Delete(new ZALNERA.SSO.Management.DAL.Models.Policy() { PolicyID = id });
        }

        public List<ZALNERA.SSO.Management.DAL.Models.Policy> GetAll()
        {
            PolicyProvider provider = new PolicyProvider();
            return provider.GetAll();
        }
    }
}
