/*
 * Stores and reads ConnectedSystem rows through ProviderBase's Query, QueryOne, Scalar and
 * Execute, with Map turning each returned record into a ConnectedSystem. GetAll and
 * GetConnectedSystemList share one ordered select, and AuthInfoProvider reuses GetById and Map.
 * Deleting a system clears its rows from six linked tables before the system row, in one batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class ConnectedSystemProvider : ProviderBase
    {
        public List<ConnectedSystem> GetAll()
        {
            return GetConnectedSystemList("");
        }

        public ConnectedSystem GetById(string systemCode)
        {
            // AuthInfoProvider checks this result for null before filling the system's lists.
            return QueryOne("SELECT * FROM [ConnectedSystem] WHERE [SystemCode] = @SystemCode", Map, "@SystemCode", systemCode);
        }

        public void Add(ConnectedSystem info)
        {
            // Stores the eight scalar columns; the four object lists are not saved.
            Execute("INSERT INTO [ConnectedSystem] ([SystemCode], [SystemChName], [ShortName], [SystemURL], [Display], [OrderIndex], [SystemType], [RootDirectory])"
                + " VALUES (@SystemCode, @SystemChName, @ShortName, @SystemURL, @Display, @OrderIndex, @SystemType, @RootDirectory)",
                "@SystemCode", info.SystemCode, "@SystemChName", info.SystemChName, "@ShortName", info.ShortName, "@SystemURL", info.SystemURL,
                "@Display", info.Display, "@OrderIndex", info.OrderIndex, "@SystemType", info.SystemType, "@RootDirectory", info.RootDirectory);
        }

        public void Update(ConnectedSystem info)
        {
            // SystemCode is only the WHERE key, so Update cannot rename a system; an unknown code
            // matches no row.
            Execute("UPDATE [ConnectedSystem] SET [SystemChName] = @SystemChName, [ShortName] = @ShortName, [SystemURL] = @SystemURL, [Display] = @Display,"
                + " [OrderIndex] = @OrderIndex, [SystemType] = @SystemType, [RootDirectory] = @RootDirectory WHERE [SystemCode] = @SystemCode",
                "@SystemCode", info.SystemCode, "@SystemChName", info.SystemChName, "@ShortName", info.ShortName, "@SystemURL", info.SystemURL,
                "@Display", info.Display, "@OrderIndex", info.OrderIndex, "@SystemType", info.SystemType, "@RootDirectory", info.RootDirectory);
        }

        /// <summary>
        /// Deletes the system with its grants, its users' own allowances and refusals, its auth
        /// info records and its category links.
        /// </summary>
        public void DeleteConnectedSystemBySystemCode(string systemCode)
        {
            // The linked deletes come first so no grant, user setting, AuthInfo or category row
            // keeps a removed code; all seven statements share one @SystemCode.
            Execute("DELETE FROM [OrganizationConnectedSystem] WHERE [SystemCode] = @SystemCode;"
                + " DELETE FROM [PositionConnectedSystem] WHERE [SystemCode] = @SystemCode;"
                + " DELETE FROM [GroupConnectedSystem] WHERE [SystemCode] = @SystemCode;"
                + " DELETE FROM [UserConnectedSystem] WHERE [SystemCode] = @SystemCode;"
                + " DELETE FROM [AuthInfo] WHERE [SystemCode] = @SystemCode;"
                + " DELETE FROM [SystemCategoryRel] WHERE [SystemCode] = @SystemCode;"
                + " DELETE FROM [ConnectedSystem] WHERE [SystemCode] = @SystemCode", "@SystemCode", systemCode);
        }

        public List<ConnectedSystem> GetConnectedSystemList(string strWhere)
        {
            // Ordering by OrderIndex, then SystemCode, keeps ties between equal OrderIndex values
            // in a fixed order.
            return Query("SELECT * FROM [ConnectedSystem]" + Where(strWhere) + " ORDER BY [OrderIndex], [SystemCode]", Map);
        }

        public int GetCount(string systemCode)
        {
            // Counts exact matches on the code that Update and the deletes key on.
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [ConnectedSystem] WHERE [SystemCode] = @SystemCode", "@SystemCode", systemCode));
        }

        /// <summary>
        /// Internal so AuthInfoProvider can map its own selects; columns are read by name, so a
        /// select needs all eight, as SELECT * and cs.* give, and the four lists stay null.
        /// </summary>
        internal static ConnectedSystem Map(IDataRecord r)
        {
            return new ConnectedSystem
            {
                SystemCode = Text(r["SystemCode"]),
                SystemChName = Text(r["SystemChName"]),
                ShortName = Text(r["ShortName"]),
                SystemURL = Text(r["SystemURL"]),
                Display = Value<bool>(r["Display"]),
                OrderIndex = Value<int>(r["OrderIndex"]),
                SystemType = Value<int>(r["SystemType"]),
                RootDirectory = Text(r["RootDirectory"])
            };
        }
    }
}
