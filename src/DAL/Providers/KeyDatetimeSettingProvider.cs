using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class KeyDatetimeSettingProvider : ProviderBase
    {
        public List<UpKeyDatetimeSetting> GetLastSetting()
        {
            throw new NotImplementedException();
        }

        public void Add(UpKeyDatetimeSetting info)
        {
            throw new NotImplementedException();
        }

        public void Update(UpKeyDatetimeSetting info)
        {
            throw new NotImplementedException();
        }

        public UpKeyDatetimeSetting GetModel(int id)
        {
            throw new NotImplementedException();
        }
    }
}
