/*
 * Exposes user mailbox records and the list of mail servers through the shared UserMailProvider
 * instance, and the service itself is created lazily as a singleton. Each method forwards its
 * arguments to the provider method of matching purpose and returns that result unchanged. It adds
 * no checks of its own, so null, empty or unknown keys behave as the provider decides.
 */
using ZALNERA.SSO.Management.DAL;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// 用户邮箱-业务逻辑层-服务
    /// </summary>
    public class UserMailService
    {
        #region 构造函数

        private static object lockobj = new object();

        private UserMailService()
        {
        }
        
        private static UserMailService _instance = null;
        
        public static UserMailService Instance
        {
            get
            {
                // Locking before the null check keeps concurrent first calls from building two
                // instances.
                lock (lockobj)
                {
                    if (_instance == null)
                    {
                        _instance = new UserMailService();
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region 基础方法

        /// <summary>
        /// 获取记录
        /// </summary>
        /// <param name="userID">主键</param>
        /// <returns></returns>
        public UserMailInfo GetById(string userID)
        {
            return UserMailProvider.Instance.GetById(userID);
        }
        /// <summary>
        /// 根据Email以及用户ID获取记录
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="email">邮箱地址</param>
        /// <returns></returns>
        public UserMailInfo GetById(string userID, string email)
        {
            // Looks up by user and address together, while the one-argument overload uses the user
            // ID alone. GetFromUserMail below takes the same pair but calls a different provider
            // method.
            return UserMailProvider.Instance.GetById(userID, email);
        }

        /// <summary>
        /// 根据Email以及用户ID获取记录
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="email">邮箱地址</param>
        /// <returns></returns>
        public UserMailInfo GetFromUserMail(string userID, string email)
        {
            return UserMailProvider.Instance.GetFromUserMail(userID, email);
        }

        /// <summary>
        /// 添加记录到UserMail
        /// </summary>
        /// <param name="entityInfo">记录实体</param>
        /// <returns></returns>
        public void Add(UserMailInfo entityInfo)
        {
            UserMailProvider.Instance.Add(entityInfo);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="entityInfo">记录实体</param>
        /// <returns></returns>
        public void UpDate(UserMailInfo entityInfo)
        {
            // Returns nothing, unlike UpdateUserMail, which hands back the provider's integer
            // result.
            UserMailProvider.Instance.Update(entityInfo);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="entityInfo">记录实体</param>
        /// <returns></returns>
        public int UpdateUserMail(UserMailInfo entityInfo)
        {
            // Calls the provider's UpdateUserMail rather than Update and passes its integer result
            // through as is.
            return UserMailProvider.Instance.UpdateUserMail(entityInfo);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="entityInfo">记录实体</param>
        /// <returns></returns>
        public void Delete(UserMailInfo entityInfo)
        {
            UserMailProvider.Instance.Delete(entityInfo);
        }

        /// <summary>
        /// 删除UserMail记录
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="email">邮箱地址</param>
        /// <returns></returns>
        public int Delete(string userID, string email)
        {
            // Deletes by user ID and address instead of by entity, and passes back the provider's
            // integer result.
            return UserMailProvider.Instance.Delete(userID, email);
        }

        /// <summary>
        /// 获取所有记录
        /// </summary>
        /// <returns></returns>
        public List<UserMailInfo> GetAll()
        {
            return UserMailProvider.Instance.GetAll();
        }

        /// <summary>
        /// 获取所有记录
        /// </summary>
        /// <returns></returns>
        public List<UserMailInfo> GetAll(string userID, string email, int mailServerId, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            // Filtering by user, address and mail server ID, sorting, paging and setting
            // recordCount are all left to the provider.
            return UserMailProvider.Instance.GetAll(userID, email, mailServerId, orderBy, asc, pageIndex, pageSize, out recordCount);
        }

        /// <summary>
        ///  获取所有记录
        /// </summary>
        /// <returns></returns>
        public List<MailServerInfo> GetAllMailServer()
        {
            // Mail servers come from the same user mail provider, not from a separate one.
            return UserMailProvider.Instance.GetAllMailServer();
        }


        #endregion
    }
}
