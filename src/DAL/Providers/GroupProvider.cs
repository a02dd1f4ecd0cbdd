/*
 * Manages groups, their member users through [GroupUser] and their system grants through
 * [GroupConnectedSystem]. Writes and counts run single statements through the ProviderBase
 * helpers, and the member search is paged with QueryPage over the MembersNamed join, its rows
 * mapped by UserProvider.Map. Counting groups by name and listing a group's grants are passed on
 * to AuthInfoProvider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class GroupProvider : ProviderBase
    {
        private const string MembersNamed = "[Users] u JOIN [GroupUser] gu ON gu.[UserID] = u.[UserID]"
            + " WHERE gu.[GroupID] = @GroupID AND u.[UserName] LIKE CONCAT('%', @UserName, '%')";

        public void Add(Group info)
        {
            info.GroupID = Convert.ToInt32(Scalar("INSERT INTO [Group] ([GroupName]) VALUES (@GroupName); SELECT SCOPE_IDENTITY()", "@GroupName", info.GroupName));
        }

        /// <summary>
        /// Deletes the group with its members and grants; true when the group was there.
        /// </summary>
        public bool DeleteGroupById(int groupId)
        {
            // Member and grant rows go first, in one batch, so none remains for the removed group;
            // only the count of the last DELETE decides the result.
            Execute("DELETE FROM [GroupUser] WHERE [GroupID] = @GroupID; DELETE FROM [GroupConnectedSystem] WHERE [GroupID] = @GroupID", "@GroupID", groupId);
            return Execute("DELETE FROM [Group] WHERE [GroupID] = @GroupID", "@GroupID", groupId) > 0;
        }

        public List<Group> GetAll()
        {
            return Query("SELECT * FROM [Group] ORDER BY [GroupID]", Map);
        }

        public int GetCountGroupByGroupName(string groupName)
        {
            return new AuthInfoProvider().GetCountGroupByGroupName(groupName, null);
        }

        public List<GroupConnectedSystem> QueryGroupConnectedSystemBySystemCode(string groupName, string systemCode, int fromRecord, int toRecord)
        {
            return new AuthInfoProvider().QueryGroupConnectedSystemBySystemCode(groupName, systemCode, null, fromRecord, toRecord);
        }

        public bool IsExistsGroup(string groupName)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Group] WHERE [GroupName] = @GroupName", "@GroupName", groupName)) > 0;
        }

        public int GetCountUserOfGroupByUserNameAndGroupID(int groupId, string userName)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + MembersNamed, "@GroupID", groupId, "@UserName", userName ?? ""));
        }

        public List<User> QueryGroupUserByGroupIDAndUserName(int groupId, string userName, int fromRecord, int toRecord)
        {
            int count;
            // Rows fromRecord to toRecord in UserID order, e.g. 11 to 20 for the second page of
            // ten; QueryPage also runs a COUNT whose result is dropped here.
            return QueryPage("u.*", MembersNamed, "u.[UserID]", fromRecord, toRecord, UserProvider.Map, out count, "@GroupID", groupId, "@UserName", userName ?? "");
        }

        public bool AddUserToGroup(int groupId, string userId)
        {
            // Nothing here checks for a duplicate; IsExistsUserFromGroup tells beforehand whether
            // the pair is already there.
            return Execute("INSERT INTO [GroupUser] ([GroupID], [UserID]) VALUES (@GroupID, @UserID)", "@GroupID", groupId, "@UserID", userId) > 0;
        }

        public bool RemoveUserFromGroup(int groupId, string userId)
        {
            return Execute("DELETE FROM [GroupUser] WHERE [GroupID] = @GroupID AND [UserID] = @UserID", "@GroupID", groupId, "@UserID", userId) > 0;
        }

        public bool IsExistsUserFromGroup(int groupId, string userId)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [GroupUser] WHERE [GroupID] = @GroupID AND [UserID] = @UserID", "@GroupID", groupId, "@UserID", userId)) > 0;
        }

        internal static Group Map(IDataRecord r)
        {
            return new Group { GroupID = Value<int>(r["GroupID"]), GroupName = Text(r["GroupName"]) };
        }
    }
}
