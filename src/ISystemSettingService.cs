/*
 * Contract for reading all system settings or only the most recent one.
 */
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    public interface ISystemSettingService {
        IEnumerable<SystemSetting> GetSystemSettings();
        SystemSetting GetLastSetting();
    }
}
