using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class AddNewUser : ProviderBase
    {
        public bool Exists(string userid)
        {
            throw new NotImplementedException();
        }

        public int Add(Models.AddNewUser model)
        {
            throw new NotImplementedException();
        }

        public void ExecProcedureTempAddNewUser()
        {
            throw new NotImplementedException();
        }
    }
}
