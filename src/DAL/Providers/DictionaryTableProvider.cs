using System;
using System.Collections.Generic;
using System.Data;
using ZALNERA.SSO.Management.DAL.Models;

namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class DictionaryTableProvider : ProviderBase
    {
        public List<DictionaryInfo> GetAll()
        {
            throw new NotImplementedException();
        }

        public DictionaryInfo GetById(int id)
        {
            throw new NotImplementedException();
        }

        public void Add(DictionaryInfo info)
        {
            throw new NotImplementedException();
        }

        public void Delete(DictionaryInfo info)
        {
            throw new NotImplementedException();
        }

        public List<DictionaryInfo> GetDictionarysByType(string dictionaryType)
        {
            throw new NotImplementedException();
        }
    }
}
