/*
 * Manages a tree of system categories in [SystemCategory], linked by ParentSystemCategoryId, and
 * the many-to-many links between categories and systems in [SystemCategoryRel]. One shared
 * Instance is exposed, and each call opens its own connection through ProviderBase. Reads of
 * systems are handed to ConnectedSystemProvider or mapped with its Map, so categories and systems
 * come back in that provider's model.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SystemCategoryProvider : ProviderBase
    {
        private static readonly SystemCategoryProvider _instance = new SystemCategoryProvider();

        public static SystemCategoryProvider Instance
        {
            get { return _instance; }
        }

        public List<SystemCategoryInfo> GetAll()
        {
            return Query("SELECT * FROM [SystemCategory] ORDER BY [SystemCategoryId]", Map);
        }

        public SystemCategoryInfo GetById(long id)
        {
            return QueryOne("SELECT * FROM [SystemCategory] WHERE [SystemCategoryId] = @ID", Map, "@ID", id);
        }

        public void Add(SystemCategoryInfo entityInfo)
        {
            // The identity from SCOPE_IDENTITY() is converted from decimal and written back to
            // SystemCategoryId.
            entityInfo.SystemCategoryId = Convert.ToInt32(Scalar("INSERT INTO [SystemCategory] ([SystemCategoryName], [ParentSystemCategoryId])"
                + " VALUES (@Name, @ParentID); SELECT SCOPE_IDENTITY()", "@Name", entityInfo.SystemCategoryName, "@ParentID", entityInfo.ParentSystemCategoryId));
        }

        public void Update(SystemCategoryInfo entityInfo)
        {
            // Both the name and the parent are overwritten; an ID with no row changes nothing.
            Execute("UPDATE [SystemCategory] SET [SystemCategoryName] = @Name, [ParentSystemCategoryId] = @ParentID WHERE [SystemCategoryId] = @ID",
                "@Name", entityInfo.SystemCategoryName, "@ParentID", entityInfo.ParentSystemCategoryId, "@ID", entityInfo.SystemCategoryId);
        }

        /// <summary>
        /// Deletes the category and its links to systems; categories below it are left in place.
        /// </summary>
        public void Delete(SystemCategoryInfo entityInfo)
        {
            // Link rows go first in the same batch, so no system stays linked to the removed
            // category.
            Execute("DELETE FROM [SystemCategoryRel] WHERE [SystemCategoryId] = @ID; DELETE FROM [SystemCategory] WHERE [SystemCategoryId] = @ID",
                "@ID", entityInfo.SystemCategoryId);
        }

        public List<SystemCategoryInfo> GetSystemCategoryByParentID(int parentID)
        {
            // Only the direct children; walk the tree by calling again with each child's ID.
            return Query("SELECT * FROM [SystemCategory] WHERE [ParentSystemCategoryId] = @ParentID ORDER BY [SystemCategoryId]", Map, "@ParentID", parentID);
        }

        /// <summary>
        /// The systems in no category.
        /// </summary>
        public List<ConnectedSystem> GetRootConnectedSystem()
        {
            // The condition is passed as SQL text; a system with any row in [SystemCategoryRel] is
            // left out.
            return new ConnectedSystemProvider().GetConnectedSystemList("[SystemCode] NOT IN (SELECT [SystemCode] FROM [SystemCategoryRel])");
        }

        public List<ConnectedSystem> GetConnectedSystemByCategoryId(int categoryId)
        {
            // Systems come back in OrderIndex order, with SystemCode breaking ties.
            return Query("SELECT cs.* FROM [ConnectedSystem] cs JOIN [SystemCategoryRel] r ON r.[SystemCode] = cs.[SystemCode]"
                + " WHERE r.[SystemCategoryId] = @ID ORDER BY cs.[OrderIndex], cs.[SystemCode]", ConnectedSystemProvider.Map, "@ID", categoryId);
        }

        public List<ConnectedSystem> GetConnectedSystems()
        {
            return new ConnectedSystemProvider().GetAll();
        }

        public List<int> GetCategoryIDBySystemCode(string systemCode)
        {
            // A system may sit in several categories, so this gives a list, empty when it sits in
            // none.
            return Query("SELECT [SystemCategoryId] FROM [SystemCategoryRel] WHERE [SystemCode] = @SystemCode ORDER BY [SystemCategoryId]",
                r => Value<int>(r["SystemCategoryId"]), "@SystemCode", systemCode);
        }

        public void DeleteSystemCategoryRel(string systemCode)
        {
            // Removes all of the system's links; to change its categories, call this and then
            // AddSystemCategoryRel for each new one, since adding alone keeps the old links.
            Execute("DELETE FROM [SystemCategoryRel] WHERE [SystemCode] = @SystemCode", "@SystemCode", systemCode);
        }

        public void AddSystemCategoryRel(string systemCode, int categoryID)
        {
            // Nothing here checks for a pair already stored.
            Execute("INSERT INTO [SystemCategoryRel] ([SystemCategoryId], [SystemCode]) VALUES (@ID, @SystemCode)", "@ID", categoryID, "@SystemCode", systemCode);
        }

        /// <summary>
        /// A NULL parent reads as 0.
        /// </summary>
        private static SystemCategoryInfo Map(IDataRecord r)
        {
            return new SystemCategoryInfo
            {
                SystemCategoryId = Value<int>(r["SystemCategoryId"]),
                SystemCategoryName = Text(r["SystemCategoryName"]),
                ParentSystemCategoryId = Value<int>(r["ParentSystemCategoryId"])
            };
        }
    }
}
