/*
 * A plain data holder for one VerifyCode row, filled by VerifyCodeProvider.Map and passed whole to
 * its Update.
 */
using System;

namespace ZALNERA.SSO.Management.DAL
{
    public class VerifyCodeInfo
    {
        public int BizCode { get; set; }
        public string UserID { get; set; }
        public string SerialNo { get; set; }
        public string VerifyCode { get; set; }
        public DateTime CreateTime { get; set; }
        public DateTime ExpireTime { get; set; }
        public int ErrorCount { get; set; }
    }
}
