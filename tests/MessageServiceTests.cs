/*
 * Tests MessageService sending verification codes and temporary passwords over SMS, RTX and mail.
 * RTX and mail go to the RtxServer and SmtpSink listeners from Stubs on the configured ports, and
 * SMS goes to a gateway database whose Messages table is read back. Each test clears VerifyCode,
 * the msg users and Messages, then stores msg1 with every contact, msg2 without a mobile and msg3
 * with none. The listeners are opened for each test and closed in Dispose, so each assertion sees
 * only what that test sent.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using Stubs;
using Xunit;
using ZALNERA.SSO.Management.BLL;
using ZALNERA.SSO.Management.DAL;
using ZALNERA.SSO.Management.DAL.Providers;

namespace Security.Tests
{
    public class MessageServiceTests : IDisposable
    {
        private readonly MessageService service = MessageService.Instance;
        /// <summary>
        /// The RTX listener's port is the second colon-separated part of the RTXdomain setting.
        /// </summary>
        private readonly RtxServer rtx = new RtxServer(int.Parse(ConfigurationManager.AppSettings["RTXdomain"].Split(':')[1]));
        private readonly SmtpSink smtp = new SmtpSink(int.Parse(ConfigurationManager.AppSettings["MailPort"]));

        public MessageServiceTests()
        {
            TestDb.Execute("DELETE FROM VerifyCode");
            TestDb.Execute("DELETE FROM Users WHERE UserID LIKE 'msg%'");
            TestDb.Execute("INSERT INTO Users (UserID, Mobil, Email, RTXNo) VALUES ('msg1', '13800000001', 'msg1@example.com', 'rtx1'),"
                + " ('msg2', '', 'msg2@example.com', 'rtx2'), ('msg3', NULL, NULL, NULL)");
            Sms("DELETE FROM Messages");
        }

        public void Dispose()
        {
            rtx.Dispose();
            smtp.Dispose();
        }

        /// <summary>
        /// Runs one statement on the SMS gateway database and returns the first column of the first
        /// row when it is a string, otherwise null; the tests read null as no message written.
        /// </summary>
        private static string Sms(string sql)
        {
            using (var db = new DataConnection(ProviderBase.ConnectionName, ConfigurationManager.AppSettings["SMSConnectionString"]))
            {
                return db.CreateTextCommand(sql).ExecuteScalar() as string;
            }
        }

        /// <summary>
        /// The body of the one mail the sink received, decoded from Base64.
        /// </summary>
        private string MailBody()
        {
            string mail = smtp.Messages.Single();
            // The headers end at the first blank line, and the trimmed rest is the body.
            return Encoding.UTF8.GetString(Convert.FromBase64String(mail.Substring(mail.IndexOf("\r\n\r\n")).Trim()));
        }

        [Fact]
        public void SendSMSConfirmCodeStoresTheCodeAndSendsItByRtxAndSms()
        {
            // The first argument selects the kind of code; these tests pass 1 for confirmation
            // codes and 2 for temporary passwords.
            var result = service.SendSMSConfirmCode(1, "msg1");

            Assert.True(result.Success);
            var code = (VerifyCodeInfo)result.Data;
            Assert.Matches("^[0-9]{6}$", code.VerifyCode);
            // A four-character SerialNo comes back beside the six-digit code.
            Assert.Equal(4, code.SerialNo.Length);
            Assert.Equal(code.VerifyCode, VerifyCodeService.Instance.Get(1, "msg1").VerifyCode);
            var notice = Assert.Single(rtx.Received);
            Assert.Equal("rtx1", notice["receiver"]);
            Assert.Contains("短信验证码：" + code.VerifyCode, notice["msg"]);
            Assert.Contains(code.VerifyCode, Sms("SELECT Message FROM Messages WHERE Target = '13800000001'"));
        }

        [Fact]
        public void SendSMSConfirmCodeRefusesAnUnknownUserAndStoresTheCodeWithoutMobile()
        {
            Assert.Equal("用户在系统中不存在", service.SendSMSConfirmCode(1, "nobody").Message);

            var result = service.SendSMSConfirmCode(1, "msg2");
            // msg2 has an empty mobile, so the send fails, yet a code is still stored and no SMS
            // row is written.
            Assert.False(result.Success);
            Assert.NotNull(VerifyCodeService.Instance.Get(1, "msg2"));
            Assert.Null(Sms("SELECT Message FROM Messages"));
        }

        [Fact]
        public void BothSendsWaitOutTheWholeResendDelay()
        {
            // With a stored time 30 seconds ahead and the delay counted 60 seconds past it, about
            // 90 seconds remain, less the time the test takes; hence the range 85 to 90.
            VerifyCodeServiceTests.Insert("msg1", "111111", DateTime.Now.AddSeconds(30));
            string password;

            var code = service.SendSMSConfirmCode(1, "msg1");
            var temporary = service.SendSMSTemporaryPassword(1, "msg1", "1", out password);

            Assert.False(code.Success);
            Assert.InRange(int.Parse((string)code.Data), 85, 90);
            Assert.Equal("请间隔 " + code.Data + " 秒后再次发送", code.Message);
            Assert.InRange(int.Parse((string)temporary.Data), 85, 90);
            Assert.Null(Sms("SELECT Message FROM Messages"));
        }

        [Fact]
        public void BothSendsStopAtTheErrorLimit()
        {
            // The stored time is 61 seconds back, so the delay has passed and the count of 3 given
            // last is what stops both sends.
            VerifyCodeServiceTests.Insert("msg1", "111111", DateTime.Now.AddSeconds(-61), 3);
            string password;

            Assert.Equal("已经超过当日短信验证码发送次数，请联系管理员处理。", service.SendSMSConfirmCode(1, "msg1").Message);
            Assert.Equal("已经超过当日连续次数，请联系管理员处理。", service.SendSMSTemporaryPassword(1, "msg1", "1", out password).Message);
            // The refused sends leave the stored code unchanged.
            Assert.Equal("111111", VerifyCodeService.Instance.Get(1, "msg1").VerifyCode);
        }

        [Fact]
        public void SendSMSTemporaryPasswordSendsOnEveryChannelListed()
        {
            string password;
            // Channels 1, 2 and 3 are SMS, RTX and mail, as the checks on each sink below show.
            var result = service.SendSMSTemporaryPassword(2, "msg1", "1,2,3", out password);

            Assert.True(result.Success);
            Assert.Equal(password, VerifyCodeService.Instance.Get(2, "msg1").VerifyCode);
            Assert.Contains(password, Sms("SELECT Message FROM Messages WHERE Target = '13800000001'"));
            var notice = Assert.Single(rtx.Received);
            Assert.Equal("示例科技登录系统临时密码", notice["title"]);
            Assert.Contains(password, notice["msg"]);
            Assert.Contains("To: msg1@example.com", smtp.Messages.Single());
            Assert.Contains(password, MailBody());
        }

        [Fact]
        public void SendSMSTemporaryPasswordSucceedsWhenOneChannelDeliversAndStoresThePasswordEitherWay()
        {
            string password;
            // msg2 has mail but no mobile, so mail alone is enough for success, and the message
            // carries the SMS channel's reason.
            var oneEmpty = service.SendSMSTemporaryPassword(2, "msg2", "1,3", out password);

            Assert.True(oneEmpty.Success);
            Assert.Equal("手机号码为空", oneEmpty.Message);
            Assert.Contains(password, MailBody());

            // msg3 has neither contact, so both reasons are joined and the send fails, but the
            // password is still stored.
            var none = service.SendSMSTemporaryPassword(2, "msg3", "1,3", out password);
            Assert.False(none.Success);
            Assert.Equal("手机号码为空邮箱地址为空", none.Message);
            Assert.Equal(password, VerifyCodeService.Instance.Get(2, "msg3").VerifyCode);
        }

        [Fact]
        public void SendSMSWritesTheGatewaysRow()
        {
            Assert.True(service.SendSMS("13800000009", "测试 text"));

            Assert.Equal("测试 text", Sms("SELECT Message FROM Messages WHERE Target = '13800000009'"));
        }

        [Fact]
        public void SendRTXRunsRtxcmdWithTheArguments()
        {
            string output = Path.GetTempFileName();
            // RTXCMD_OUT names the file where the rtxcmd run writes its tab-separated arguments,
            // which is read back below.
            Environment.SetEnvironmentVariable("RTXCMD_OUT", output);

            Assert.True(service.SendRTX("rtx1", "标题 title", "消息 text"));

            // The arguments are receiver, title, 5000 and message.
            Assert.Equal("rtx1\t标题 title\t5000\t消息 text\n", File.ReadAllText(output));
            File.Delete(output);
        }

        [Fact]
        public void SendMailSendsTheMessage()
        {
            // SendMail is static and takes body, subject, then recipient.
            MessageService.SendMail("正文 body", "主题", "to@example.com");

            Assert.Contains("To: to@example.com", smtp.Messages.Single());
            Assert.Equal("正文 body", MailBody());
        }
    }
}
