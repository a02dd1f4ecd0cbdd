/*
 * Plain data holder for an ID plus a dictionary entry's type, name and value.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class DictionaryInfo
    {
        public int ID { get; set; }
        public string DictionaryType { get; set; }
        public string DictionaryName { get; set; }
        public string DictionaryValue { get; set; }
    }
}
