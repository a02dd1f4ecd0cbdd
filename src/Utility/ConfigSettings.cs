using System;
using System.Configuration;

namespace ZALNERA.SSO.Utility
{
    /// <summary>
    /// Reads the host's appSettings.
    /// </summary>
    public static class ConfigSettings
    {
        public static string GetAppSetting(string key)
        {
            return ConfigurationManager.AppSettings[key];
        }

        /// <summary>
        /// Seconds before another code may be sent.
        /// </summary>
        public static int SMS_DelayedSendTimeOut
        {
            get { return Convert.ToInt32(GetAppSetting("SMS_DelayedSendTimeOut")); }
        }

        public static int SMS_ErrorCount
        {
            get { return Convert.ToInt32(GetAppSetting("SMS_ErrorCount")); }
        }

        /// <summary>
        /// Minutes a code stays valid.
        /// </summary>
        public static int SMS_ExpireTimeOut
        {
            get { return Convert.ToInt32(GetAppSetting("SMS_ExpireTimeOut")); }
        }
    }
}
