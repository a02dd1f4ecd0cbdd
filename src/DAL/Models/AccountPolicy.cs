/*
 * Plain data holder for an integer ID and an integer maxPwdAge.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class AccountPolicy
    {
        public int ID { get; set; }
        public int maxPwdAge { get; set; }
    }
}
