using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class OrganizationProvider : ProviderBase
    {
        /// <summary>
        /// Organisations a page of QueryOrgsByName holds.
        /// </summary>
        private const int OrgsPageSize = 10;

        /// <summary>
        /// FROM and WHERE of the organisations whose name contains @OrgName.
        /// </summary>
        internal const string NamedLike = "[Organization] o WHERE o.[OrgName] LIKE CONCAT('%', @OrgName, '%')";

        public List<Organization> GetAll()
        {
            return Query("SELECT * FROM [Organization] ORDER BY [OrgID]", Map);
        }

        public Organization GetById(long id)
        {
            return QueryOne("SELECT * FROM [Organization] WHERE [OrgID] = @OrgID", Map, "@OrgID", id);
        }

        public void Add(Organization info)
        {
            Execute("INSERT INTO [Organization] ([OrgID], [OrgName], [ParentOrgID]) VALUES (@OrgID, @OrgName, @ParentOrgID)",
                "@OrgID", info.OrgID, "@OrgName", info.OrgName, "@ParentOrgID", info.ParentOrgID);
        }

        /// <summary>
        /// Deletes the organisation and its grants of systems; its children are left in place.
        /// </summary>
        public void Delete(Organization info)
        {
            Execute("DELETE FROM [OrganizationConnectedSystem] WHERE [OrgID] = @OrgID; DELETE FROM [Organization] WHERE [OrgID] = @OrgID", "@OrgID", info.OrgID);
        }

        public List<Organization> GetOrganizationsByParentOrgID(long parentOrgID)
        {
            return Query("SELECT * FROM [Organization] WHERE [ParentOrgID] = @ParentOrgID ORDER BY [OrgID]", Map, "@ParentOrgID", parentOrgID);
        }

        /// <summary>
        /// The grants of the system to the direct children of the organisation.
        /// </summary>
        public List<OrganizationConnectedSystem> GetOrganizationConnectedSystemByParentOrgID(long parentOrgID, string systemCode)
        {
            return Query("SELECT oc.[OrgID], oc.[SystemCode] FROM [OrganizationConnectedSystem] oc JOIN [Organization] o ON o.[OrgID] = oc.[OrgID]"
                + " WHERE o.[ParentOrgID] = @ParentOrgID AND oc.[SystemCode] = @SystemCode ORDER BY oc.[OrgID]",
                MapLink,
                "@ParentOrgID", parentOrgID, "@SystemCode", systemCode);
        }

        /// <summary>
        /// Page (from 1) of the organisations whose name contains orgName, OrgsPageSize a page.
        /// </summary>
        public List<Organization> QueryOrgsByName(string orgName, int page)
        {
            int count;
            return QueryPage("o.*", NamedLike, "o.[OrgID]",
                (page - 1) * OrgsPageSize + 1, page * OrgsPageSize, Map, out count, "@OrgName", orgName ?? "");
        }

        private static OrganizationConnectedSystem MapLink(IDataRecord r)
        {
            return new OrganizationConnectedSystem { OrgID = Value<long>(r["OrgID"]), SystemCode = Text(r["SystemCode"]) };
        }

        internal static Organization Map(IDataRecord r)
        {
            return new Organization
            {
                OrgID = Value<long>(r["OrgID"]),
                OrgName = Text(r["OrgName"]),
                ParentOrgID = Value<long>(r["ParentOrgID"])
            };
        }
    }
}
