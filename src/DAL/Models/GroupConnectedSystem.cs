namespace ZALNERA.SSO.Management.DAL.Models
{
    public class GroupConnectedSystem
    {
        public int GroupID { get; set; }
    }
}
