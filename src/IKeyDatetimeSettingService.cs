/*
 * Contract for reading the latest key date-time settings as a list, and for creating or updating
 * one setting.
 */
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using System.Collections.Generic;

namespace ZALNERA.SSO.Management.BLL
{
    public interface IKeyDatetimeSettingService {

        List<UpKeyDatetimeSetting> GetLastSetting();

        void CreateUpKeyDatetimeSetting(UpKeyDatetimeSetting info);
        void UpdateUpKeyDatetimeSetting(UpKeyDatetimeSetting info);
    }
}
