/*
 * Business wrapper for user records, passwords and account status. Each method builds a new
 * UserProvider, forwards its arguments and returns the provider's result, so calls share no state.
 * Overloads differ only in the extra arguments they pass through, such as pwd2 or byUserID. The
 * status and date update methods return the provider's integer result unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// UserService
    /// 用户接口
    /// </summary>
    public class UserService : IUserService
    {
        public UserService()
        {
        }

        /// <summary>
        /// Same provider call as GetAll, exposed as IEnumerable for the IUserService contract.
        /// </summary>
        public IEnumerable<ZALNERA.SSO.Management.DAL.Models.User> GetUsers()
        {
            var _provider = new DAL.Providers.UserProvider();
            return _provider.GetAll();
        }

        /// <summary>
        /// 获取单条用户信息
        /// </summary>
        /// <param name="id">ID </param>
        /// <returns>User类型</returns>
        public ZALNERA.SSO.Management.DAL.Models.User GetUser(string id)
        {
            var _provider = new DAL.Providers.UserProvider();
            return _provider.GetUser(id);
        }

        /// <summary>
        /// 根据用户info进行新增操作
        /// </summary>
        /// <param name="info">info</param>
        public void CreateUser(ZALNERA.SSO.Management.DAL.Models.User info)
        {
            var _provider = new DAL.Providers.UserProvider();
            _provider.Add(info);
        }

        /// <summary>
        /// 根据用户info进行更新操作
        /// </summary>
        /// <param name="info">info</param>
        public void UpdateUser(ZALNERA.SSO.Management.DAL.Models.User info)
        {
            var _provider = new DAL.Providers.UserProvider();
            _provider.Update(info);
        }

        /// <summary>
        /// 删除用户（通过ID）
        /// </summary>
        /// <param name="id">ID</param>
        public void DeleteUser(string id)
        {
            var _provider = new DAL.Providers.UserProvider();
            // The provider gets a new User with only UserID set, so it can rely on that key alone;
            // other fields hold their defaults.
            _provider.Delete(new ZALNERA.SSO.Management.DAL.Models.User() { UserID = id });
        }

        /// <summary>
        /// 获取所有用户信息列表
        /// </summary>
        /// <returns>List<User>类型的所有用户信息列表</returns>
        public List<ZALNERA.SSO.Management.DAL.Models.User> GetAll()
        {
            var _provider = new DAL.Providers.UserProvider();
            return _provider.GetAll();
        }

        /// <summary>
        /// 获取所有用户姓名包含查询字符的IDs
        /// </summary>
        /// <returns>List<string>类型的所有用户信息列表</returns>
        public List<string> GetUserIDsByUserName(string userName)
        {
            var _provider = new DAL.Providers.UserProvider();
            // Returns only IDs of users whose names match the given text, not full user objects.
            return _provider.GetUserIDsByUserName(userName);
        }

        /// <summary>
        /// 获取所有用户信息列表(按工号查询)
        /// </summary>
        /// <returns>User列表</returns>
        public List<ZALNERA.SSO.Management.DAL.Models.User> GetUsersByIDAndName(string userID, string userName, int pageIndex, int pageSize, out int recordCount)
        {
            // pageIndex and pageSize select the page, and recordCount comes back from the provider
            // as the total match count.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.GetUsersByIDAndName(userID, userName, pageIndex, pageSize, out recordCount);
        }

        /// <summary>
        /// Same as the overload above, but also forwards byUserID to the provider.
        /// </summary>
        public List<ZALNERA.SSO.Management.DAL.Models.User> GetUsersByIDAndName(string userID, string userName, string byUserID, int pageIndex, int pageSize, out int recordCount)
        {
            var _provider = new DAL.Providers.UserProvider();
            return _provider.GetUsersByIDAndName(userID, userName, byUserID, pageIndex, pageSize, out recordCount);
        }

        /// <summary>
        /// sqlWhere is a raw filter passed unchanged; fromItem and toItem bound the slice and
        /// itemCount returns the total count.
        /// </summary>
        public List<ZALNERA.SSO.Management.DAL.Models.User> GetUsersPageBySqlWhere(string sqlWhere, int fromItem, int toItem, out int itemCount)
        {
            var _provider = new DAL.Providers.UserProvider();
            return _provider.GetUsersPageBySqlWhere(sqlWhere, fromItem, toItem, out itemCount);
        }

        /// <summary>
        /// 设置登录进行密码变更
        /// </summary>
        public bool ModifyPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, string oldPwd)
        {
            // Passes the old password alongside the new one along with both password dates; the
            // bool result is the provider's.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.ModifyPassword(userId, pwdLastSet, pwdExpires, pwd,  oldPwd);
        }

        /// <summary>
        /// Same as the overload above, with pwd2 forwarded next to pwd.
        /// </summary>
        public bool ModifyPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, string pwd2, string oldPwd)
        {
            var _provider = new DAL.Providers.UserProvider();
            return _provider.ModifyPassword(userId, pwdLastSet, pwdExpires,pwd,pwd2, oldPwd);
        }


        /// <summary>
        /// Unlike ModifyPassword, no old password is passed, so this path sets pwd without it.
        /// </summary>
        public bool ResetPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd)
        {
            var _provider = new DAL.Providers.UserProvider();
            return _provider.ResetPassword(userId, pwdLastSet, pwdExpires, pwd);
        }

        /// <summary>
        /// Same reset as above, with pwd2 forwarded next to pwd.
        /// </summary>
        public bool ResetPassword(string userId, DateTime pwdLastSet, DateTime pwdExpires, string pwd, string pwd2)
        {
            var _provider = new DAL.Providers.UserProvider();
            return _provider.ResetPassword(userId, pwdLastSet, pwdExpires, pwd, pwd2);
        }

        /// <summary>
        /// 更新用户的状态
        /// </summary>
        /// <param name="userinfo">用户信息</param>
        public int UpDateUserStatus(ZALNERA.SSO.Management.DAL.Models.User userinfo)
        {
            // Takes the whole user object; the overload below takes only the ID and the account
            // control value.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.UpDateUserStatus(userinfo);
        }

        /// <summary>
        /// 更新用户的状态
        /// </summary>
        /// <param name="userID">用户ID</param>
        public int UpDateUserStatus(string userID, int userAccountControl)
        {
            // The returned int is the provider's result, passed back unchanged.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.UpDateUserStatus( userID, userAccountControl);
        }

        /// <summary>
        /// 更新密码到期状态
        /// </summary>
        public int UpDateUserPwdExpires(string userID,  int userAccountControl, DateTime pwdExpires)
        {
            // Sends the account control value with the new expiry date in one call.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.UpDateUserPwdExpires(userID,  userAccountControl, pwdExpires);
        }

        /// <summary>
        /// 更新下次登录是否需要改密码
        /// </summary>
        public int UpDateUserMustChangePasswordOnNextLogon(string userID, bool userMustChangePasswordOnNextLogon, int userAccountControl)
        {
            // Sends the must-change flag together with the account control value, so both can be
            // written in one call.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.UpDateUserMustChangePasswordOnNextLogon(userID,  userMustChangePasswordOnNextLogon, userAccountControl);
        }

        /// <summary>
        /// 更新密码修改时间
        /// </summary>
        public int UpDateUserPwdLastSet(string userID, int userAccountControl, DateTime pwdLastSet)
        {
            // Records the last password set time together with the account control value.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.UpDateUserPwdLastSet(userID, userAccountControl, pwdLastSet);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetListByProcedure(string strWhere, string ProcedureName)
        {
            // Both the filter and the procedure name are caller-supplied and passed on unchanged.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.GetListByProcedure(strWhere, ProcedureName);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetUserListByOrgID(string strWhere, int groupid)
        {
            // Combines the filter string with a numeric group ID for the provider query.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.GetUserListByOrgID(strWhere,  groupid);
        }

        /// <summary>
        /// 获取授权系统用户列表
        /// </summary>
        /// <param name="systemCode">查看系统用户的系统代码</param>
        /// <param name="orgidList">拥有授权审批的数据域列表</param>
        public DataSet QuerySystemUserListByOrgID(string systemCode, string orgidList)
        {
            // orgidList is one string holding the data-domain list, passed as is to the provider.
            var _provider = new DAL.Providers.UserProvider();
            return _provider.QuerySystemUserListByOrgID(systemCode, orgidList);
        }
    }
}
