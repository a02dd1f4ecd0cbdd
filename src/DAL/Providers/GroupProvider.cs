using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class GroupProvider : ProviderBase
    {
        public void Add(Group info)
        {
            throw new NotImplementedException();
        }

        public bool DeleteGroupById(int groupId)
        {
            throw new NotImplementedException();
        }

        public List<Group> GetAll()
        {
            throw new NotImplementedException();
        }

        public int GetCountGroupByGroupName(string groupName)
        {
            throw new NotImplementedException();
        }

        public List<GroupConnectedSystem> QueryGroupConnectedSystemBySystemCode(string groupName, string systemCode, int fromRecord, int toRecord)
        {
            throw new NotImplementedException();
        }

        public bool IsExistsGroup(string groupName)
        {
            throw new NotImplementedException();
        }

        public int GetCountUserOfGroupByUserNameAndGroupID(int groupId, string userName)
        {
            throw new NotImplementedException();
        }

        public List<User> QueryGroupUserByGroupIDAndUserName(int groupId, string userName, int fromRecord, int toRecord)
        {
            throw new NotImplementedException();
        }

        public bool AddUserToGroup(int groupId, string userId)
        {
            throw new NotImplementedException();
        }

        public bool RemoveUserFromGroup(int groupId, string userId)
        {
            throw new NotImplementedException();
        }

        public bool IsExistsUserFromGroup(int groupId, string userId)
        {
            throw new NotImplementedException();
        }
    }
}
