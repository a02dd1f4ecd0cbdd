/*
 * One AuthInfo row; AuthInfoProvider.Add sets ID from the inserted identity.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class AuthInfo
    {
        public int ID { get; set; }
        public string UserID { get; set; }
        public string SystemCode { get; set; }
    }
}
