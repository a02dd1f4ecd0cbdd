/*
 * Passes dictionary reads, inserts and deletes straight to a DictionaryTableProvider created in
 * each method, with no checks or caching of its own; GetDictionarys and GetAll call the same
 * provider method.
 */
using System.Collections.Generic;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility;

namespace ZALNERA.SSO.Management.BLL
{
    public class DictionaryService : IDictionaryService
    {
        public DictionaryService()
        {
        }

        public IEnumerable<ZALNERA.SSO.Management.DAL.Models.DictionaryInfo> GetDictionarys()
        {
            DictionaryTableProvider provider = new DictionaryTableProvider();
            return provider.GetAll();
        }

        public ZALNERA.SSO.Management.DAL.Models.DictionaryInfo GetDictionary(int id)
        {
            DictionaryTableProvider provider = new DictionaryTableProvider();
            return provider.GetById(id);
        }

        public void CreateDictionary(ZALNERA.SSO.Management.DAL.Models.DictionaryInfo info)
        {
            DictionaryTableProvider provider = new DictionaryTableProvider();
            provider.Add(info);
        }

        public void DeleteDictionary(int id)
        {
            DictionaryTableProvider provider = new DictionaryTableProvider();
            // The stub carries only ID, and every other field keeps its default value.
            provider.Delete(new ZALNERA.SSO.Management.DAL.Models.DictionaryInfo() { ID = id });
        }

        public List<DictionaryInfo> GetAll()
        {
            DictionaryTableProvider provider = new DictionaryTableProvider();
            return provider.GetAll();
        }

        public List<DictionaryInfo> GetDictionarysByType(string dictionaryType)
        {
            DictionaryTableProvider provider = new DictionaryTableProvider();
            // The type string is handed over unchanged, with no trimming or null check here.
            return provider.GetDictionarysByType(dictionaryType);
        }
    }
}
