/*
 * Logs in through the Host's credentials validator against one stored administrator and checks the
 * response code, the token, and whether a session was stored or tokens were revoked. StoredUser
 * builds the administrator or caregiver object from a database row, UseStoredUser answers the user
 * and policy lookups for it, and Login ties them together on a freshly created host.
 * ExternalPartySignInTests reuses StoredUser.
 */
using BackEndHost;
using BL.Credentials.PasswordPolicy;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Security;
using Xunit;
using Policy = BL.Credentials.PasswordPolicy.PasswordPolicy;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// Login through ICredentialsValidator as the Host wires it; the user and policy data access are test doubles.
    /// </summary>
    public class LoginTests
    {
        /// <summary>
        /// The plain password whose encrypted form is stored for every user StoredUser builds; a
        /// login with it is expected to succeed.
        /// </summary>
        public const string Password = "Secret1!";

        private IADLUserDataAccess _users;

        /// <summary>
        /// A user as 009 builds it from its stored row: security level 1 an administrator, 2 a caregiver.
        /// </summary>
        public static INonResidentAdlUser StoredUser(int securityLevel, string userName)
        {
            // User id 7 and vendor 3 are fixed; the name and email both take the given user name,
            // and the password is stored encrypted and lower-cased.
            var row = new ExtendedCmsUser
            {
                CmsUser = new CmsUserTbl
                {
                    CmsUserId = 7, VendorId = 3, CmsUserName = userName, Email = userName, SecurityLevelId = securityLevel,
                    Password = new SecurityTokenHandler().EncryptPassword(Password).ToLowerInvariant()
                }
            };
            // Level 1 yields an administrator and any other level a caregiver. Each is resolved
            // from the container, so a host must already exist.
            if (securityLevel == 1)
            {
                var administrator = IocManager.Instance.Resolve<IAdministratorAdlUser>();
                administrator.SetAdlUserProperties(row);
                return administrator;
            }

            var caregiver = IocManager.Instance.Resolve<ICareGiverAdlUser>();
            caregiver.SetAdlUserProperties(row);
            return caregiver;
        }

        /// <summary>
        /// Registers the user data access that finds this user by its name, and its vendor's password policy (90 days).
        /// </summary>
        public static IADLUserDataAccess UseStoredUser(INonResidentAdlUser user, int passwordChangedDaysAgo)
        {
            var policy = new Policy { PasswordExpirationDays = 90 };
            // GetPasswordPolicyForVendor answers with the 90-day policy. Every other call answers
            // with a history whose one generation was changed the given number of days ago, so 10
            // days falls within the policy and 91 falls past it.
            Fake<IConfigurationPoliciesDataAccess>.Use((name, args) => name == "GetPasswordPolicyForVendor" ? policy : new PasswordHistory(new SecurityTokenHandler())
            {
                User = user, PasswordPolicy = policy,
                PasswordGenerations = new PasswordHistoryGenerations { new PasswordHistoryGeneration { UpdateTime = DateTime.Now.AddDays(-passwordChangedDaysAgo) } }
            });
            // Returned so that a test can list the calls made on it through Fake.CallsOf.
            return Fake<IADLUserDataAccess>.Use((name, args) => name == "GetUser" && args[0] as string == user.UserName ? user : null);
        }

        private CredentialsValidationResult Login(string userName, string password, int passwordChangedDaysAgo)
        {
            Program.CreateHost();
            // Kept in a field so each test can check afterwards whether a session token was
            // inserted or the user's tokens were removed.
            _users = UseStoredUser(StoredUser(1, "ann@example.org"), passwordChangedDaysAgo);

            return IocManager.Instance.Resolve<ICredentialsValidator>().ValidateCredentials(userName, password, null, CredentialsValidationInput.GetInstance());
        }

        [Fact]
        public void StoredAdministratorWithGoodPasswordGetsAStoredToken()
        {
            var result = Login("ann@example.org", Password, 10);

            Assert.Equal(ResponseCode.Success, result.Response);
            Assert.Equal(7, result.UserId);
            Assert.Equal((int)AdlUserRolesEnum.Administrator, result.Role);
            Assert.Equal(64, result.Token.Length);
            Assert.Contains("InsertIntoUserSessionToken", Fake.CallsOf(_users));
        }

        [Fact]
        public void WrongPasswordGivesNoToken()
        {
            var result = Login("ann@example.org", "Secret2!", 10);

            Assert.Equal(ResponseCode.InvalidPassword, result.Response);
            Assert.Equal(string.Empty, result.Token);
            Assert.DoesNotContain("InsertIntoUserSessionToken", Fake.CallsOf(_users));
        }

        [Fact]
        public void EmptyUserNameIsAnInvalidUserName()
        {
            var result = Login("", Password, 10);

            Assert.Equal(ResponseCode.InvalidUserName, result.Response);
            Assert.Equal(string.Empty, result.Token);
        }

        [Fact]
        public void ExpiredPasswordRevokesTokensAndReturnsThePolicy()
        {
            // 91 days exceeds the 90-day expiry, so the login fails, the policy comes back and the
            // user's stored tokens are removed.
            var result = Login("ann@example.org", Password, 91);

            Assert.Equal(ResponseCode.PasswordExpired, result.Response);
            Assert.Equal(UserPasswordExpiredStateEnum.Expired, result.PasswordExpiredState);
            Assert.Equal(90, result.PasswordPolicy.PasswordExpirationDays);
            Assert.Equal(string.Empty, result.Token);
            Assert.Contains("RemoveTokensForUser", Fake.CallsOf(_users));
        }
    }
}
