/*
 * Pairs a UserID with an integer ExceptionType; no other members.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class PwdRuleException
    {
        public string UserID { get; set; }
        public int ExceptionType { get; set; }
    }
}
