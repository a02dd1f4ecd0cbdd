/*
 * Exposes group management operations, each forwarding its arguments unchanged to a new
 * GroupProvider and returning the provider's result. The service holds no state, so instances are
 * interchangeable and every call works with its own provider.
 */
using System.Data.Common;

using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility;

namespace ZALNERA.SSO.Management.BLL
{
    using System.Collections.Generic;

    public class GroupService : IGroupService
    {
        public GroupService()
        {
        }

        /// <summary>
        /// No check is made here before adding; IsExistsGroup or GetCountGroupByGroupName can be
        /// called first to detect an existing name.
        /// </summary>
        public void CreateGroup(Group info)
        {
            var provider = new GroupProvider();
            provider.Add(info);
        }

        public bool DeleteGroupById(int groupId)
        {
            var provider = new GroupProvider();

            return provider.DeleteGroupById(groupId);
        }

        public List<Group> GetAllGroups()
        {
            var provider = new GroupProvider();
            return provider.GetAll();
        }

        public int GetCountGroupByGroupName(string groupName)
        {
            var provider = new GroupProvider();
            return provider.GetCountGroupByGroupName(groupName);
        }

        /// <summary>
        /// fromRecord and toRecord are passed through as given, so the range follows whatever
        /// convention GroupProvider applies.
        /// </summary>
        public List<GroupConnectedSystem> QueryGroupConnectedSystemBySystemCode(string groupName, string systemCode, int fromRecord, int toRecord)
        {
            var provider = new GroupProvider();
            return provider.QueryGroupConnectedSystemBySystemCode(groupName, systemCode, fromRecord, toRecord);
        }

        public bool IsExistsGroup(string groupName)
        {
            return new GroupProvider().IsExistsGroup(groupName);
        }

        /// <summary>
        /// Takes the same group and user-name filter as QueryGroupUserByGroupIDAndUserName, which
        /// adds a record range to it.
        /// </summary>
        public int GetCountUserOfGroupByUserNameAndGroupID(int groupId, string userName)
        {
            var provider = new GroupProvider();
            return provider.GetCountUserOfGroupByUserNameAndGroupID(groupId, userName);
        }

        public List<User> QueryGroupUserByGroupIDAndUserName(int groupId, string userName, int fromRecord, int toRecord)
        {
            var provider = new GroupProvider();
            return provider.QueryGroupUserByGroupIDAndUserName(groupId, userName, fromRecord, toRecord);
        }

        /// <summary>
        /// The provider's bool is returned as is; IsExistsUserFromGroup can test membership
        /// beforehand.
        /// </summary>
        public bool AddUserToGroup(int groupId, string userId)
        {
            var provider = new GroupProvider();
            return provider.AddUserToGroup(groupId, userId);
        }

        public bool RemoveUserFromGroup(int groupId, string userId)
        {
            var provider = new GroupProvider();
            return provider.RemoveUserFromGroup(groupId, userId);
        }

        public bool IsExistsUserFromGroup(int groupId, string userId)
        {
            var provider = new GroupProvider();
            return provider.IsExistsUserFromGroup(groupId, userId);
        }
    }
}
