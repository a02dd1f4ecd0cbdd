namespace ZALNERA.SSO.Management.DAL.Models
{
    public class AuthorizationObject
    {
        public string ObjectID { get; set; }
    }
}
