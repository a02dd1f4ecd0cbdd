/*
 * Keeps the [Policy] rows, each an ID, a name and a description, with one statement per method
 * through ProviderBase.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class PolicyProvider : ProviderBase
    {
        public List<Policy> GetAll()
        {
            return Query("SELECT * FROM [Policy] ORDER BY [PolicyID]", Map);
        }

        public Policy GetById(int id)
        {
            // null when there is no such policy.
            return QueryOne("SELECT * FROM [Policy] WHERE [PolicyID] = @PolicyID", Map, "@PolicyID", id);
        }

        public void Add(Policy info)
        {
            // The identity from SCOPE_IDENTITY() comes back as a decimal and is converted and
            // written to info.PolicyID.
            info.PolicyID = Convert.ToInt32(Scalar("INSERT INTO [Policy] ([PolicyName], [Description]) VALUES (@PolicyName, @Description); SELECT SCOPE_IDENTITY()",
                "@PolicyName", info.PolicyName, "@Description", info.Description));
        }

        public void Update(Policy info)
        {
            // Only PolicyID is matched; an ID with no row changes nothing and no error follows.
            Execute("UPDATE [Policy] SET [PolicyName] = @PolicyName, [Description] = @Description WHERE [PolicyID] = @PolicyID",
                "@PolicyName", info.PolicyName, "@Description", info.Description, "@PolicyID", info.PolicyID);
        }

        public void Delete(Policy info)
        {
            Execute("DELETE FROM [Policy] WHERE [PolicyID] = @PolicyID", "@PolicyID", info.PolicyID);
        }

        private static Policy Map(IDataRecord r)
        {
            // A NULL Description reads as "".
            return new Policy { PolicyID = Value<int>(r["PolicyID"]), PolicyName = Text(r["PolicyName"]), Description = Text(r["Description"]) };
        }
    }
}
