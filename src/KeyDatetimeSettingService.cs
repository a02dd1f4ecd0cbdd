/*
 * Business service behind IKeyDatetimeSettingService for UpKeyDatetimeSetting records. Each method
 * creates a new KeyDatetimeSettingProvider and forwards to it, adding no validation, caching or
 * error handling.
 */
using System.Collections.Generic;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility.Logging;

namespace ZALNERA.SSO.Management.BLL
{
    public class KeyDatetimeSettingService :IKeyDatetimeSettingService
    {
        private ILogger logger = LogManager.GetLogger(typeof(KeyDatetimeSettingService));
        public KeyDatetimeSettingService()
        {        
        }

        #region IKeyDatetimeSettingService 成员

        /// <summary>
        /// Returns the provider's list as is; what counts as last, and how many entries come back,
        /// is decided by the provider.
        /// </summary>
        public List<UpKeyDatetimeSetting> GetLastSetting()
        {
            KeyDatetimeSettingProvider KeyDatetimeSettingProvider = new KeyDatetimeSettingProvider();
            return KeyDatetimeSettingProvider.GetLastSetting();
			
        }

        public void CreateUpKeyDatetimeSetting(UpKeyDatetimeSetting info)
        {
			KeyDatetimeSettingProvider KeyDatetimeSettingProvider = new KeyDatetimeSettingProvider();
            KeyDatetimeSettingProvider.Add(info);			
        }

        /// <summary>
        /// Exceptions from the provider pass straight to the caller, because no method here catches
        /// them.
        /// </summary>
        public void UpdateUpKeyDatetimeSetting(UpKeyDatetimeSetting info)
        {
			KeyDatetimeSettingProvider KeyDatetimeSettingProvider = new KeyDatetimeSettingProvider();
            KeyDatetimeSettingProvider.Update(info);
        }

        public UpKeyDatetimeSetting GetModel(int ID)
        {
			KeyDatetimeSettingProvider KeyDatetimeSettingProvider = new KeyDatetimeSettingProvider();
			return KeyDatetimeSettingProvider.GetModel(ID);
        }

        #endregion
    }
}
