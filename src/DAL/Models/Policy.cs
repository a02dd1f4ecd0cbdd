/*
 * Plain data holder for a policy's ID, name and description.
 */
namespace ZALNERA.SSO.Management.DAL.Models
{
    public class Policy
    {
        public int PolicyID { get; set; }
        public string PolicyName { get; set; }
        public string Description { get; set; }
    }
}
