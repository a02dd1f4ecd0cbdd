/*
 * Records and reads audit log entries through LogProvider, with a new provider for each call. The
 * write methods build a Log with a fresh GUID, fill in the fields for their kind of event (login,
 * password change or reset, connected-system or policy event) and add it. Any exception they hit
 * is discarded, so a failed write does not interrupt the calling flow. The read and paging methods
 * forward to the provider and let its exceptions reach the caller. Because the constructor is
 * private, the single instance is reached through Instance.
 */
namespace ZALNERA.SSO.Management.BLL
{
    using System;
    using System.Collections.Generic;

    using ZALNERA.SSO.Management.DAL.Models;
    using ZALNERA.SSO.Management.DAL.Providers;
    using ZALNERA.SSO.Utility;

    //日志服务类
    public class LogService : ILogService
    {
        /// <summary>
        /// 静态锁对象
        /// </summary>
        private static object lockobj = new object();

        /// <summary>
        /// Created on the first access to Instance, inside the lock, and never replaced afterwards.
        /// </summary>
        private static LogService _instance;

        public static LogService Instance
        {
            get
            {
                lock (lockobj)
                {
                    if (_instance == null)
                    {
                        _instance = new LogService();
                    }
                }

                return _instance;
            }
        }

        private LogService()
        {          
        }
        #region 获取所有日志信息
        /// <summary>
        /// Makes the same provider call as GetAll, only exposed as IEnumerable&lt;Log&gt;.
        /// </summary>
        public IEnumerable<Log> GetLogs()
        {
            LogProvider provider = new LogProvider();
            return provider.GetAll();
        }
        #endregion
        #region 获取所有日志
        /// <summary>
        /// 获取所有日志
        /// </summary>
        /// <returns></returns>
        public List<Log> GetAll()
        {
            var provider = new LogProvider();
            return provider.GetAll();
        }
        #endregion
        #region 登录日志
        /// <summary>
        /// Stores a Log built by the caller; a failed insert is discarded, so the caller cannot
        /// tell it apart from success.
        /// </summary>
        public void Add(Log info)
        {
            try
            {
                LogProvider provider = new LogProvider();
                provider.Add(info);
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// 添加登录日志
        /// </summary>
        /// <param name="message">日志信息</param>
        /// <param name="success">登录是否成功</param>
        public void AddLogin(string userID, DateTime loginTime, string systemCode, string loginIP, string authNum, string authToken, string authMAC, bool success, string message)
        {
            try
            {
                var log = new Log
                    {
                        LogID = Guid.NewGuid()
                    };

                log.UserID = userID;
                log.LogTime = loginTime;
                log.SystemCode = systemCode;
                log.LoginIP = loginIP;
                log.AuthNum = authNum;
                log.AuthToke = authToken;
                log.AuthMAC = authMAC;

                // The outcome picks both the log type and the default text. Only a null message
                // gets the default, so an empty string is stored as is. For userID "u1", success
                // false and no message, the text becomes 用户 u1 登录失败.
                if (success)
                {
                    log.LogType = (int)LogType.LoginSucceeded;
                    log.Message = message ?? Format("用户 {0} 登录成功", userID);
                }
                else
                {
                    log.LogType = (int)LogType.LoginFailed;
                    log.Message = message ?? Format("用户 {0} 登录失败", userID);
                }
                LogProvider provider = new LogProvider();
                provider.Add(log);
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 添加密码修改日志记录
        public void AddModifyPasswordLog(string userID, DateTime operationTime, string content)
        {
            // Passes a fixed string as loginIP when the caller has no IP to give.
            AddModifyPasswordLog(userID, operationTime, content, "!.-.-.-");
        }
        public void AddModifyPasswordLog(string userID, DateTime operationTime, string content, string loginIP)
        {
            try
            {
                var log = new Log
                {
                    LogID = Guid.NewGuid()
                };

                log.UserID = userID;
                log.LogTime = operationTime;
                log.LogType = (int)LogType.PasswordModified;
                // Formatting with "{0}" yields content itself, or an empty string when content is
                // null.
                log.Message = Format("{0}", content);
                log.LoginIP = loginIP;
                LogProvider provider = new LogProvider();
                provider.Add(log);
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 添加密码重置日志记录
        public void AddResetPasswordLog(string userID, DateTime operationTime, string content)
        {
            // Passes a fixed string, different from the password-change one, as loginIP.
            AddResetPasswordLog(userID, operationTime, content, "!.!.-.-");
        }
        public void AddResetPasswordLog(string userID, DateTime operationTime, string content, string loginIP)
        {
            try
            {
                var log = new Log
                {
                    LogID = Guid.NewGuid()
                };

                log.UserID = userID;
                log.LogTime = operationTime;
                // This log type is the only difference from the entry written by
                // AddModifyPasswordLog.
                log.LogType = (int)LogType.PasswordResetted;
                log.Message = Format("{0}", content);
                log.LoginIP = loginIP;
                LogProvider provider = new LogProvider();
                provider.Add(log);
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 添加对接系统日志记录
        /// <summary>
        /// Unlike AddLogin, the log type comes from the caller and the message is stored without a
        /// default, so a null message stays null.
        /// </summary>
        public void AddConnectedSystemLog(string userID, DateTime logTime, string systemCode, string loginIP, string message, LogType logType)
        {
            try
            {
                var log = new Log
                {
                    LogID = Guid.NewGuid()
                };

                log.UserID = userID;
                log.LogTime = logTime;
                log.SystemCode = systemCode;
                log.LoginIP = loginIP;
                log.LogType = (int)logType;
                log.Message = message;

                LogProvider provider = new LogProvider();
                provider.Add(log);
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 添加策略日志记录
        /// <summary>
        /// Uses the same field mapping as AddConnectedSystemLog; in both, the caller chooses the
        /// LogType.
        /// </summary>
        public void AddPolicyLog(string userID, DateTime logTime, string systemCode, string loginIP, string message, LogType logType)
        {
            try
            {
                var log = new Log
                {
                    LogID = Guid.NewGuid()
                };

                log.UserID = userID;
                log.LogTime = logTime;
                log.SystemCode = systemCode;
                log.LoginIP = loginIP;
                log.LogType = (int)logType;
                log.Message = message;

                LogProvider provider = new LogProvider();
                provider.Add(log);
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 分页
        /// <summary>
        /// 获取日志信息分页
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="logType">日志类型</param>
        /// <param name="startDateTime">开始时间</param>
        /// <param name="endDateTime">截止时间</param>
        /// <param name="fromItem"></param>
        /// <param name="toItem"></param>
        /// <param name="itemCount">返回总记录数</param>
        /// <returns></returns>
        public List<Log> GetLogPage(string userID, int logType, DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            // A provider failure is thrown on to the caller.
            try
            {
                LogProvider provider = new LogProvider();
                return provider.GetLogPage(userID, logType, startDateTime, endDateTime, fromItem, toItem, out itemCount);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same as the overload above, with an extra byUserID filter passed straight to the
        /// provider; itemCount is set by the provider.
        /// </summary>
        public List<Log> GetLogPage(string userID, int logType, DateTime startDateTime, DateTime endDateTime, string byUserID, int fromItem, int toItem, out int itemCount)
        {
            try
            {
                LogProvider provider = new LogProvider();
                return provider.GetLogPage(userID, logType, startDateTime, endDateTime,byUserID, fromItem, toItem, out itemCount);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region Private
        /// <summary>
        /// Thin wrapper over string.Format; a null string argument is formatted as empty text.
        /// </summary>
        private string Format(string format, params string[] args)
        {
            return string.Format(format, args);
        }
        #endregion
    }
}
