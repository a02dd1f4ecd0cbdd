using System;
using ZALNERA.SSO.Management.BLL;

namespace Example
{
    /// <summary>
    /// Sets the maximum password age when one is given, then reads it back from the database.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Stubs.SqlServerStandInFactory.Register();
            if (args.Length > 0)
            {
                AccountPolicyService.Instance.MaxPwdAge = int.Parse(args[0]);
            }
            Console.WriteLine("MaxPwdAge: " + AccountPolicyService.Instance.MaxPwdAge);
        }
    }
}
