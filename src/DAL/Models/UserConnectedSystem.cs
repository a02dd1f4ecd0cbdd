namespace ZALNERA.SSO.Management.DAL.Models
{
    public class UserConnectedSystem
    {
        public string UserID { get; set; }
    }
}
