using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class ConnectedSystemProvider : ProviderBase
    {
        public List<ConnectedSystem> GetAll()
        {
            throw new NotImplementedException();
        }

        public ConnectedSystem GetById(string systemCode)
        {
            throw new NotImplementedException();
        }

        public void Add(ConnectedSystem info)
        {
            throw new NotImplementedException();
        }

        public void Update(ConnectedSystem info)
        {
            throw new NotImplementedException();
        }

        public void DeleteConnectedSystemBySystemCode(string systemCode)
        {
            throw new NotImplementedException();
        }

        public List<ConnectedSystem> GetConnectedSystemList(string strWhere)
        {
            throw new NotImplementedException();
        }

        public int GetCount(string systemCode)
        {
            throw new NotImplementedException();
        }
    }
}
