/*
 * Decides whether a user may call the AuthUser service interface, and reads, updates, deletes and
 * pages the block records behind that decision, all through the shared UserBlockProvider instance.
 * The service itself is a lazily created singleton. Authorize treats the mere presence of a block
 * record for the user ID as a denial.
 */
using ZALNERA.SSO.Management.DAL;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// 用户禁止通过AuthUser服务接口访问表-业务逻辑层-服务
    /// </summary>
    public class UserBlockService 
    {
        #region 构造函数

        private static object lockobj = new object();

        private UserBlockService()
        {
        }
        
        private static UserBlockService _instance = null;
        
        public static UserBlockService Instance
        {
            get
            {
                // Locking before the null check keeps concurrent first calls from building two
                // instances.
                lock (lockobj)
                {
                    if (_instance == null)
                    {
                        _instance = new UserBlockService();
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region 基础方法

        /// <summary>
        /// 获取用户禁止通过AuthUser服务接口访问记录
        /// </summary>
        /// <param name="userID">主键</param>
        /// <returns></returns>
        public UserBlock Get(string userID)
        {
            return UserBlockProvider.Instance.GetById(userID);
        }

        /// <summary>
        /// 修改用户禁止通过AuthUser服务接口访问记录
        /// </summary>
        /// <param name="entityInfo">记录实体</param>
        /// <returns></returns>
        public int UpDate(UserBlock entityInfo)
        {
           // Returns the provider's Update2 result unchanged.
           return UserBlockProvider.Instance.Update2(entityInfo);
        }

        /// <summary>
        /// 删除用户禁止通过AuthUser服务接口访问记录
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <returns></returns>
        public int Delete(string userId)
        {
           return UserBlockProvider.Instance.Delete(userId);
        }

        #endregion

      
        /// <summary>
        /// 验证用户是否可以使用AuthUser服务接口
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="message">验证错误信息</param>
        /// <returns></returns>
        public bool Authorize(string userID, out string message)
        {
            // Null or empty IDs are refused before any lookup, so the provider is never queried
            // with them.
            if (string.IsNullOrEmpty(userID))
            {
                message = "用户名为空";
                return false;
            }
            else
            {
                // Only existence matters: any non-null record denies access, whatever its fields
                // hold. If GetById("u1") returns null, the result is true with the allow message.
                var block = UserBlockProvider.Instance.GetById(userID);
                if (block == null)
                {
                    message = "用户允许访问";
                    return true;
                }
                else
                {
                     // The out message is assigned on every branch, so callers can always show it
                     // alongside the result.
                     message = "用户禁止通过 AuthUser 服务接口访问访问。";
                     return false;
                }
            }
        }

        /// <summary>
        /// 获取所有记录
        /// </summary>
        /// <returns></returns>
        public List<UserBlock> GetAll(string userID, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            // Filtering by userID, sorting by orderBy and asc, paging, and setting recordCount are
            // all left to the provider.
            return UserBlockProvider.Instance.GetAll(userID, orderBy, asc, pageIndex, pageSize, out recordCount);
        }
       
    }
}
