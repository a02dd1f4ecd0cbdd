/*
 * Declares no members of its own; all behaviour is inherited from ProviderBase.
 */
namespace ZALNERA.SSO.Management.DAL.Providers
{
    public class AccountPolicyProvider : ProviderBase
    {
    }
}
