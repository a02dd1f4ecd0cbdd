/*
 * Contract for dictionary entries keyed by integer ID: list all, fetch one, create, delete, and
 * list those of a given dictionary type.
 */
using System.Collections.Generic;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Management.DAL;

namespace ZALNERA.SSO.Management.BLL
{
    public interface IDictionaryService
    {
        IEnumerable<DictionaryInfo> GetDictionarys();
        DictionaryInfo GetDictionary(int id);
        void CreateDictionary(DictionaryInfo info);
        void DeleteDictionary(int id);
        List<DictionaryInfo> GetDictionarysByType(string dictionaryType);
    }
}
