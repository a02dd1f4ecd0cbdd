using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class PolicyProvider : ProviderBase
    {
        public List<Policy> GetAll()
        {
            throw new NotImplementedException();
        }

        public Policy GetById(int id)
        {
            throw new NotImplementedException();
        }

        public void Add(Policy info)
        {
            throw new NotImplementedException();
        }

        public void Update(Policy info)
        {
            throw new NotImplementedException();
        }

        public void Delete(Policy info)
        {
            throw new NotImplementedException();
        }
    }
}
