/*
 * Checks SMS verification codes and temporary passwords kept per business code and user, using
 * VerifyCodeProvider both for storage and for the current time. A record is read and tested in a
 * fixed order: missing, expired, too many errors, mismatch. Each mismatch raises its error count,
 * so repeated wrong entries eventually block even the right one. TimeLeft reports the seconds
 * remaining of the send delay, and the other methods forward reads, updates and deletes to the
 * provider. One instance is shared through Instance.
 */
using System;
using System.Collections.Generic;

using ZALNERA.SSO.Management.DAL;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility;

namespace ZALNERA.SSO.Management.BLL
{
    /// <summary>
    /// 短信验证码
    /// </summary>
    public class VerifyCodeService
    {
        /// <summary>
        /// 静态锁对象
        /// </summary>
        private static object lockobj = new object();
        private static VerifyCodeService _instance = null;

        public static VerifyCodeService Instance
        {
            get
            {
                lock (lockobj)
                {
                    if (_instance == null)
                    {
                        _instance = new VerifyCodeService();
                    }
                }
                return _instance;
            }
        }

        private VerifyCodeService()
        {
        }

        public VerifyCodeInfo Get(int bizCode, string userID)
        {
            return VerifyCodeProvider.Instance.Get(bizCode, userID);
        }

        public VerifyCodeInfo Get(int bizCode, string userID, DateTime createTime)
        {
            return VerifyCodeProvider.Instance.Get(bizCode, userID, createTime);
        }
        public int Delete(int bizCode, string userID)
        {
            return VerifyCodeProvider.Instance.Delete(bizCode, userID);
        }

        /// <summary>
        /// Returns 0 when there is no record or the send delay has passed, -1 when the record has
        /// reached the error limit, and otherwise the seconds left. With CreateTime 10:00:00, a
        /// 60-second delay and currentDate 10:00:45, the result is 15.
        /// </summary>
        public int TimeLeft(int bizCode, string userID, DateTime currentDate)
        {
            int timeLeft = 0;
            VerifyCodeInfo entityInfo = VerifyCodeProvider.Instance.Get(bizCode, userID, currentDate);
            if (entityInfo == null) return timeLeft;
            // The error limit is tested first, so a locked record reports -1 even while the send
            // delay is still running.
            if (entityInfo.ErrorCount >= ConfigSettings.SMS_ErrorCount)
            {
                timeLeft = -1;
            }
            else
            {
                int delayedSend = ConfigSettings.SMS_DelayedSendTimeOut;//延时发送时间(秒)
                if (entityInfo.CreateTime.AddSeconds(delayedSend) > currentDate)
                {
                    TimeSpan timeSpan = entityInfo.CreateTime.AddSeconds(delayedSend) - currentDate;
                    // Convert.ToInt32 rounds to the nearest whole second, with halves going to the
                    // even number, so 14.5 seconds gives 14.
                    timeLeft = Convert.ToInt32(timeSpan.TotalSeconds);
                }
            }
            return timeLeft;
        }

        /// <summary>
        /// Builds a record from the given values without setting ErrorCount, then hands it to the
        /// provider's Update.
        /// </summary>
        public void UpDate(int bizCode, string userID, string serialNo, string verifyCode, DateTime createTime, DateTime expireTime)
        {
            var info = new VerifyCodeInfo
                {
                    BizCode = bizCode,
                    UserID = userID,
                    SerialNo = serialNo,
                    VerifyCode = verifyCode,
                    CreateTime = createTime,
                    ExpireTime = expireTime
                };
            VerifyCodeProvider.Instance.Update(info);
        }

        public void UpDate(VerifyCodeInfo entityInfo)
        {
            VerifyCodeProvider.Instance.Update(entityInfo);
        }

        public bool VerifyCode(int bizCode, string userID, string verifyCode, out string message)
        {
            if (String.IsNullOrEmpty(userID))
            {
                message = "用户名为空";
                return false;
            }

            if (String.IsNullOrEmpty(verifyCode))
            {
                message = "短信验证码为空";
                return false;
            }

            // Expiry is judged against the provider's clock, so the stored ExpireTime and the
            // current time come from one source.
            DateTime dateCurrent = Instance.GetCurrent();
            VerifyCodeInfo entityInfo = VerifyCodeProvider.Instance.Get(bizCode, userID);
            if (entityInfo == null)
            {
                message = "短信验证码不存在，请发送短信验证码";
                return false;
            }

            if (entityInfo.ExpireTime < dateCurrent)
            {
                message = "短信验证码已经过期，请重新发送短信验证码。";
                return false;
            }

            // The error limit is checked before comparing, so once it is reached even a correct
            // code is refused. Expiry is checked earlier, so an expired record reports expiry
            // rather than the limit.
            if (entityInfo.ErrorCount >= ConfigSettings.SMS_ErrorCount)
            {
                message = "今天发送短信验证码次数已经超过规定次数，请联系集团管理员或于次日再试。";
                return false;
            }

            // Comparison ignores case under the current culture; a correct code leaves the error
            // count unchanged.
            if (entityInfo.VerifyCode.Equals(verifyCode, StringComparison.CurrentCultureIgnoreCase))
            {//短信验证码验证成功
                message = "OK。";
                return true;
            }
            // Each wrong code raises the stored error count through the provider, moving the
            // record toward the SMS_ErrorCount limit.
            VerifyCodeProvider.Instance.AddErrorCount(bizCode, userID);
            message = "短信验证码错误，请重新输入。";
            return false;
        }

        /// <summary>
        /// Uses the same checks, in the same order, as VerifyCode against the record for bizCode
        /// and userID. Wrong temporary passwords and wrong codes therefore share one error count
        /// when the business code matches.
        /// </summary>
        public bool VerifyCodeTemporaryPassword(int bizCode, string userID, string TemporaryPassword, out string message)
        {
            if (String.IsNullOrEmpty(userID))
            {
                message = "用户名为空";
                return false;
            }

            if (String.IsNullOrEmpty(TemporaryPassword))
            {
                message = "密码为空";
                return false;
            }

            DateTime dateCurrent = Instance.GetCurrent();
            VerifyCodeInfo entityInfo = VerifyCodeProvider.Instance.Get(bizCode, userID);
            if (entityInfo == null)
            {
                message = "临时密码不存在，请发送临时密码";
                return false;
            }

            if (entityInfo.ExpireTime < dateCurrent)
            {
                message = "临时密码已经过期，请重新发送临时密码。";
                return false;
            }

            if (entityInfo.ErrorCount >= ConfigSettings.SMS_ErrorCount)
            {
                message = "今天发送短信临时密码次数已经超过规定次数，请联系集团管理员或于次日再试。";
                return false;
            }

            if (entityInfo.VerifyCode.Equals(TemporaryPassword, StringComparison.CurrentCultureIgnoreCase))
            {//临时密码验证成功
                message = "OK。";
                return true;
            }
            VerifyCodeProvider.Instance.AddErrorCount(bizCode, userID);
            message = "临时密码错误，请重新输入。";
            return false;
        }

        /// <summary>
        /// 获取短信验证码信息
        /// </summary>
        /// <param name="userID">手机号</param>
        /// <param name="bizCode">应用类型</param>
        /// <param name="errorCount">错误次数</param>
        /// <param name="orderBy">排序字段</param>
        /// <param name="asc">排序方式</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="pageSize">每页行数</param>
        /// <param name="recordCount">总记录数</param>
        /// <returns></returns>
        public List<VerifyCodeInfo> GetAll(string userID, int bizCode, int errorCount, string orderBy, bool asc, int pageIndex, int pageSize, out int recordCount)
        {
            // pageIndex and pageSize are used as given; recordCount is set by the provider.
            return VerifyCodeProvider.Instance.GetAll(userID, bizCode, errorCount, orderBy, asc, pageIndex, pageSize, out recordCount);
        }

        public int UpDateErrorCount(int bizCode, string userID, int errorCount)
        {
            // Forwards the new errorCount to the provider and returns its result.
            return VerifyCodeProvider.Instance.UpDateErrorCount(bizCode, userID, errorCount);
        }

        /// <summary>
        /// 获取日期
        /// </summary>
        /// <returns></returns>
        public DateTime GetCurrent()
        {
            // Supplies the time source that VerifyCode and VerifyCodeTemporaryPassword use for
            // their expiry checks.
            return VerifyCodeProvider.Instance.GetCurrent();
        }
    }
}
