using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class MessagesProvider : ProviderBase
    {
        public void Add(string target, string message, string connectionString)
        {
            throw new NotImplementedException();
        }
    }
}
