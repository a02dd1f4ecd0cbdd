using ZALNERA.SSO.Management.DAL;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// Contract for user groups, their members and the connected systems attached to them.
    /// </summary>
    public interface IGroupService
    {
        /// <summary>
        /// 创建用户组
        /// </summary>
        /// <param name="info"></param>
        void CreateGroup(Group info);
        /// <summary>
        /// 获取全部用户组
        /// </summary>
        /// <returns></returns>
        List<Group> GetAllGroups();
        /// <summary>
        /// 用户组中记录数
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        int GetCountGroupByGroupName(string groupName);
        /// <summary>
        /// 根据ID删除用户组
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        bool DeleteGroupById(int groupId);
        /// <summary>
        /// 查询用户组中系统列表
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        List<GroupConnectedSystem> QueryGroupConnectedSystemBySystemCode(string groupName, string systemCode, int fromRecord, int toRecord);
        /// <summary>
        /// 根据用户组名称验证用户组名称是否可用
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        bool IsExistsGroup(string groupName);
        /// <summary>
        /// 统计用户组中用户记录数
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        int GetCountUserOfGroupByUserNameAndGroupID(int groupId, string userName);
      
        /// <summary>
        /// 用户组中用户列表
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="userName"></param>
        ///  <param name="fromRecord"></param>
        ///  <param name="toRecord"></param>
        /// <returns></returns>
        List<User> QueryGroupUserByGroupIDAndUserName(int groupId, string userName, int fromRecord, int toRecord);
        /// <summary>
        /// 添加角色成员
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        bool AddUserToGroup(int groupId, string userId);
        /// <summary>
        /// 删除角色成员
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        bool RemoveUserFromGroup(int groupId, string userId);
        /// <summary>
        /// 判断是否存在用户在用户组
        /// </summary>
        /// <param name="groupId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        bool IsExistsUserFromGroup(int groupId, string userId);
    }

    
}
