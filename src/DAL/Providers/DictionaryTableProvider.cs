/*
 * Reads and writes rows of [DictionaryTable], entries grouped by a type and each holding a name
 * and a value. Each method runs one statement through the ProviderBase helpers, which open a
 * connection per call, and every read turns rows into DictionaryInfo through Map.
 */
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
            return Query("SELECT * FROM [DictionaryTable] ORDER BY [DictionaryType], [ID]", Map);
        }

        public DictionaryInfo GetById(int id)
        {
            return QueryOne("SELECT * FROM [DictionaryTable] WHERE [ID] = @ID", Map, "@ID", id);
        }

        public void Add(DictionaryInfo info)
        {
            // SCOPE_IDENTITY() returns the new identity in the same batch as a decimal, so it is
            // converted and written back to info.ID.
            info.ID = Convert.ToInt32(Scalar("INSERT INTO [DictionaryTable] ([DictionaryType], [DictionaryName], [DictionaryValue])"
                + " VALUES (@DictionaryType, @DictionaryName, @DictionaryValue); SELECT SCOPE_IDENTITY()",
                "@DictionaryType", info.DictionaryType, "@DictionaryName", info.DictionaryName, "@DictionaryValue", info.DictionaryValue));
        }

        public void Delete(DictionaryInfo info)
        {
            Execute("DELETE FROM [DictionaryTable] WHERE [ID] = @ID", "@ID", info.ID);
        }

        public List<DictionaryInfo> GetDictionarysByType(string dictionaryType)
        {
            // Entries of one type in ID order; a type with no entries gives an empty list.
            return Query("SELECT * FROM [DictionaryTable] WHERE [DictionaryType] = @DictionaryType ORDER BY [ID]", Map, "@DictionaryType", dictionaryType);
        }

        /// <summary>
        /// A NULL text column becomes "" and a NULL ID becomes 0.
        /// </summary>
        private static DictionaryInfo Map(IDataRecord r)
        {
            return new DictionaryInfo
            {
                ID = Value<int>(r["ID"]),
                DictionaryType = Text(r["DictionaryType"]),
                DictionaryName = Text(r["DictionaryName"]),
                DictionaryValue = Text(r["DictionaryValue"])
            };
        }
    }
}
