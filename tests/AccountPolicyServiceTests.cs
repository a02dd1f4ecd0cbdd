using Xunit;
using ZALNERA.SSO.Management.BLL;

namespace Security.Tests
{
    public class AccountPolicyServiceTests
    {
        public AccountPolicyServiceTests()
        {
            TestDb.Execute("DELETE FROM TP_AccountPolicy");
        }

        [Fact]
        public void MaxPwdAgeDefaultsTo180WhenTheTableIsEmpty()
        {
            Assert.Equal(180, new AccountPolicyService().MaxPwdAge);
        }

        [Fact]
        public void SettingMaxPwdAgeInsertsOneRowThenUpdatesIt()
        {
            new AccountPolicyService().MaxPwdAge = 90;
            Assert.Equal(90, new AccountPolicyService().MaxPwdAge);

            new AccountPolicyService().MaxPwdAge = 60;
            Assert.Equal(1, TestDb.Scalar("SELECT COUNT(*) FROM TP_AccountPolicy"));
            Assert.Equal(60, new AccountPolicyService().MaxPwdAge);
        }
    }
}
