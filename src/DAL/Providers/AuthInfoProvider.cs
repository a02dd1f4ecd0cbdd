using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class AuthInfoProvider : ProviderBase
    {
        public List<AuthInfo> GetAll()
        {
            throw new NotImplementedException();
        }

        public AuthInfo GetById(int id)
        {
            throw new NotImplementedException();
        }

        public void Add(AuthInfo info)
        {
            throw new NotImplementedException();
        }

        public void Delete(int id)
        {
            throw new NotImplementedException();
        }

        public int GetCountBySystemAndID(string userID, string systemCode)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, ConnectedSystem> GetUserOrgGroupPositinSystemCodeByID(string userID)
        {
            throw new NotImplementedException();
        }

        public ConnectedSystem GetOrgGroupPositinSystemCodeByUserID(string systemCode, string userID)
        {
            throw new NotImplementedException();
        }

        public ConnectedSystem GetSystemCodeByUserID(string systemCode, string userID, bool enabled)
        {
            throw new NotImplementedException();
        }

        public List<ConnectedSystem> GetUserNotSystemCodeByID(string userID)
        {
            throw new NotImplementedException();
        }

        public bool ExistUser(string userID)
        {
            throw new NotImplementedException();
        }

        public bool UpdateConnectedSystemOrg(long orgID, string systemCode, bool enable)
        {
            throw new NotImplementedException();
        }

        public bool UpdateConnectedSystemOrgAndChild(long orgID, string systemCode, bool enable)
        {
            throw new NotImplementedException();
        }

        public List<Organization> QueryConnectedSystemOrgByOrgName(string orgName, string systemCode, int fromRecord, int toRecord)
        {
            throw new NotImplementedException();
        }

        public int GetCountConnectedSystemOrgByOrgName(string orgName, string systemCode)
        {
            throw new NotImplementedException();
        }

        public List<Organization> GetParentOrgsByOrgID(long orgID)
        {
            throw new NotImplementedException();
        }

        public List<Organization> GetParentOrgsByUserID(string userID)
        {
            throw new NotImplementedException();
        }

        public int GetCountPositionByPositionName(string positionName)
        {
            throw new NotImplementedException();
        }

        public List<PositionConnectedSystem> QueryPositionConnectedSystemBySystemCode(string positionName, string systemCode, int fromRecord, int toRecord)
        {
            throw new NotImplementedException();
        }

        public void UpdateConnectedSystemPosition(int positionID, string systemCode, bool enable)
        {
            throw new NotImplementedException();
        }

        public int GetLocatePositionRecordOrderByPositionID(int positionID)
        {
            throw new NotImplementedException();
        }

        public int GetCountGroupByGroupName(string groupName, string userId)
        {
            throw new NotImplementedException();
        }

        public List<GroupConnectedSystem> QueryGroupConnectedSystemBySystemCode(string groupName, string systemCode, string userId, int fromRecord, int toRecord)
        {
            throw new NotImplementedException();
        }

        public void UpdateConnectedSystemGroup(int groupID, string systemCode, bool enable)
        {
            throw new NotImplementedException();
        }

        public List<UserConnectedSystem> GetUserEnabledByOrgID(long orgID, string systemCode)
        {
            throw new NotImplementedException();
        }

        public void UpdateConnectedSystemUser(string userID, string systemCode, bool enable)
        {
            throw new NotImplementedException();
        }

        public void AllowAccessSystemCode(string userID, string systemCode)
        {
            throw new NotImplementedException();
        }

        public void NoAccessSystemCode(string userID, string systemCode)
        {
            throw new NotImplementedException();
        }

        public List<AuthorizationObject> QuerySystemObjectBySystemCode(string systemCode, int fromRecord, int toRecord)
        {
            throw new NotImplementedException();
        }

        public int GetSystemObjectCountBySystemCode(string systemCode)
        {
            throw new NotImplementedException();
        }
    }
}
