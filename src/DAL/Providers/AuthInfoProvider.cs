using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    /// <summary>
    /// A user reaches a system through the user's organisation, position and groups, unless the
    /// user's own UserConnectedSystem row refuses it (Enabled 0); an own row with Enabled 1 allows
    /// it whatever the rest says.
    /// </summary>
    public class AuthInfoProvider : ProviderBase
    {
        private const string ReachedSystemCodes =
            "SELECT oc.[SystemCode] FROM [OrganizationConnectedSystem] oc JOIN [Users] u ON u.[OrgID] = oc.[OrgID] WHERE u.[UserID] = @UserID"
            + " UNION SELECT pc.[SystemCode] FROM [PositionConnectedSystem] pc JOIN [Users] u ON u.[PositionID] = pc.[PositionID] WHERE u.[UserID] = @UserID"
            + " UNION SELECT gc.[SystemCode] FROM [GroupConnectedSystem] gc JOIN [GroupUser] gu ON gu.[GroupID] = gc.[GroupID] WHERE gu.[UserID] = @UserID";

        private const string PositionsNamed = "[Position] p WHERE p.[PositionName] LIKE CONCAT('%', @PositionName, '%')";

        private const string GroupsNamed = "[Group] g WHERE g.[GroupName] LIKE CONCAT('%', @GroupName, '%')";

        private const string GroupsOfByUser = " AND EXISTS (SELECT 1 FROM [GroupUser] gu WHERE gu.[GroupID] = g.[GroupID] AND gu.[UserID] IN (" + UsersOfByUser + "))";

        /// <summary>
        /// Organisations (1), positions (2), groups (3) and allowed users (4) granted @SystemCode.
        /// </summary>
        private const string SystemObjects =
            "(SELECT '1' AS [ObjectType], CONCAT(o.[OrgID], '') AS [ObjectID], o.[OrgName] AS [ObjectName] FROM [OrganizationConnectedSystem] x"
            + " JOIN [Organization] o ON o.[OrgID] = x.[OrgID] WHERE x.[SystemCode] = @SystemCode"
            + " UNION ALL SELECT '2', CONCAT(p.[PositionID], ''), p.[PositionName] FROM [PositionConnectedSystem] x"
            + " JOIN [Position] p ON p.[PositionID] = x.[PositionID] WHERE x.[SystemCode] = @SystemCode"
            + " UNION ALL SELECT '3', CONCAT(g.[GroupID], ''), g.[GroupName] FROM [GroupConnectedSystem] x"
            + " JOIN [Group] g ON g.[GroupID] = x.[GroupID] WHERE x.[SystemCode] = @SystemCode"
            + " UNION ALL SELECT '4', u.[UserID], u.[UserName] FROM [UserConnectedSystem] x"
            + " JOIN [Users] u ON u.[UserID] = x.[UserID] WHERE x.[SystemCode] = @SystemCode AND x.[Enabled] = 1) a";

        public List<AuthInfo> GetAll()
        {
            return Query("SELECT * FROM [AuthInfo] ORDER BY [ID]", Map);
        }

        public AuthInfo GetById(int id)
        {
            return QueryOne("SELECT * FROM [AuthInfo] WHERE [ID] = @ID", Map, "@ID", id);
        }

        public void Add(AuthInfo info)
        {
            info.ID = Convert.ToInt32(Scalar("INSERT INTO [AuthInfo] ([UserID], [SystemCode]) VALUES (@UserID, @SystemCode); SELECT SCOPE_IDENTITY()",
                "@UserID", info.UserID, "@SystemCode", info.SystemCode));
        }

        public void Delete(int id)
        {
            Execute("DELETE FROM [AuthInfo] WHERE [ID] = @ID", "@ID", id);
        }

        public int GetCountBySystemAndID(string userID, string systemCode)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [AuthInfo] WHERE [UserID] = @UserID AND [SystemCode] = @SystemCode", "@UserID", userID, "@SystemCode", systemCode));
        }

        /// <summary>
        /// The systems the user reaches through organisation, position and groups, by system code;
        /// the user's own rows are not looked at.
        /// </summary>
        public Dictionary<string, ConnectedSystem> GetUserOrgGroupPositinSystemCodeByID(string userID)
        {
            var systems = new Dictionary<string, ConnectedSystem>();
            foreach (ConnectedSystem system in Query("SELECT * FROM [ConnectedSystem] WHERE [SystemCode] IN (" + ReachedSystemCodes + ") ORDER BY [OrderIndex], [SystemCode]",
                ConnectedSystemProvider.Map, "@UserID", userID))
            {
                systems[system.SystemCode] = system;
            }
            return systems;
        }

        /// <summary>
        /// The system with the user's organisation, position and groups that are granted it; null
        /// when there is no such system.
        /// </summary>
        public ConnectedSystem GetOrgGroupPositinSystemCodeByUserID(string systemCode, string userID)
        {
            ConnectedSystem system = new ConnectedSystemProvider().GetById(systemCode);
            if (system != null)
            {
                system.Orgs = Query("SELECT o.* FROM [Organization] o JOIN [Users] u ON u.[OrgID] = o.[OrgID] JOIN [OrganizationConnectedSystem] x ON x.[OrgID] = o.[OrgID]"
                    + " WHERE u.[UserID] = @UserID AND x.[SystemCode] = @SystemCode", OrganizationProvider.Map, "@UserID", userID, "@SystemCode", systemCode);
                system.Positions = Query("SELECT p.* FROM [Position] p JOIN [Users] u ON u.[PositionID] = p.[PositionID] JOIN [PositionConnectedSystem] x ON x.[PositionID] = p.[PositionID]"
                    + " WHERE u.[UserID] = @UserID AND x.[SystemCode] = @SystemCode", MapPosition, "@UserID", userID, "@SystemCode", systemCode);
                system.Groups = Query("SELECT g.* FROM [Group] g JOIN [GroupUser] gu ON gu.[GroupID] = g.[GroupID] JOIN [GroupConnectedSystem] x ON x.[GroupID] = g.[GroupID]"
                    + " WHERE gu.[UserID] = @UserID AND x.[SystemCode] = @SystemCode ORDER BY g.[GroupID]", GroupProvider.Map, "@UserID", userID, "@SystemCode", systemCode);
            }
            return system;
        }

        /// <summary>
        /// The system with the user in Users when the user's own row allows (enabled) or refuses
        /// (not enabled) it; null when there is no such system.
        /// </summary>
        public ConnectedSystem GetSystemCodeByUserID(string systemCode, string userID, bool enabled)
        {
            ConnectedSystem system = new ConnectedSystemProvider().GetById(systemCode);
            if (system != null)
            {
                system.Users = Query("SELECT u.* FROM [Users] u JOIN [UserConnectedSystem] x ON x.[UserID] = u.[UserID]"
                    + " WHERE u.[UserID] = @UserID AND x.[SystemCode] = @SystemCode AND x.[Enabled] = @Enabled",
                    UserProvider.Map, "@UserID", userID, "@SystemCode", systemCode, "@Enabled", enabled);
            }
            return system;
        }

        /// <summary>
        /// The systems the user may not use: refused by the user's own row, or neither allowed by
        /// it nor reached through organisation, position or groups.
        /// </summary>
        public List<ConnectedSystem> GetUserNotSystemCodeByID(string userID)
        {
            return Query("SELECT cs.* FROM [ConnectedSystem] cs LEFT JOIN [UserConnectedSystem] x ON x.[SystemCode] = cs.[SystemCode] AND x.[UserID] = @UserID"
                + " WHERE x.[Enabled] = 0 OR (x.[UserID] IS NULL AND cs.[SystemCode] NOT IN (" + ReachedSystemCodes + ")) ORDER BY cs.[OrderIndex], cs.[SystemCode]",
                ConnectedSystemProvider.Map, "@UserID", userID);
        }

        public bool ExistUser(string userID)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM [Users] WHERE [UserID] = @UserID", "@UserID", userID)) > 0;
        }

        public bool UpdateConnectedSystemOrg(long orgID, string systemCode, bool enable)
        {
            SetGrant("OrganizationConnectedSystem", "OrgID", orgID, systemCode, enable);
            return true;
        }

        /// <summary>
        /// Grants or withdraws the system for the organisation and every organisation below it.
        /// </summary>
        public bool UpdateConnectedSystemOrgAndChild(long orgID, string systemCode, bool enable)
        {
            List<Organization> all = new OrganizationProvider().GetAll();
            var ids = new List<long> { orgID };
            for (int i = 0; i < ids.Count; i++)
            {
                foreach (Organization org in all)
                {
                    if (org.ParentOrgID == ids[i] && !ids.Contains(org.OrgID))
                    {
                        ids.Add(org.OrgID);
                    }
                }
            }
            foreach (long id in ids)
            {
                UpdateConnectedSystemOrg(id, systemCode, enable);
            }
            return true;
        }

        /// <summary>
        /// Rows fromRecord to toRecord of the organisations whose name contains orgName, each with
        /// Enabled telling whether it is granted the system.
        /// </summary>
        public List<Organization> QueryConnectedSystemOrgByOrgName(string orgName, string systemCode, int fromRecord, int toRecord)
        {
            int count;
            return QueryPage("o.*, " + Granted("OrganizationConnectedSystem", "OrgID", "o"), OrganizationProvider.NamedLike, "o.[OrgID]", fromRecord, toRecord,
                r =>
                {
                    Organization org = OrganizationProvider.Map(r);
                    org.Enabled = Value<bool>(r["Enabled"]);
                    return org;
                },
                out count, "@OrgName", orgName ?? "", "@SystemCode", systemCode);
        }

        public int GetCountConnectedSystemOrgByOrgName(string orgName, string systemCode)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + OrganizationProvider.NamedLike, "@OrgName", orgName ?? ""));
        }

        /// <summary>
        /// The organisation and the ones above it, the root first.
        /// </summary>
        public List<Organization> GetParentOrgsByOrgID(long orgID)
        {
            List<Organization> all = new OrganizationProvider().GetAll();
            var chain = new List<Organization>();
            Organization org = all.Find(o => o.OrgID == orgID);
            while (org != null && !chain.Contains(org))
            {
                chain.Insert(0, org);
                long parentID = org.ParentOrgID;
                org = all.Find(o => o.OrgID == parentID);
            }
            return chain;
        }

        /// <summary>
        /// The user's organisation and the ones above it, the root first; empty for no such user.
        /// </summary>
        public List<Organization> GetParentOrgsByUserID(string userID)
        {
            object orgID = Scalar("SELECT [OrgID] FROM [Users] WHERE [UserID] = @UserID", "@UserID", userID);
            return orgID == null ? new List<Organization>() : GetParentOrgsByOrgID(Convert.ToInt64(orgID));
        }

        public int GetCountPositionByPositionName(string positionName)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + PositionsNamed, "@PositionName", positionName ?? ""));
        }

        public List<PositionConnectedSystem> QueryPositionConnectedSystemBySystemCode(string positionName, string systemCode, int fromRecord, int toRecord)
        {
            int count;
            return QueryPage("p.[PositionID], p.[PositionName], " + Granted("PositionConnectedSystem", "PositionID", "p"), PositionsNamed, "p.[PositionID]",
                fromRecord, toRecord, MapPositionGrant, out count, "@PositionName", positionName ?? "", "@SystemCode", systemCode);
        }

        public void UpdateConnectedSystemPosition(int positionID, string systemCode, bool enable)
        {
            SetGrant("PositionConnectedSystem", "PositionID", positionID, systemCode, enable);
        }

        /// <summary>
        /// The row number (from 1) of the position among all positions in PositionID order; 0 when
        /// there is no such position.
        /// </summary>
        public int GetLocatePositionRecordOrderByPositionID(int positionID)
        {
            return Convert.ToInt32(Scalar("SELECT l.[RowNo] FROM (SELECT [PositionID], ROW_NUMBER() OVER (ORDER BY [PositionID]) AS [RowNo] FROM [Position]) l"
                + " WHERE l.[PositionID] = @PositionID", "@PositionID", positionID));
        }

        /// <summary>
        /// The number of groups whose name contains groupName, narrowed by the administrator
        /// userId (byUserID) when one is given.
        /// </summary>
        public int GetCountGroupByGroupName(string groupName, string userId)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + GroupsOf(userId), "@GroupName", groupName ?? "", "@byUserID", userId));
        }

        /// <summary>
        /// Rows fromRecord to toRecord of the groups counted by GetCountGroupByGroupName, each with
        /// Enabled telling whether it is granted the system.
        /// </summary>
        public List<GroupConnectedSystem> QueryGroupConnectedSystemBySystemCode(string groupName, string systemCode, string userId, int fromRecord, int toRecord)
        {
            int count;
            return QueryPage("g.[GroupID], g.[GroupName], " + Granted("GroupConnectedSystem", "GroupID", "g"), GroupsOf(userId), "g.[GroupID]",
                fromRecord, toRecord, MapGroupGrant, out count, "@GroupName", groupName ?? "", "@SystemCode", systemCode, "@byUserID", userId);
        }

        public void UpdateConnectedSystemGroup(int groupID, string systemCode, bool enable)
        {
            SetGrant("GroupConnectedSystem", "GroupID", groupID, systemCode, enable);
        }

        /// <summary>
        /// The users of the organisation, each with Enabled true when the user's own row allows
        /// the system.
        /// </summary>
        public List<UserConnectedSystem> GetUserEnabledByOrgID(long orgID, string systemCode)
        {
            return Query("SELECT u.[UserID], u.[UserName], CASE WHEN x.[Enabled] = 1 THEN 1 ELSE 0 END AS [Enabled] FROM [Users] u"
                + " LEFT JOIN [UserConnectedSystem] x ON x.[UserID] = u.[UserID] AND x.[SystemCode] = @SystemCode WHERE u.[OrgID] = @OrgID ORDER BY u.[UserID]",
                MapUserGrant, "@OrgID", orgID, "@SystemCode", systemCode);
        }

        /// <summary>
        /// Writes the user's own allowance (enable) or refusal (not enable) of the system.
        /// </summary>
        public void UpdateConnectedSystemUser(string userID, string systemCode, bool enable)
        {
            Execute("DELETE FROM [UserConnectedSystem] WHERE [UserID] = @UserID AND [SystemCode] = @SystemCode;"
                + " INSERT INTO [UserConnectedSystem] ([UserID], [SystemCode], [Enabled]) VALUES (@UserID, @SystemCode, @Enabled)",
                "@UserID", userID, "@SystemCode", systemCode, "@Enabled", enable);
        }

        public void AllowAccessSystemCode(string userID, string systemCode)
        {
            UpdateConnectedSystemUser(userID, systemCode, true);
        }

        public void NoAccessSystemCode(string userID, string systemCode)
        {
            UpdateConnectedSystemUser(userID, systemCode, false);
        }

        /// <summary>
        /// Rows fromRecord to toRecord of the organisations, positions, groups and allowed users
        /// granted the system, in that order.
        /// </summary>
        public List<AuthorizationObject> QuerySystemObjectBySystemCode(string systemCode, int fromRecord, int toRecord)
        {
            int count;
            return QueryPage("a.*", SystemObjects, "a.[ObjectType], a.[ObjectID]", fromRecord, toRecord, MapObject, out count, "@SystemCode", systemCode);
        }

        public int GetSystemObjectCountBySystemCode(string systemCode)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + SystemObjects, "@SystemCode", systemCode));
        }

        private static string GroupsOf(string byUserID)
        {
            return string.IsNullOrEmpty(byUserID) ? GroupsNamed : GroupsNamed + GroupsOfByUser;
        }

        /// <summary>
        /// The column Enabled: 1 when the row of alias is granted @SystemCode in table.
        /// </summary>
        private static string Granted(string table, string idColumn, string alias)
        {
            return "CASE WHEN EXISTS (SELECT 1 FROM [" + table + "] x WHERE x.[" + idColumn + "] = " + alias + ".[" + idColumn + "] AND x.[SystemCode] = @SystemCode)"
                + " THEN 1 ELSE 0 END AS [Enabled]";
        }

        private void SetGrant(string table, string idColumn, object id, string systemCode, bool enable)
        {
            string sql = "DELETE FROM [" + table + "] WHERE [" + idColumn + "] = @ID AND [SystemCode] = @SystemCode";
            if (enable)
            {
                sql += "; INSERT INTO [" + table + "] ([" + idColumn + "], [SystemCode]) VALUES (@ID, @SystemCode)";
            }
            Execute(sql, "@ID", id, "@SystemCode", systemCode);
        }

        private static AuthInfo Map(IDataRecord r)
        {
            return new AuthInfo { ID = Value<int>(r["ID"]), UserID = Text(r["UserID"]), SystemCode = Text(r["SystemCode"]) };
        }

        private static Position MapPosition(IDataRecord r)
        {
            return new Position { PositionID = Value<int>(r["PositionID"]), PositionName = Text(r["PositionName"]) };
        }

        private static PositionConnectedSystem MapPositionGrant(IDataRecord r)
        {
            return new PositionConnectedSystem { PositionID = Value<int>(r["PositionID"]), PositionName = Text(r["PositionName"]), Enabled = Value<bool>(r["Enabled"]) };
        }

        private static GroupConnectedSystem MapGroupGrant(IDataRecord r)
        {
            return new GroupConnectedSystem { GroupID = Value<int>(r["GroupID"]), GroupName = Text(r["GroupName"]), Enabled = Value<bool>(r["Enabled"]) };
        }

        private static UserConnectedSystem MapUserGrant(IDataRecord r)
        {
            return new UserConnectedSystem { UserID = Text(r["UserID"]), UserName = Text(r["UserName"]), Enabled = Value<bool>(r["Enabled"]) };
        }

        private static AuthorizationObject MapObject(IDataRecord r)
        {
            return new AuthorizationObject { ObjectType = Text(r["ObjectType"]), ObjectID = Text(r["ObjectID"]), ObjectName = Text(r["ObjectName"]) };
        }
    }
}
