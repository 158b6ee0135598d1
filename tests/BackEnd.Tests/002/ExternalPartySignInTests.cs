using BL.Credentials;
using BL.Credentials.ExternalParty;
using BL.Credentials.PasswordPolicy;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Exceptions.ExternalParty;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Security;
using ElraRa.Infrastructure.SystemParameters;
using ElraRa.Infrastructure.Utilities;
using Xunit;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// Sign-in at the outside parties, their services being HTTP listeners on 127.0.0.1 named in the settings.
    /// </summary>
    public class ExternalPartySignInTests
    {
        private readonly List<IExternalPartySessionTokenParameters> _sessions = new();
        private readonly IADLUserDataAccess _users;

        public ExternalPartySignInTests()
        {
            var user = Fake.Of<IBaseAdlUser>(new { UserId = 7, Role = AdlUserRolesEnum.Admin, Email = "ann@example.org" });
            var careGiver = Fake.Of<IBaseAdlUser>(new { UserId = 8, Role = AdlUserRolesEnum.CareGiver });
            _users = Fake.Of<IADLUserDataAccess>(null,
                ("GetUser", args => (string)args[0] == "ann@example.org" ? user : null),
                ("GetUserByEmail", args => (string)args[0] == "bob@example.org" ? careGiver : null),
                ("InsertIntoUserSessionToken", args => { _sessions.Add((IExternalPartySessionTokenParameters)args[2]); return null; }));
            IocManager.Instance.Reset();
            IocManager.Instance.RegisterType(typeof(IWebRequest), typeof(WebRequestData), transient: true);
            IocManager.Instance.RegisterType(typeof(IExternalPartyIxbeNexConfigurationParameters), typeof(ExternalPartyIxbeNexConfigurationParameters), transient: true);
            IocManager.Instance.RegisterType(typeof(IExternalPartySessionTokenParametersIxbeNex), typeof(ExternalPartySessionTokenParametersIxbeNex), transient: true);
            IocManager.Instance.RegisterType(typeof(IExternalPartyBralatraSfdcConfigurationParameters), typeof(ExternalPartyBralatraSfdcConfigurationParameters), transient: true);
            IocManager.Instance.RegisterType(typeof(IExternalPartySessionTokenParametersBralatraSfdc), typeof(ExternalPartySessionTokenParametersBralatraSfdc), transient: true);
        }

        private IExternalPartyCredentialsValidator Validator => new ExternalPartyCredentialsValidator(new SecurityTokenHandler(), _users,
            new PasswordHistoryHandler(Fake.Of<IConfigurationPoliciesDataAccess>(), _users), new PasswordPolicyHandler(Fake.Of<IConfigurationPoliciesDataAccess>()));

        private static ISystemParametersManager Settings(string callerName, params (string Key, string Value)[] settings)
        {
            return Fake.Of<ISystemParametersManager>(null, ("LoadDefenition", args => ((SystemParameterData)args[0]).SystemParameterKey.CallerName != callerName
                ? new List<SystemParameterData>()
                : settings.Select(s => new SystemParameterData { SystemParameterKey = new SystemParameterKey(s.Key, callerName), Value = s.Value }).ToList()));
        }

        private ExternalPartyCredentialsHandlerIxbeNex IxbeNex(PartnerListener listener)
        {
            var settings = Settings("IxbeNexAuthorizationParameters", ("TokenAuthorizationUrl", listener.Url + "token"),
                ("TokenAuthorizationRequestBody", "grant_type=authorization_code&code={0}&client_id={1}&client_secret={2}"),
                ("ClientId", "nex"), ("ClientSecret", "s3"), ("PostLogoutRedirectUrl", "https://app/logout"), ("ErrorRedirectUrl", "https://app/error"));
            return new ExternalPartyCredentialsHandlerIxbeNex(settings, new ExternalPartyRequestDispatcherIxbeNex(new WebRequestDispatcher()), _users, Validator);
        }

        [Fact]
        public void IxbeNexCodeIsExchangedForALocalSessionThatLastsAsLongAsTheirToken()
        {
            using var listener = new PartnerListener(_ => (200, "{\"access_token\":\"at\",\"expires_in\":3600,\"email\":\"ann@example.org\"}"));

            var result = IxbeNex(listener).Authenticate(new ExternalPartyCredentialsHandlerInputParametersIxbeNexDto { Code = "abc" });

            var request = Assert.Single(listener.Requests);
            Assert.Equal("grant_type=authorization_code&code=abc&client_id=nex&client_secret=s3", request.Body);
            Assert.Equal("application/x-www-form-urlencoded", request.ContentType);
            Assert.Equal(64, result.Token.Length);
            Assert.Equal("https://app/logout", result.LogoutRedirectUrl);
            Assert.Equal(3600, Assert.IsAssignableFrom<IExternalPartySessionTokenParametersIxbeNex>(Assert.Single(_sessions)).ExpirationSeconds);
        }

        [Fact]
        public void IxbeNexRefusalOpensNoSession()
        {
            using var listener = new PartnerListener(_ => (400, "{\"error\":\"invalid_grant\"}"));

            var exception = Assert.Throws<ExternalPartyAuthenticationException>(() =>
                IxbeNex(listener).Authenticate(new ExternalPartyCredentialsHandlerInputParametersIxbeNexDto { Code = "used" }));

            Assert.Equal(ResponseCode.ExternalPartyAuthenticationFailed, exception.Response);
            Assert.Empty(_sessions);
        }

        [Fact]
        public void BralatraSignInRenewsAnExpiredServiceTokenOnceAndReturnsTheAccounts()
        {
            var oauthCalls = 0;
            using var listener = new PartnerListener(request => request.Path switch
            {
                "/oauth" => (200, $"{{\"access_token\":\"tok{++oauthCalls}\"}}"),
                "/login" when request.Authorization == "OAuth tok1" => (401, "[{\"message\":\"Session expired or invalid\",\"errorCode\":\"INVALID_SESSION_ID\"}]"),
                _ => (200, "{\"UserEmail\":\"bob@example.org\",\"ExternalUserId\":\"sf-9\",\"IsPasswordAutoGenerated\":true}")
            });
            var settings = Settings("BralatraSfdcAuthorizationParameters", ("LoginUrl", listener.Url + "login"), ("ResetPasswordUrl", listener.Url + "reset"),
                ("OauthUrl", listener.Url + "oauth"), ("GrantType", "password"), ("ClientId", "cid"), ("ClientSecret", "sec"), ("UserName", "api"), ("Password", "p&w"));
            var dispatcher = new ExternalPartyRequestDispatcherBralatraSfdc(new WebRequestDispatcher());
            var account = Fake.Of<IInstallationAccountWithStatus>(new { AccountNumber = "A1" });
            var panels = Fake.Of<IPanelsDataManagerAdl>(null, ("GetUserAccounts", _ => new Dictionary<string, IList<IInstallationAccountWithStatus>> { ["CareGiver"] = [account] }));
            var handler = new ExternalPartyCredentialsHandlerBralatraSfdc(dispatcher, new ExternalPartyAuthenticationCacheBralatraSfdc(settings, dispatcher), _users, Validator, panels);

            var result = handler.Authenticate(new ExternalPartyCredentialsHandlerInputParametersBralatraSfdcDto { UserName = "bob", Password = "pw" });

            Assert.Equal(new[] { "/oauth", "/login", "/oauth", "/login" }, listener.Requests.Select(r => r.Path));
            Assert.Contains("password=p%26w", listener.Requests[0].Query);
            Assert.Equal("{\"UserName\":\"bob\",\"Password\":\"pw\"}", listener.Requests[3].Body);
            Assert.Equal("OAuth tok2", listener.Requests[3].Authorization);
            Assert.True(result.IsPasswordAutoGenerated);
            Assert.Equal(account, Assert.Single(result.Accounts));
            Assert.Equal("sf-9", Assert.IsAssignableFrom<IExternalPartySessionTokenParametersBralatraSfdc>(Assert.Single(_sessions)).ExternalUserId);
        }
    }
}
