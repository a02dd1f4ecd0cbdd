/*
 * Records activity log entries for the shared singleton service, passing each one to a freshly
 * created ActivityLogProvider. Callers hand over a ready ActivityLog or let AddLog build one with
 * a new Guid, the local time and a plain or formatted message. Each write path catches and
 * discards any exception, so logging never throws to its caller.
 */
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using System;

namespace ZALNERA.SSO.Management.BLL
{
    public class ActivityLogService : IActivityLogService
    {
        #region 构造函数

        private static object lockobj = new object();
        private static ActivityLogService _instance;

        public static ActivityLogService Instance
        { 
			get
			{
				// Locking around the null check stops two threads that both see null from creating
				// separate instances.
				lock (lockobj)
			    {
					if (_instance==null)
					{
						_instance = new ActivityLogService(); 
					}
				}
				return _instance;
			}
        }

        private ActivityLogService() { }

        #endregion

        /// <summary>
        /// 插入日志
        /// </summary>
        /// <param name="info"></param>
        public void Add(ActivityLog info)
        {
            // A failing provider call is swallowed here, and the caller cannot tell whether the
            // entry was stored.
            try
            {
                ActivityLogProvider provider = new ActivityLogProvider();
                provider.Add(info);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 插入日志
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="logType"></param>
        /// <param name="loginIP"></param>
        /// <param name="message"></param>
        public void AddLog(string userID, int logType, string loginIP, string message)
        {
            try
            {
                // Id and LogTime are always set here, never by the caller, and LogTime is local
                // machine time.
                ActivityLog info = new ActivityLog()
                {
                    Id = System.Guid.NewGuid(),
                    LogTime = DateTime.Now
                };

                info.UserID = userID;
                info.LogType = logType;
                info.Message = message;
                info.LoginIP = loginIP;

                ActivityLogProvider provider = new ActivityLogProvider();
                provider.Add(info);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 插入日志
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="logType"></param>
        /// <param name="loginIP"></param>
        /// <param name="messageFormat"></param>
        /// <param name="args"></param>
        public void AddLog(string userID, int logType, string loginIP, string messageFormat, params string[] args)
        {
            try
            {
                ActivityLog info = new ActivityLog()
                {
                    Id = System.Guid.NewGuid(),
                    LogTime = DateTime.Now
                };

                info.UserID = userID;
                info.LogType = logType;
                // Example: "{0} signed in from {1}" with ["u1", "host1"] gives "u1 signed in from
                // host1". A format naming {2} with only two args throws FormatException, which is
                // caught below, so nothing is written.
                info.Message = Format(messageFormat, args);
                info.LoginIP = loginIP;

                ActivityLogProvider provider = new ActivityLogProvider();
                provider.Add(info);
            }
            catch (Exception)
            {
            }
        }

        private string Format(string format, params string[] args)
        {
            return string.Format(format, args);
        }

    }
}
