/*
 * Holds a UserID with an EffectiveTime and an integer Deadline.
 */
using System;

namespace ZALNERA.SSO.Management.DAL.Models
{
    public class SMSVerifyCodeFailInfo
    {
        public string UserID { get; set; }
        public DateTime EffectiveTime { get; set; }
        public int Deadline { get; set; }
    }
}
