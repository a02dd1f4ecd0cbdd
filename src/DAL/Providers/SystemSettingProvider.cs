using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class SystemSettingProvider : ProviderBase
    {
        public List<SystemSetting> GetAll()
        {
            throw new NotImplementedException();
        }

        public void Add(SystemSetting info)
        {
            throw new NotImplementedException();
        }

        public SystemSetting GetById(long id)
        {
            throw new NotImplementedException();
        }

        public List<SystemSetting> GetPage(DateTime startDateTime, DateTime endDateTime, int fromItem, int toItem, out int itemCount)
        {
            throw new NotImplementedException();
        }

        public SystemSetting GetLastSetting()
        {
            throw new NotImplementedException();
        }
    }
}
