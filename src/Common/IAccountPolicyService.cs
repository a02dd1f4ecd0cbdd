namespace ZALNERA.SSO.Management.Common
{
    public interface IAccountPolicyService
    {
        /// <summary>
        /// Maximum password age in days.
        /// </summary>
        int MaxPwdAge { get; set; }
    }
}
