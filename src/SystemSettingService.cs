namespace ZALNERA.SSO.Management.BLL
{
    using System;
    using System.Collections.Generic;

    using ZALNERA.SSO.Management.DAL.Models;
    using ZALNERA.SSO.Management.DAL.Providers;
    using ZALNERA.SSO.Utility;
    using ZALNERA.SSO.Utility.Logging;

    //系统设置服务类
    public class SystemSettingService : ISystemSettingService
    {
        /// <summary>
        /// One logger shared by all instances; errors in Add and GetById are written here before
        /// they are thrown on.
        /// </summary>
        private static readonly ILogger logger = LogManager.GetLogger(typeof(SystemSettingService));

        public SystemSettingService()
        {

        }
        #region 获取系统设置列表
        /// <summary>
        /// Exceptions from the provider reach the caller, unlogged.
        /// </summary>
        public IEnumerable<SystemSetting> GetSystemSettings()
        {
            SystemSettingProvider provider = new SystemSettingProvider();
            return provider.GetAll();
        }
        #endregion
        #region 获取系统设置
        /// <summary>
        /// 获取系统设置
        /// </summary>
        /// <returns></returns>
        public List<SystemSetting> GetAll()
        {
            var provider = new SystemSettingProvider();
            return provider.GetAll();
        }
        #endregion
        #region 系统设置
        /// <summary>
        /// A failed insert is logged and thrown on to the caller.
        /// </summary>
        public void Add(SystemSetting info)
        {            
            try
            {
                SystemSettingProvider provider = new SystemSettingProvider();
                provider.Add(info);
            }
            catch (Exception e)
            {
                logger.Error("插入系统设置时遇到错误", e);
                throw;
            }
        }
        #endregion
        #region 根据ID获取系统设置信息
        /// <summary>
        /// A failed lookup is logged and thrown on to the caller.
        /// </summary>
        public SystemSetting GetById(long Id)
        {
            try
            {
                SystemSettingProvider provider = new SystemSettingProvider();
                return provider.GetById(Id);
            }
            catch (Exception e)
            {
                logger.Error("插入系统设置时遇到错误", e);
                throw;
            }
        }
        #endregion
        #region 分页
        /// <summary>
        /// Same provider call as GetPage; itemCount receives the total number of matches, not the
        /// page size.
        /// </summary>
        public List<SystemSetting> GetSystemSettingPage(DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            var provider = new SystemSettingProvider();
            return provider.GetPage(startDateTime, endDateTime, fromItem, toItem, out itemCount);
        }
        /// <summary>
        /// 获取系统设置分页
        /// </summary>
        /// <param name="startDateTime"></param>
        /// <param name="endDateTime"></param>
        /// <param name="fromItem"></param>
        /// <param name="toItem"></param>
        /// <param name="itemCount">返回总记录数</param>
        /// <returns></returns>
        public List<SystemSetting> GetPage(DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            var provider = new SystemSettingProvider();
            return provider.GetPage(startDateTime, endDateTime, fromItem, toItem, out itemCount);
        }
        #endregion
        #region 获取最新一条数据
        /// <summary>
        /// Which row counts as the latest is decided by the provider.
        /// </summary>
        public SystemSetting GetLastSetting()
        {
            var provider = new SystemSettingProvider();
            return provider.GetLastSetting();
        }
        #endregion
        #region Private
        private string Format(string format, params string[] args)
        {
            return string.Format(format, args);
        }
        #endregion
    }
}
