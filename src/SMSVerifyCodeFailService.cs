/*
 * Holds one shared instance that forwards updates, deletes and paged listing of SMS verify-code
 * failure records to SMSVerifyCodeFailProvider.Instance. It also decides whether a user's record
 * is inside its active period.
 */
using System;
using System.Collections.Generic;
using ZALNERA.SSO.Utility;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;

namespace ZALNERA.SSO.Management.BLL
{
    public class SMSVerifyCodeFailService
    {
        #region 单一实例
        private static object lockobj = new object();
        private static SMSVerifyCodeFailService _instance = null;

        public static SMSVerifyCodeFailService Instance
        {
            get
            {
                lock (lockobj)
                {
                    if (_instance == null)
                    {
                        _instance = new SMSVerifyCodeFailService();
                    }
                }

                return _instance;
            }
        }
        #endregion

        private SMSVerifyCodeFailService()
        {
        }

        public void UpDate(SMSVerifyCodeFailInfo entityInfo)
        {
            SMSVerifyCodeFailProvider.Instance.Update(entityInfo);
        }

        public void Delete(SMSVerifyCodeFailInfo entityInfo)
        {
            SMSVerifyCodeFailProvider.Instance.Delete(entityInfo);
        }

        /// <summary>
        /// Returns true only when now lies between EffectiveTime and EffectiveTime plus Deadline
        /// days; otherwise message names the check that failed. Example: EffectiveTime two days ago
        /// with Deadline 3 ends a day from now, giving true, while Deadline 1 ended a day ago,
        /// giving false. A null or empty userID throws before any lookup.
        /// </summary>
        public bool IsExistDeadline(string userID, out string message)
        {
            if (string.IsNullOrEmpty(userID))
            {
                throw new System.ArgumentNullException("参数 userID 为空");
            }
            SMSVerifyCodeFailInfo verifyCodeFail = SMSVerifyCodeFailProvider.Instance.GetById(userID);
            if (verifyCodeFail == null)
            {
                message = "不存在";
                return false;
            }
            if (verifyCodeFail.EffectiveTime > DateTime.Now)
            {
                message = "还没有到生效时间";
                return false;
            }
            // Both ends of the period count as inside, since only strictly earlier or later times
            // fail.
            if (verifyCodeFail.EffectiveTime.AddDays(verifyCodeFail.Deadline) < DateTime.Now)
            {
                message = "截止时间已经过期。";
                return false;
            }
            message = "OK。";
            return true;
        }
        public List<SMSVerifyCodeFailInfo> GetAll(string userID, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            // recordCount is filled by the provider, which also applies the paging and ordering.
            return SMSVerifyCodeFailProvider.Instance.GetAll(userID, orderBy, asc, pageIndex, pageSize, out recordCount);
        }
    }
}
