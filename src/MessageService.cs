/*
 * Sends one-time codes and temporary passwords to a user over SMS, RTX and mail, and saves each
 * issued value as a VerifyCodeInfo through VerifyCodeService. When an earlier record exists for
 * the bizCode and user, both sending methods first refuse while it is younger than
 * SMS_DelayedSendTimeOut seconds or its ErrorCount has reached SMS_ErrorCount. Otherwise they load
 * the user, build the text, send it, and save the record with fresh create and expiry times. SMS
 * sending only inserts a row through MessagesProvider into the database named by
 * SMSConnectionString.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Configuration;
using ZALNERA.SSO.Utility;
using ZALNERA.SSO.Utility.Helpers;
using ZALNERA.SSO.Management.DAL;
using ZALNERA.SSO.Management.DAL.Models;
using ZALNERA.SSO.Management.DAL.Providers;
using ZALNERA.SSO.Utility.Http;

namespace ZALNERA.SSO.Management.BLL
{
    public class MessageService
    {
        #region 单一实例

        /// <summary>
        /// This guards creation of the one shared instance, and every read of Instance takes the
        /// lock, not only the first.
        /// </summary>
        private static object lockobj = new object();
        private static MessageService _instance = null;

        public static MessageService Instance
        {
            get
            {
                lock (lockobj)
                {
                    if (_instance == null)
                    {
                        _instance = new MessageService();
                    }
                }

                return _instance;
            }
        }
        #endregion

        private MessageService()
        {
            // This registers the code-page encodings so that Encoding.GetEncoding("GB2312") in
            // SendSMSTemporaryPassword resolves; on .NET Core that encoding is otherwise
            // unavailable. Being in the private constructor, it runs once, when Instance is first
            // read.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// On every refusal it returns Success false with Data as a string: the seconds to wait,
        /// the ErrorCount, or "0". Data is the saved VerifyCodeInfo only when an SMS row was
        /// queued.
        /// </summary>
        public ResultData<object> SendSMSConfirmCode(int bizCode, string userID)
        {
            ResultData<object> resultData = new ResultData<object>();
            DateTime createTime = DateTime.Now;
            // createTime is taken once and reused for the lookup, the stored CreateTime and the
            // expiry, so all three agree.
            VerifyCodeInfo verifyCode = VerifyCodeService.Instance.Get(bizCode, userID, createTime);
            //处理延迟发送时间
            if (verifyCode != null)
            {
                int delayedSendTimeOut = ConfigSettings.SMS_DelayedSendTimeOut;

                // Example: with a delay of 60 and a code created 45.3 seconds ago, 14.7 seconds
                // are left, reported as 15.
                if (verifyCode.CreateTime.AddSeconds(delayedSendTimeOut) > DateTime.Now)
                {
                    // The message and Data give the whole seconds left, rounded up.
                    TimeSpan timeLeft = verifyCode.CreateTime.AddSeconds(delayedSendTimeOut) - DateTime.Now;
                    // DateTime.Now is read again above, so this check keeps a result of zero or
                    // less, reached between the two reads, from being reported.
                    if (timeLeft.TotalSeconds > 0)
                    {
                        resultData.Success = false;
                        int secondsLeft = (int)Math.Ceiling(timeLeft.TotalSeconds);
                        resultData.Message = string.Format("请间隔 {0} 秒后再次发送", secondsLeft);
                        resultData.Data = secondsLeft.ToString();
                        return resultData;
                    }
                }

                // This is checked only when an earlier record exists. This method never changes
                // the counter, and the record saved below keeps its existing ErrorCount.
                if (verifyCode.ErrorCount >= ConfigSettings.SMS_ErrorCount)
                {
                    resultData.Success = false;
                    resultData.Message = string.Format("已经超过当日短信验证码发送次数，请联系管理员处理。");
                    resultData.Data = verifyCode.ErrorCount.ToString();
                    return resultData;
                }
            }

            //读取用户资料
            UserProvider userProvider = new UserProvider();
            User userInfo = userProvider.GetById(userID);
            // A record whose UserID is empty also counts as missing.
            if (userInfo == null || string.IsNullOrEmpty(userInfo.UserID))
            {
                resultData.Success = false;
                resultData.Message = string.Format("用户在系统中不存在");
                resultData.Data = "0";
                return resultData;
            }

            //默认编码和验证码
            string serialNo = WebUtils.GenerateNumLetter(4).ToUpper();
            string validateCode = WebUtils.GenerateNum(6);

            DateTime expireTime = createTime.AddMinutes(ConfigSettings.SMS_ExpireTimeOut);

            // bizCode 2 and 3 give the same label, and any other value gives the second label; the
            // expiry is printed to the minute.
            string message = string.Format("【{3}提醒】短信验证码：{1}，（序号：{0}），有效期至{2:yyyy年MM月dd日HH时mm分}，如非您本人操作，请联系信息管理中心，本消息请勿回复。"
                , serialNo
                , validateCode
                , expireTime
                , bizCode == 2 ? "修改密码" : bizCode == 3 ? "修改密码" : "重置密码"
              );

            //发送消息
            try
            {
                // Delivery through WebUtils.SendRTX is best-effort: any exception is dropped, and
                // the code is still stored and sent on to the phone.
                WebUtils.SendRTX("修改密码提醒", message, userInfo.RTXNo);
            }
            catch
            {
            }

            // An existing record is overwritten in place, keeping its ErrorCount and any field not
            // set below; only a first request creates a new one.
            if (verifyCode == null)
            {
                verifyCode = new VerifyCodeInfo();
            }
            verifyCode.BizCode = bizCode;
            verifyCode.UserID = userID;
            verifyCode.SerialNo = serialNo;
            verifyCode.VerifyCode = validateCode;
            verifyCode.CreateTime = createTime;
            verifyCode.ExpireTime = expireTime;
            VerifyCodeService.Instance.UpDate(verifyCode);

            // A null or empty number still leaves the code stored and sent by RTX, but Success is
            // false.
            string mobile = (userInfo.Mobil ?? "").Trim();
            if (string.IsNullOrEmpty(mobile))
            {
                resultData.Success = false;
                resultData.Message = "已发送至RTX。" + string.Format("手机号码为空，未发送至手机");
                resultData.Data = "0";
                return resultData;
            }
            // SendSMS exceptions are not caught here, so a failing insert throws after the code
            // has already been saved.
            SendSMS(mobile, message);
            resultData.Success = true;
            resultData.Data = verifyCode;
            resultData.Message = "验证码已发送";
            return resultData;
        }
        public ResultData<object> SendSMSTemporaryPassword(int bizCode, string userID, string t, out string TemporaryPassword)
        {
            // This is generated first, so the out value is set on every return path, including
            // refusals, though it is saved only when the method reaches the end.
            TemporaryPassword = WebUtils.GenerateNumLetter(6).ToUpper();

            ResultData<object> resultData = new ResultData<object>();
            DateTime createTime = DateTime.Now;
            VerifyCodeInfo verifyCode = VerifyCodeService.Instance.Get(bizCode, userID, createTime);
            //处理延迟发送时间
            if (verifyCode != null)
            {
                int delayedSendTimeOut = ConfigSettings.SMS_DelayedSendTimeOut;

                if (verifyCode.CreateTime.AddSeconds(delayedSendTimeOut) > DateTime.Now)
                {
                    TimeSpan timeLeft = verifyCode.CreateTime.AddSeconds(delayedSendTimeOut) - DateTime.Now;
                    if (timeLeft.TotalSeconds > 0)
                    {
                        resultData.Success = false;
                        int secondsLeft = (int)Math.Ceiling(timeLeft.TotalSeconds);
                        resultData.Message = string.Format("请间隔 {0} 秒后再次发送", secondsLeft);
                        resultData.Data = secondsLeft.ToString();
                        return resultData;
                    }
                }

                if (verifyCode.ErrorCount >= ConfigSettings.SMS_ErrorCount)
                {
                    resultData.Success = false;
                    resultData.Message = string.Format("已经超过当日连续次数，请联系管理员处理。");
                    resultData.Data = verifyCode.ErrorCount.ToString();
                    return resultData;
                }
            }
            //读取用户资料
            UserProvider userProvider = new UserProvider();
            User userInfo = userProvider.GetById(userID);
            if (userInfo == null || string.IsNullOrEmpty(userInfo.UserID))
            {
                resultData.Success = false;
                resultData.Message = string.Format("用户在系统中不存在");
                resultData.Data = "0";
                return resultData;
            }
            string mobile = (userInfo.Mobil ?? "").Trim();
            DateTime expireTime = createTime.AddMinutes(ConfigSettings.SMS_ExpireTimeOut);
            //定义消息发送方式
            string[] sendType = t.Split(',');
            bool smsSend = false;
            bool rtxSend = false;
            bool mailSend = false;
            foreach (string s in sendType)
            {
                if (s == "1")//手机
                {
                    if (string.IsNullOrEmpty(mobile))
                    {
                        resultData.Success = false;
                        // Failure notes are appended with no separator, so several failures run
                        // together in Message.
                        resultData.Message += string.Format("手机号码为空");
                        resultData.Data = "0";

                    }
                    else
                    {
                        string message = string.Format("【临时登录密码提醒】临时密码：{0}，有效期至{1:yyyy年MM月dd日HH时mm分ss秒}，本消息请勿回复。如非您本人操作，请及时联系技术"
                            , TemporaryPassword
                            , expireTime
                          );
                        try
                        {
                            // SendSMS only inserts a row, so smsSend means the row was queued.
                            SendSMS(mobile, message);
                            smsSend = true;
                        }
                        catch
                        {
                            resultData.Success = false;
                            resultData.Message += string.Format("手机发送失败");
                            resultData.Data = "0";
                        }
                    }
                }
                else if (s == "2")//RTX
                {
                    string message = string.Format("您临时登录密码：{0}，有效期至{1:yyyy年MM月dd日HH时mm分}。如非本人操作，请及时联系IT部"
                            , TemporaryPassword
                            , expireTime
                             );
                    try
                    {
                        // The title and message are URL-encoded as GB2312, and the receiver is
                        // sent as is; any exception thrown by the post counts as a failed RTX
                        // send.
                        SyncHttp.HttpPost("http://" + ConfigSettings.GetAppSetting("RTXdomain") + "/sendnotify.cgi",
                            "title=" + HttpUtility.UrlEncode("示例科技登录系统临时密码", Encoding.GetEncoding("GB2312"))
                            + "&msg=" + HttpUtility.UrlEncode(message, Encoding.GetEncoding("GB2312"))
                            + "&receiver=" + userInfo.RTXNo
                            + "&delaytime=15000");
                        rtxSend = true;
                    }
                    catch
                    {
                        resultData.Success = false;
                        resultData.Message += string.Format("RTX发送失败");
                        resultData.Data = "0";
                    }
                }
                else if (s == "3")//邮箱
                {
                    if (!String.IsNullOrEmpty(userInfo.Email))
                    {
                        string message = string.Format("临时登录密码：{0}，有效期至{1:yyyy年MM月dd日HH时mm分ss秒}。如非您本人操作，请及时联系技术"
                            , TemporaryPassword
                            , expireTime
                            );
                        try
                        {
                            SendMail(message, "临时登录密码", userInfo.Email);
                            mailSend = true;
                        }
                        catch
                        {
                            resultData.Success = false;
                            resultData.Message += string.Format("邮件发送失败");
                            resultData.Data = "0";
                        }
                    }
                    else
                    {
                        resultData.Success = false;
                        resultData.Message += string.Format("邮箱地址为空");
                        resultData.Data = "0";
                    }
                }
            }
            // The record is saved whether or not any channel succeeded, with a new serial and the
            // temporary password as VerifyCode. A later request within the delay window is
            // therefore refused even after a total failure.
            if (verifyCode == null)
            {
                verifyCode = new VerifyCodeInfo();
            }
            verifyCode.BizCode = bizCode;
            verifyCode.UserID = userID;
            verifyCode.SerialNo = WebUtils.GenerateNumLetter(4).ToUpper();
            verifyCode.VerifyCode = TemporaryPassword;
            verifyCode.CreateTime = createTime;
            verifyCode.ExpireTime = expireTime;
            VerifyCodeService.Instance.UpDate(verifyCode);

            // One delivered channel is enough for Success true, even if Message also lists
            // failures on others; Data is then replaced by the saved record.
            if (smsSend || rtxSend || mailSend)
            {
                resultData.Success = true;
            }
            else
            {
                resultData.Success = false;
            }
            resultData.Data = verifyCode;
            return resultData;
        }

        /// <summary>
        /// 对字符串进行UNICODE编码
        /// </summary>
        /// <param name="srcText">要进行编码的字符串</param>
        /// <returns>已经编码后的字符串</returns>
        String StringToUnicode(String srcText)
        {
            String outText = "";
            char[] charText = srcText.ToCharArray();

            for (int i = 0; i < charText.Length; i++)
            {
                byte[] buffer = Encoding.Unicode.GetBytes(charText[i].ToString());

                string strChar = "\\u" + buffer[1].ToString("X2") + buffer[0].ToString("X2");
                outText += strChar;
            }
            return outText;
        }

        public bool SendSMS(string target, string message)
        {
            //调用sm务维护表 到sms 
            MessagesProvider provider = new MessagesProvider();
            // It returns true once the insert returns; a missing SMSConnectionString setting
            // throws a NullReferenceException at ToString.
            provider.Add(target, message,  ConfigurationManager.AppSettings["SMSConnectionString"].ToString());
            return true;
        }

        public bool SendRTX(string rtx, string title, string message)
        {
            //调用控制台 
            string consoleAppPath = ConfigurationManager.AppSettings["ConsoleAppPath"].ToString();

            // Base64 output has no spaces, so each value stays one space-separated argument on the
            // command line whatever text it holds.
            string base64Rtx = Convert.ToBase64String(Encoding.UTF8.GetBytes(rtx));
            string base64Title = Convert.ToBase64String(Encoding.UTF8.GetBytes(title));
            int delay = 5000;
            string base64Message = Convert.ToBase64String(Encoding.UTF8.GetBytes(message));

            // consoleAppPath is joined directly to RTXCMD, so the setting needs its trailing path
            // separator; true is returned unless ExeCommand throws.
            string commandLine = consoleAppPath + "RTXCMD /base64 /sendNotify " + base64Rtx + " " + base64Title + " " + delay + " " + base64Message;
            WebUtils.ExeCommand(commandLine);
            return true;
        }



        /// <summary>
        /// Send a mail message.
        /// </summary>
        /// <param name="body">Body contents.</param>
        /// <param name="subject">Subject of the message.</param>
        /// <param name="mailReceiver">Email recipient address(multiple using ",").</param>        
        public static void SendMail(string body, string subject, string mailReceiver)
        {
            // The same MailServerUserName setting serves as both sender address and login name.
            string from = ConfigSettings.GetAppSetting("MailServerUserName");
            MailHelper mailHandle = new MailHelper();
            mailHandle.Body = body;
            mailHandle.From = from;
            mailHandle.FromName = "示例科技信息管理中心";
            mailHandle.Subject = subject;

            mailHandle.MailServerPassWord = ConfigSettings.GetAppSetting("MailServerPassWord");
            mailHandle.MailServerUserName = from;

            // mailReceiver goes in as a single array entry and is not split here.
            mailHandle.AddRecipient(new string[] { mailReceiver });
            mailHandle.MailDomain = ConfigSettings.GetAppSetting("MailSmtpDomain");
            int mailPort;
            string mailport = ConfigSettings.GetAppSetting("MailPort");
            // A missing or invalid MailPort keeps the default of 25.
            if (!int.TryParse(mailport, out mailPort))
            {
                mailPort = 25;
            }
            mailHandle.MailDomainPort = mailPort;
            mailHandle.Html = true;
            // Exceptions from Send reach the caller, and SendSMSTemporaryPassword catches them as
            // a failed mail.
            mailHandle.Send();
        }
    }
}
