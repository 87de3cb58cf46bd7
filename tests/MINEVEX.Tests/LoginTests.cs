using System;
using MINEVEX.COT.Login;
using MINEVEX.Core.Properties;
using Xunit;

namespace MINEVEX.Tests
{
    [Collection("StandIn")]
    public class LoginTests
    {
        private readonly StandInFixture _standIn;

        public LoginTests(StandInFixture standIn)
        {
            _standIn = standIn;
            Settings.Default["loginBaseUrl"] = new Uri(standIn.BaseUri, "sso").ToString();
            Settings.Default["valkyrieBaseUrl"] = standIn.BaseUri.ToString();
        }

        private static LoginResults SignIn(string login, string password)
        {
            SecurityCamCredentials.Reset();
            return LoginHelper.Login(SecurityCamCredentials.SetCredentials(login, password, null)).Result;
        }

        [Fact]
        public void AnAccountSignsInAndWrongOnesGetTheirResults()
        {
            Assert.Equal(LoginResults.NoError, SignIn("user@example.org", "secret"));
            Assert.Equal(CheckAuthResults.SUCCESS_AUTHENTICATED, LoginHelper.CheckAuth(SecurityCamCredentials.Instance));
            Assert.Equal(LoginResults.AccountNotFound, SignIn("user@example.org", "wrong"));
            Assert.Equal(LoginResults.UserNotFound, SignIn("nobody@example.org", "secret"));

            Settings.Default["loginBaseUrl"] = new Uri(_standIn.BaseUri, "nothing-here").ToString();
            Assert.Equal(LoginResults.ERR_AUTHENTICATION, SignIn("user@example.org", "secret"));
        }

        [Fact]
        public void ALicenceIdIsRefusedWithTheServicesText()
        {
            var (valid, text) = LoginHelper.CheckCamLicenseID("ABCD-1234", "UFH", "1.0");

            Assert.False(valid);
            Assert.Equal("The licence ID is not valid.", text);
        }

        [Fact]
        public void AccountCredentialsComeBeforeALicenceAndResetClearsThem()
        {
            SecurityCamCredentials.Reset();
            var both = SecurityCamCredentials.SetCredentials("user@example.org", "secret", "LIC-1");
            Assert.Equal(("user@example.org", "secret", null, true), (both.Login, both.Password.ConvertToString(), both.LicenseID, both.CanApply));

            var licence = SecurityCamCredentials.SetCredentials("user@example.org", " ", "LIC-2");
            Assert.Equal(("LIC-2", true), (licence.LicenseID, licence.CanApply));
            Assert.Null(SecurityCamCredentials.SetCredentials("user@example.org", "secret", null).LicenseID);

            Assert.False(SecurityCamCredentials.SetCredentials(null, null, null).CanApply);
            SecurityCamCredentials.Reset();
            Assert.Equal((null, null, false), (SecurityCamCredentials.Instance.Login, SecurityCamCredentials.Instance.Password.ConvertToString(), SecurityCamCredentials.Instance.CanApply));
        }
    }
}
