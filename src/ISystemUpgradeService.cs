using System.Collections.Generic;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL;

namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// Contract for upgrade tasks. UPSystemUpgrade records are only created, while
    /// UPSystemVersionUpgrade records are created and updated.
    /// </summary>
    public interface ISystemUpgradeService
    {
        /// <summary>
        /// 获取最近一次升级状态
        /// </summary>
        /// <param name="TaskType"></param>
        /// <returns></returns>
        IEnumerable<UPSystemVersionUpgrade> GetLastSYSUpgrade(int TaskType);
        /// <summary>
        ///  创建UPSystemUpgrade记录
        /// </summary>
        /// <param name="info"></param>
        void CreateUPSystemUpgrade(UPSystemUpgrade info);

        /// <summary>
        /// 插入UPSystemVersionUpgrade表
        /// </summary>
        /// <param name="info"></param>
        void CreateUPSystemVersionUpgrade(UPSystemVersionUpgrade info);

        /// <summary>
        /// 更新UPSystemVersionUpgrade表
        /// </summary>
        /// <param name="info"></param>
        void UpdateUPSystemVersionUpgrade(UPSystemVersionUpgrade info);
        

    }
}
