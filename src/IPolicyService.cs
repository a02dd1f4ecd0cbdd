/*
 * Contract for policies keyed by integer ID: list all, fetch one, create and delete.
 */
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    public interface IPolicyService
    {
        IEnumerable<Policy> GetPolicys();
        Policy GetPolicy(int id);
        void CreatePolicy(Policy info);
        void DeletePolicy(int id);
    }
}
