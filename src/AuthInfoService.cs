/*
 * Business service behind IAuthInfoService for authorization data: which organizations, positions,
 * groups and users are connected to which systems, and each user's access grants. Each method
 * builds its own AuthInfoProvider and delegates to it, so calls share no state apart from the
 * logger. Methods that write several rows run inside a TransactionScope with a 60-second timeout,
 * call Complete only after every write succeeds, and turn any exception into a false result.
 * GetUserNotSystemCodeByID and ExistUser instead log and rethrow, and the two list builders
 * flatten provider models into tagged string arrays.
 */
using System;
using System.Collections.Generic;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Management.DAL.Models;
using System.Transactions;

namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// Holds no per-call state besides the logger, so one instance can serve repeated calls.
    /// </summary>
    public class AuthInfoService : IAuthInfoService
    {
        /// <summary>
        /// Logger keyed by this type; only catch blocks write to it.
        /// </summary>
        private ZALNERA.SSO.Utility.Logging.ILogger logger = ZALNERA.SSO.Utility.Logging.LogManager.GetLogger(typeof(AuthInfoService));

        public AuthInfoService()
        {        
        }
        #region IAuthInfoService 成员
        /// <summary>
        /// Returns whatever the provider yields; nothing is filtered or cached here.
        /// </summary>
        public IEnumerable<AuthInfo> GetAuthInfos()
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetAll();
        }

        public AuthInfo GetAuthInfo(int id)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetById(id);
        }

        public void CreateAuthInfo(AuthInfo info)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            provider.Add(info);
        }

        public void DeleteAuthInfo(int id)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            provider.Delete(id);
        }

        public int GetCountBySystemAndID(string userID, string systemCode)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetCountBySystemAndID(userID, systemCode);
        }

        /// <summary>
        /// NoAccessAllSystemCode treats the keys of this dictionary as system codes.
        /// </summary>
        public Dictionary<string, ConnectedSystem> GetUserAllSystemCodeByUserID(string userID)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetUserOrgGroupPositinSystemCodeByID(userID);
        }

        /// <summary>
        /// Builds a flat list of {tag, id, name} arrays for one system: "1" for organizations, "2"
        /// for positions and "3" for groups from the first provider call, then "4" for users from a
        /// second call with its flag set to true. Example: org 5 "Sales" and user "u01" named
        /// "UserA" give {"1","5","Sales"} followed by {"4","u01","UserA"}. The tag blocks always
        /// appear in this order.
        /// </summary>
        public List<string[]> GetUserAllSystemCodeByUserID(string systemCode, string userID)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            List<string[]> result = new List<string[]>();
            ConnectedSystem system = provider.GetOrgGroupPositinSystemCodeByUserID(systemCode, userID);

            // A null result skips only this half; the user query below still runs, so the list can
            // hold users without any org, position or group rows, and it is empty rather than null
            // when both queries return null.
            if (system != null)
            {
                foreach (Organization org in system.Orgs)
                {
                    result.Add(new[] { "1", org.OrgID.ToString(), org.OrgName });
                }
                foreach (Position pos in system.Positions)
                {
                    result.Add(new[] { "2", pos.PositionID.ToString(), pos.PositionName });
                }

                foreach (Group group in system.Groups)
                {
                    result.Add(new[] { "3", group.GroupID.ToString(), group.GroupName });
                }
            }
            // Reuses the variable for a second query; the true argument is what separates it from
            // the call in GetUserNotSystemCodeByUserID.
            system = provider.GetSystemCodeByUserID(systemCode, userID, true);
            if (system != null)
            {
                foreach (User user in system.Users)
                {
                    result.Add(new[] { "4", user.UserID.ToString(), user.UserName });
                }
            }
            return result;
        }

        /// <summary>
        /// Produces the same "4"-tagged user arrays as above, but from the provider call with the
        /// flag false; it returns an empty list when the provider returns null.
        /// </summary>
        public List<string[]> GetUserNotSystemCodeByUserID(string systemCode, string userID)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            List<string[]> result = new List<string[]>();
            ConnectedSystem system = provider.GetSystemCodeByUserID(systemCode, userID, false);
            if (system != null)
            {
                foreach (User user in system.Users)
                {
                    result.Add(new[] { "4", user.UserID.ToString(), user.UserName });
                }
            }
            return result;
        }

        /// <summary>
        /// Any failure is logged and thrown on to the caller.
        /// </summary>
        public List<ConnectedSystem> GetUserNotSystemCodeByID(string userID)
        {
            try
            {
                AuthInfoProvider provider = new AuthInfoProvider();
                // AllowAccessAllSystemCode calls this same provider method directly and so does
                // not pass through this logging.
                return provider.GetUserNotSystemCodeByID(userID);
            }
            catch (Exception ex)
            {
                logger.Error("GetUserNotSystemCodeByID", ex);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        /// <summary>
        /// A lookup error is logged and thrown on to the caller.
        /// </summary>
        public bool ExistUser(string userID)
        {
            try
            {
                AuthInfoProvider provider = new AuthInfoProvider();
                return provider.ExistUser(userID);
            }
            catch (Exception ex)
            {
                logger.Error("判断用户是否存在数据库中出现错误", ex);
                throw;
            }
        }

        /// <summary>
        /// Single change run directly, with no TransactionScope of its own; the provider's result
        /// is returned unchanged.
        /// </summary>
        public bool UpdateConnectedSystemOrg(long orgID, string systemCode, bool enable)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.UpdateConnectedSystemOrg(orgID, systemCode, enable);
        }

        /// <summary>
        /// When nothing throws, the provider's own result is returned, so a false from the provider
        /// still completes the scope. Any exception yields false without logging and leaves the
        /// scope uncompleted, so its work is rolled back.
        /// </summary>
        public bool UpdateConnectedSystemOrgAndChild(long orgID, string systemCode
            , bool enable)
        {
            bool flag = false;
            // The whole scope must finish within 60 seconds or the transaction is aborted.
            TransactionOptions options = new TransactionOptions();
            options.Timeout = new TimeSpan(0, 0, 60);
            // Required joins an ambient transaction if the caller already has one; otherwise it
            // starts a new one.
            using(TransactionScope scope = new TransactionScope(TransactionScopeOption.Required, options))
            {
            try
            {
                AuthInfoProvider provider = new AuthInfoProvider();
                flag = provider.UpdateConnectedSystemOrgAndChild(orgID, systemCode, enable);

                // Complete must come after the provider call: if anything before it throws,
                // disposal without Complete rolls back.
                scope.Complete();
                return flag;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                scope.Dispose();
            }
        }
        }
        /// <summary>
        /// Each element is {orgID, flag}. Example: [["12","true"],["0","false"]] enables org 12 for
        /// systemCode and skips the second row because 0 fails the check below. A non-numeric ID, a
        /// flag bool.Parse rejects such as "1", a short array or a null list throws inside the try.
        /// That returns false and leaves the scope uncompleted, so earlier updates in the batch
        /// roll back. An empty list completes with true.
        /// </summary>
        public bool UpdateConnectedSystemOrgs(List<string[]> orgDatas, string systemCode)
        {
            TransactionOptions options = new TransactionOptions();
            options.Timeout = new TimeSpan(0, 0, 60);
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required
                , options))
            {
                try
                {
                    AuthInfoProvider provider = new AuthInfoProvider();
                    long orgID;
                    bool enable;
                    foreach (string[] datas in orgDatas)
                    {
                        // Parsed as long to match the org ID type the provider takes; positions
                        // and groups below use int.Parse.
                        orgID = long.Parse(datas[0]);
                        enable = bool.Parse(datas[1]);
                        // IDs of zero or below are skipped quietly rather than failing the batch.
                        if (orgID > 0)
                        {
                            provider.UpdateConnectedSystemOrg(orgID, systemCode, enable);
                        }
                    }
                    scope.Complete();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
                finally
                {
                    scope.Dispose();
                }
            }
        }

        /// <summary>
        /// fromRecord and toRecord go to the provider unchanged; their base and inclusiveness are
        /// decided there.
        /// </summary>
        public List<DAL.Models.Organization> QueryConnectedSystemOrgByOrgName(string orgName
            , string systemCode, int fromRecord, int toRecord)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.QueryConnectedSystemOrgByOrgName(orgName, systemCode, fromRecord, toRecord);
        }

        /// <summary>
        /// Takes the same name and system filters as QueryConnectedSystemOrgByOrgName, without the
        /// paging bounds.
        /// </summary>
        public int GetCountConnectedSystemOrgByOrgName(string orgName, string systemCode)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetCountConnectedSystemOrgByOrgName(orgName, systemCode);

        }

        public List<DAL.Models.Organization> GetParentOrgsByOrgID(long orgID)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetParentOrgsByOrgID(orgID);
        }

        public List<DAL.Models.Organization> GetParentOrgsByUserID(string userID)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetParentOrgsByUserID(userID);
        }

        public int GetCountPositionByPositionName(string positionName)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetCountPositionByPositionName(positionName);
        }

        public List<PositionConnectedSystem> QueryPositionConnectedSystemBySystemCode(string positionName
            , string systemCode, int fromRecord, int toRecord)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.QueryPositionConnectedSystemBySystemCode(positionName, systemCode, fromRecord, toRecord);
        }

        /// <summary>
        /// Follows the batch pattern of UpdateConnectedSystemOrgs, but IDs parse as int, so a value
        /// above int.MaxValue fails the whole batch with an OverflowException. Unlike the org
        /// version, the failure is logged before false is returned.
        /// </summary>
        public bool UpdateConnectedSystemPositions(List<string[]> positionDatas, string systemCode)
        {
            TransactionOptions options = new TransactionOptions();
            options.Timeout = new TimeSpan(0, 0, 60);
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required
                , options))
            {
                try
                {
                    AuthInfoProvider provider = new AuthInfoProvider();
                    int positionID;
                    bool enable;
                    foreach (string[] datas in positionDatas)
                    {
                        positionID = int.Parse(datas[0]);
                        enable = bool.Parse(datas[1]);
                        if (positionID > 0)
                        {
                            provider.UpdateConnectedSystemPosition(positionID, systemCode, enable);
                        }
                    }
                    scope.Complete();
                    return true;
                }
                catch (Exception ex)
                {
                    logger.Error("更新岗位时出现错误", ex);
                    return false;
                }
                finally
                {
                    scope.Dispose();
                }
            }
        }

        public int GetLocatePositionRecordOrderByPositionID(int positionID)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetLocatePositionRecordOrderByPositionID(positionID);
        }

        /// <summary>
        /// Takes userId as well as the name; QueryGroupConnectedSystemBySystemCode takes the same
        /// userId, so a count and a page match only when both get the same value.
        /// </summary>
        public int GetCountGroupByGroupName(string groupName, string userId)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetCountGroupByGroupName(groupName,userId);
        }

        public List<GroupConnectedSystem> QueryGroupConnectedSystemBySystemCode(string groupName, string systemCode,string userId
            , int fromRecord, int toRecord)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.QueryGroupConnectedSystemBySystemCode(groupName, systemCode, userId, fromRecord, toRecord);
        }

        /// <summary>
        /// Groups follow the same rules as positions: int IDs, non-positive IDs skipped, any
        /// exception logged, the scope left uncompleted and false returned.
        /// </summary>
        public bool UpdateConnectedSystemGroups(List<string[]> groupDatas, string systemCode)
        {
            TransactionOptions options = new TransactionOptions();
            options.Timeout = new TimeSpan(0, 0, 60);
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required
                , options))
            {
                try
                {
                    AuthInfoProvider provider = new AuthInfoProvider();
                    int groupID;
                    bool enable;
                    foreach (string[] datas in groupDatas)
                    {
                        groupID = int.Parse(datas[0]);
                        enable = bool.Parse(datas[1]);
                        if (groupID > 0)
                        {
                            provider.UpdateConnectedSystemGroup(groupID, systemCode, enable);
                        }
                    }
                    scope.Complete();
                    return true;
                }
                catch (Exception ex)
                {
                    logger.Error("更新用户组时出现错误", ex);
                    return false;
                }
                finally
                {
                    scope.Dispose();
                }
            }
        }

        public List<UserConnectedSystem> GetUserEnabledByOrgID(long orgID, string systemCode)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetUserEnabledByOrgID(orgID,systemCode);
        }

        /// <summary>
        /// User rows carry a string ID, so no number parsing happens. Null or empty IDs are
        /// skipped, but the flag is parsed before the ID check, so a bad flag on a row with an
        /// empty ID still fails the whole batch.
        /// </summary>
        public bool UpdateConnectedSystemUsers(List<string[]> userDatas, string systemCode)
        {
            TransactionOptions options = new TransactionOptions();
            options.Timeout = new TimeSpan(0, 0, 60);
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required
                , options))
            {
                try
                {
                    AuthInfoProvider provider = new AuthInfoProvider();
                    string userID;
                    bool enable;
                    foreach (string[] datas in userDatas)
                    {
                        userID = datas[0];
                        enable = bool.Parse(datas[1]);
                        if (!string.IsNullOrEmpty(userID))
                        {
                            provider.UpdateConnectedSystemUser(userID, systemCode, enable);
                        }
                    }
                    scope.Complete();
                    return true;
                }
                catch (Exception ex)
                {
                    logger.Error("更新人员时出现错误", ex);
                    return false;
                }
                finally
                {
                    scope.Dispose();
                }
            }
        }

        /// <summary>
        /// Wraps one provider grant in a scope so that whatever the provider writes for it commits
        /// together or not at all; errors are logged and return false.
        /// </summary>
        public bool AllowAccessSystemCode(string userID, string systemCode)
        {
            TransactionOptions options = new TransactionOptions();
            options.Timeout = new TimeSpan(0, 0, 60);
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required
                , options))
            {
                try
                {
                    AuthInfoProvider provider = new AuthInfoProvider();
                    provider.AllowAccessSystemCode(userID, systemCode);
                    scope.Complete();
                    return true;
                }
                catch(Exception ex)
                {
                    logger.Error("更新人员时出现错误", ex);
                    return false;
                }
                finally
                {
                    scope.Dispose();
                }
            }
        }

        /// <summary>
        /// Grants access to every system returned by the provider's GetUserNotSystemCodeByID for
        /// this user, with one AllowAccessSystemCode call each, in one transaction. If the third of
        /// five grants throws, the first two roll back and false is returned. An empty list
        /// completes with true and no writes.
        /// </summary>
        public bool AllowAccessAllSystemCode(string userID)
        {
            TransactionOptions options = new TransactionOptions();
            options.Timeout = new TimeSpan(0, 0, 60);
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required
                , options))
            {
                try
                {
                    AuthInfoProvider provider = new AuthInfoProvider();
                    // The list is read inside the same scope as the grants, so the read and the
                    // writes share one transaction.
                    List<ConnectedSystem> systems = provider.GetUserNotSystemCodeByID(userID);
                    foreach (ConnectedSystem system in systems)
                    {
                        provider.AllowAccessSystemCode(userID, system.SystemCode);
                    }
                    scope.Complete();
                    return true;
                }
                catch (Exception ex)
                {
                    logger.Error("更新人员时出现错误", ex);
                    return false;
                }
                finally
                {
                    scope.Dispose();
                }
            }
        }

        /// <summary>
        /// Mirrors AllowAccessSystemCode but calls the provider's NoAccessSystemCode.
        /// </summary>
        public bool NoAccessSystemCode(string userID, string systemCode)
        {
            TransactionOptions options = new TransactionOptions();
            options.Timeout = new TimeSpan(0, 0, 60);
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required
                , options))
            {
                try
                {
                    AuthInfoProvider provider = new AuthInfoProvider();
                    provider.NoAccessSystemCode(userID,systemCode);
                    scope.Complete();
                    return true;
                }
                catch(Exception ex)
                {
                    logger.Error("更新人员时出现错误", ex);
                    return false;
                }
                finally
                {
                    scope.Dispose();
                }
            }
        }

        /// <summary>
        /// Revokes access for each key of the dictionary from GetUserOrgGroupPositinSystemCodeByID,
        /// the same set the single-argument GetUserAllSystemCodeByUserID returns. All revocations
        /// commit together or none do, and an empty dictionary gives true with no writes.
        /// </summary>
        public bool NoAccessAllSystemCode(string userID)
        {
            TransactionOptions options = new TransactionOptions();
            options.Timeout = new TimeSpan(0, 0, 60);
            using (TransactionScope scope = new TransactionScope(TransactionScopeOption.Required
                , options))
            {
                try
                {
                    AuthInfoProvider provider = new AuthInfoProvider();
                    Dictionary<string, ConnectedSystem> systems = provider.GetUserOrgGroupPositinSystemCodeByID(userID);
                    foreach (string systemCode in systems.Keys)
                    {
                        provider.NoAccessSystemCode(userID, systemCode);
                    }
                    scope.Complete();
                    return true;
                }
                catch(Exception ex)
                {
                    logger.Error("更新人员时出现错误", ex);
                    return false;
                }
                finally
                {
                    scope.Dispose();
                }
            }
        }

        /// <summary>
        /// The paging bounds pass straight through; GetSystemObjectCountBySystemCode returns the
        /// matching total for the same system code.
        /// </summary>
        public List<AuthorizationObject> QuerySystemObjectBySystemCode(string systemCode, int fromRecord, int toRecord)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.QuerySystemObjectBySystemCode(systemCode, fromRecord, toRecord);

        }

        public int GetSystemObjectCountBySystemCode(string systemCode)
        {
            AuthInfoProvider provider = new AuthInfoProvider();
            return provider.GetSystemObjectCountBySystemCode(systemCode);
        }
        #endregion
    }
}
