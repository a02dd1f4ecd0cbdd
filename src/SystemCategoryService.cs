/*
 * Manages system application categories and their links to connected systems through the shared
 * SystemCategoryProvider instance, and is itself reached only through a lazily created singleton.
 * Most methods pass straight to the provider. GetTreeData loads every category and nests them into
 * a tree in memory. UpDateSystemCategoryBySystemCode replaces an application's category links by
 * deleting them all, then adding the new ones.
 */
using ZALNERA.SSO.Management.DAL;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using System;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// 系统应用分类表-业务逻辑层-服务
    /// </summary>
    public class SystemCategoryService 
    {
        #region 构造函数

        private static object lockobj = new object();

        private SystemCategoryService()
        {
        }

        private static SystemCategoryService _instance = null;

        public static SystemCategoryService Instance
        {
            get
            {
                // Locking before the null check means concurrent first callers share one object.
                lock (lockobj)
                {
                    if (_instance == null)
                    {
                        _instance = new SystemCategoryService();
                    }
                }
                return _instance;
            }
        }

        #endregion

        #region 基础方法

        /// <summary>
        /// 获取所有分类
        /// </summary>
        /// <returns></returns>
        public List<SystemCategoryInfo> GetTreeData()
        {
            // One provider call loads every category, and the tree is then built without further
            // database access.
            List<SystemCategoryInfo> allList = SystemCategoryProvider.Instance.GetAll();

            // Starts from parent ID 0, so only categories whose parent is 0 sit at the top level.
            // A category whose parent chain never reaches 0 is left out.
            return GetChildCategory(allList);
        }

        /// <summary>
        /// 获取记录
        /// </summary>
        /// <param name="Id">主键</param>
        /// <returns></returns>
        public SystemCategoryInfo GetById(long Id)
        {
            return SystemCategoryProvider.Instance.GetById(Id);
        }

        /// <summary>
        /// 添加记录
        /// </summary>
        /// <param name="entityInfo">记录实体</param>
        /// <returns></returns>
        public void Add(SystemCategoryInfo entityInfo)
        {
            SystemCategoryProvider.Instance.Add(entityInfo);
        }

        /// <summary>
        /// 修改记录
        /// </summary>
        /// <param name="entityInfo">记录实体</param>
        /// <returns></returns>
        public void UpDate(SystemCategoryInfo entityInfo)
        {
            SystemCategoryProvider.Instance.Update(entityInfo);
        }

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <param name="entityInfo">记录实体</param>
        /// <returns></returns>
        public void Delete(SystemCategoryInfo entityInfo)
        {
            SystemCategoryProvider.Instance.Delete(entityInfo);
        }

        /// <summary>
        /// 获取所有记录
        /// </summary>
        /// <returns></returns>
        public List<SystemCategoryInfo> GetAll()
        {
            return SystemCategoryProvider.Instance.GetAll();
        }

        /// <summary>
        /// 根据父ID取子分类
        /// </summary>
        /// <param name="parentID"></param>
        /// <returns></returns>
        public List<SystemCategoryInfo> GetSystemCategoryByParentID(int parentID)
        {
            // Returns the provider's list as is, without the in-memory nesting that GetTreeData
            // performs.
            return SystemCategoryProvider.Instance.GetSystemCategoryByParentID(parentID);
        }

        /// <summary>
        /// 获取根级分类下的应用
        /// </summary>
        /// <returns></returns>
        public List<ConnectedSystem> GetRootConnectedSystem()
        {
            return SystemCategoryProvider.Instance.GetRootConnectedSystem();
        }

        /// <summary>
        /// 获取子分类下的应用
        /// </summary>
        /// <returns></returns>
        public List<ConnectedSystem> GetConnectedSystemByCategoryId(int parentID)
        {
            return SystemCategoryProvider.Instance.GetConnectedSystemByCategoryId(parentID);
        }

        /// <summary>
        /// 获取系统下所有应用信息
        /// </summary>
        /// <returns></returns>
        public List<ConnectedSystem> GetConnectedSystems()
        {
            return SystemCategoryProvider.Instance.GetConnectedSystems();
        }

        /// <summary>
        /// 根据应用编码取应用所属系统ID列表
        /// </summary>
        /// <param name="systemCode"></param>
        /// <returns></returns>
        public List<int> GetCategoryIDBySystemCode(string systemCode)
        {
            return SystemCategoryProvider.Instance.GetCategoryIDBySystemCode(systemCode);
        }

        /// <summary>
        /// 根据应用编码修改应用所属系统分类
        /// </summary>
        /// <param name="systemCode"></param>
        /// <param name="categoryIDs"></param>
        /// <returns></returns>
        public bool UpDateSystemCategoryBySystemCode(string systemCode, List<int> categoryIDs)
        {
            // All existing links for the code are removed first, so an empty list simply clears
            // them. If the list is null or an add throws, the removal has already happened and the
            // remaining IDs are not added.
            SystemCategoryProvider.Instance.DeleteSystemCategoryRel(systemCode);
            foreach (var categoryID in categoryIDs)
            {
                // IDs of zero or below are skipped: [3, 0, 5] links only 3 and 5. A repeated ID is
                // passed to the provider each time it appears.
                if (categoryID > 0)
                {
                    SystemCategoryProvider.Instance.AddSystemCategoryRel(systemCode, categoryID);
                }
            }
            // Always true; failures reach the caller only as exceptions.
            return true;
        }
        #endregion

        #region 辅助方法

        /// <summary>
        /// 递归树
        /// </summary>
        /// <param name="list"></param>
        /// <param name="parentID"></param>
        /// <returns></returns>
        private List<SystemCategoryInfo> GetChildCategory(List<SystemCategoryInfo> list, int parentID = 0)
        {
            // Scans the whole list once per parent and sets ChildList on the shared entity
            // objects. Example: A(id 1, parent 0), B(id 2, parent 1) and C(id 3, parent 1) yield
            // [A], with A.ChildList = [B, C], while B and C each get an empty ChildList.
            var tm = new List<SystemCategoryInfo>();
            foreach (var m in list)
            {
                if (m.ParentSystemCategoryId.Equals(parentID))
                {
                    tm.Add(m);
                    // A category that names itself as parent, such as id 0 with parent 0, would
                    // otherwise recurse on the same ID without end. It is kept in the list, but
                    // its ChildList is not assigned.
                    if (!m.SystemCategoryId.Equals(m.ParentSystemCategoryId))
                    {
                        m.ChildList = GetChildCategory(list, m.SystemCategoryId);
                    }
                }
            }
            return tm;
        }
        #endregion
    }
}
