using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class ActivityLogProvider : ProviderBase
    {
        public void Add(ActivityLog info)
        {
            throw new NotImplementedException();
        }
    }
}
