/*
 * Signs in through the IxbeNex and Bralatra handlers resolved from the Host, with each partner
 * service played by a PartnerListener whose URL goes into the settings. xUnit builds a new
 * instance per test, so the constructor creates a fresh host and the session and settings lists
 * start empty each time. User lookups, session inserts and settings reads go to lambdas over those
 * lists. A test adds its settings through Settings, then inspects the requests the listener
 * recorded and the sessions the handler stored.
 */
using BackEndHost;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Exceptions.ExternalParty;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.SystemParameters;
using Xunit;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// Sign-in at the outside parties through the handlers as the Host wires them, their services being HTTP listeners
    /// on 127.0.0.1 named in the settings; the users (stored administrator ann, caregiver bob) and the settings are data-access doubles.
    /// </summary>
    public class ExternalPartySignInTests
    {
        /// <summary>
        /// Session-token parameters the handler passed to InsertIntoUserSessionToken, in call
        /// order; an empty list means no session was opened.
        /// </summary>
        private readonly List<IExternalPartySessionTokenParameters> _sessions = new();
        private readonly List<SystemParameterData> _settings = new();

        public ExternalPartySignInTests()
        {
            // The host must exist before StoredUser runs, because StoredUser resolves the user
            // objects from its container.
            Program.CreateHost();
            var administrator = LoginTests.StoredUser(1, "ann@example.org");
            var careGiver = LoginTests.StoredUser(2, "bob@example.org");
            Fake<IADLUserDataAccess>.Use((name, args) =>
            {
                if (name == "InsertIntoUserSessionToken")
                {
                    _sessions.Add((IExternalPartySessionTokenParameters)args[2]);
                }
                // GetUser matches the administrator by user name and GetUserByEmail matches the
                // caregiver by email; every other call, including the session insert, answers
                // null.
                return name == "GetUser" && args[0] as string == administrator.UserName ? administrator
                    : name == "GetUserByEmail" && args[0] as string == careGiver.Email ? careGiver : null;
            });
            // Returns only the settings whose caller name equals that of the requested parameter,
            // so each handler reads its own group. The list is read at call time, so settings
            // added later are still seen.
            Fake<ISystemParametersDataManager>.Use((name, args) => _settings.Where(s => s.SystemParameterKey.CallerName == ((SystemParameterData)args[0]).SystemParameterKey.CallerName).ToList());
        }

        private void Settings(string callerName, params (string Key, string Value)[] settings)
        {
            _settings.AddRange(settings.Select(s => new SystemParameterData { SystemParameterKey = new SystemParameterKey(s.Key, callerName), Value = s.Value }));
        }

        private IExternalPartyCredentialsHandlerIxbeNex IxbeNex(PartnerListener listener)
        {
            // The request body is a format string whose {0}, {1} and {2} the handler fills with
            // the code, client id and client secret.
            Settings("IxbeNexAuthorizationParameters", ("TokenAuthorizationUrl", listener.Url + "token"),
                ("TokenAuthorizationRequestBody", "grant_type=authorization_code&code={0}&client_id={1}&client_secret={2}"),
                ("ClientId", "nex"), ("ClientSecret", "s3"), ("PostLogoutRedirectUrl", "https://app/logout"), ("ErrorRedirectUrl", "https://app/error"));
            return IocManager.Instance.Resolve<IExternalPartyCredentialsHandlerIxbeNex>();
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
            // The stored session keeps the partner's expires_in of 3600 seconds as its lifetime.
            Assert.Equal(3600, Assert.IsAssignableFrom<IExternalPartySessionTokenParametersIxbeNex>(Assert.Single(_sessions)).ExpirationSeconds);
        }

        [Fact]
        public void IxbeNexRefusalOpensNoSession()
        {
            using var listener = new PartnerListener(_ => (400, "{\"error\":\"invalid_grant\"}"));

            // A 400 answer must surface as an authentication failure, with no session inserted.
            var exception = Assert.Throws<ExternalPartyAuthenticationException>(() =>
                IxbeNex(listener).Authenticate(new ExternalPartyCredentialsHandlerInputParametersIxbeNexDto { Code = "used" }));

            Assert.Equal(ResponseCode.ExternalPartyAuthenticationFailed, exception.Response);
            Assert.Empty(_sessions);
        }

        [Fact]
        public void BralatraSignInRenewsAnExpiredServiceTokenOnceAndReturnsTheAccounts()
        {
            // Counts OAuth requests so that the first token is tok1 and the second tok2; the count
            // is changed on the listener's background task.
            var oauthCalls = 0;
            // A login carrying tok1 is answered as an expired session. The handler is therefore
            // expected to fetch a new token and retry once: oauth, login answered 401, oauth, then
            // login with tok2.
            using var listener = new PartnerListener(request => request.Path switch
            {
                "/oauth" => (200, $"{{\"access_token\":\"tok{++oauthCalls}\"}}"),
                "/login" when request.Authorization == "OAuth tok1" => (401, "[{\"message\":\"Session expired or invalid\",\"errorCode\":\"INVALID_SESSION_ID\"}]"),
                _ => (200, "{\"UserEmail\":\"bob@example.org\",\"ExternalUserId\":\"sf-9\",\"IsPasswordAutoGenerated\":true}")
            });
            Settings("BralatraSfdcAuthorizationParameters", ("LoginUrl", listener.Url + "login"), ("ResetPasswordUrl", listener.Url + "reset"),
                ("OauthUrl", listener.Url + "oauth"), ("GrantType", "password"), ("ClientId", "cid"), ("ClientSecret", "sec"), ("UserName", "api"), ("Password", "p&w"));
            var account = Fake.Of<IInstallationAccountWithStatus>(new { AccountNumber = "A1" });
            Fake<IPanelsDataManagerAdl>.Use((name, args) => name == "GetUserAccounts" ? new Dictionary<string, IList<IInstallationAccountWithStatus>> { ["CareGiver"] = [account] } : null);
            var handler = IocManager.Instance.Resolve<IExternalPartyCredentialsHandlerBralatraSfdc>();

            var result = handler.Authenticate(new ExternalPartyCredentialsHandlerInputParametersBralatraSfdcDto { UserName = "bob", Password = "pw" });

            Assert.Equal(new[] { "/oauth", "/login", "/oauth", "/login" }, listener.Requests.Select(r => r.Path));
            // The first OAuth request carries the credentials in its query, with the ampersand in
            // p&w percent-encoded.
            Assert.Contains("password=p%26w", listener.Requests[0].Query);
            Assert.Equal("{\"UserName\":\"bob\",\"Password\":\"pw\"}", listener.Requests[3].Body);
            Assert.Equal("OAuth tok2", listener.Requests[3].Authorization);
            Assert.True(result.IsPasswordAutoGenerated);
            // The accounts come from the CareGiver entry of the GetUserAccounts answer, and the
            // external user id comes from the login response.
            Assert.Equal(account, Assert.Single(result.Accounts));
            Assert.Equal("sf-9", Assert.IsAssignableFrom<IExternalPartySessionTokenParametersBralatraSfdc>(Assert.Single(_sessions)).ExternalUserId);
        }
    }
}
