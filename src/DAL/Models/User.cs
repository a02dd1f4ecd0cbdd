/*
 * Holds one Users row as UserProvider.Map reads it: keys, contact fields, password data and
 * account flags.
 */
using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class User
    {
        public string UserID { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// AuthInfoProvider joins on OrgID and PositionID to find systems granted through
        /// organisation or position.
        /// </summary>
        public long OrgID { get; set; }
        public int PositionID { get; set; }
        public string Mobil { get; set; }
        public string Email { get; set; }
        public string RTXNo { get; set; }
        public string Password { get; set; }
        public string Password2 { get; set; }
        public DateTime PwdLastSet { get; set; }
        public DateTime PwdExpires { get; set; }
        public int UserAccountControl { get; set; }
        public bool UserMustChangePasswordOnNextLogon { get; set; }
    }
}
