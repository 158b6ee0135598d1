using BL.Credentials;
using BL.Credentials.PasswordPolicy;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Security;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Security;
using Xunit;
using Policy = BL.Credentials.PasswordPolicy.PasswordPolicy;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// Login through ICredentialsValidator registered as the Host does; the user data access is a test double.
    /// </summary>
    public class LoginTests
    {
        private const string Password = "Secret1!";

        private IADLUserDataAccess _users;

        private CredentialsValidationResult Login(string password, int passwordChangedDaysAgo)
        {
            var user = Fake.Of<INonResidentAdlUser>(new
            {
                UserId = 7, VendorId = 3, Role = AdlUserRolesEnum.Admin,
                Password = new SecurityTokenHandler().EncryptPassword(Password).ToLowerInvariant()
            });
            _users = Fake.Of<IADLUserDataAccess>(null, ("GetUser", _ => user));
            var policy = new Policy { PasswordExpirationDays = 90 };
            var policies = Fake.Of<IConfigurationPoliciesDataAccess>(null,
                ("GetPasswordPolicyForVendor", _ => policy),
                ("GetPasswordHistory", _ => new PasswordHistory(new SecurityTokenHandler())
                {
                    User = user, PasswordPolicy = policy,
                    PasswordGenerations = new PasswordHistoryGenerations { new PasswordHistoryGeneration { UpdateTime = DateTime.Now.AddDays(-passwordChangedDaysAgo) } }
                }));

            var ioc = IocManager.Instance;
            ioc.Reset();
            ioc.RegisterInstance(_users);
            ioc.RegisterInstance(policies);
            ioc.RegisterType(typeof(ISecurityTokenHandler), typeof(SecurityTokenHandler));
            ioc.RegisterType(typeof(IPasswordHistoryHandler), typeof(PasswordHistoryHandler));
            ioc.RegisterType(typeof(IPasswordPolicyHandler), typeof(PasswordPolicyHandler));
            ioc.RegisterType(typeof(IPasswordHistoryGenerations), typeof(PasswordHistoryGenerations), transient: true);
            ioc.RegisterType(typeof(IPasswordPolicyExpirationDataForUser), typeof(PasswordPolicyExpirationDataForUser), transient: true);
            ioc.RegisterType(typeof(ICredentialsValidator), typeof(CredentialsValidator));
            ioc.RegisterType(typeof(ICredentialsValidator), typeof(ADLCredentialsValidator), "ADLCredentialsValidator");

            return ioc.Resolve<ICredentialsValidator>().ValidateCredentials("ann@example.org", password, null, CredentialsValidationInput.GetInstance());
        }

        [Fact]
        public void GoodPasswordGivesAStoredToken()
        {
            var result = Login(Password, 10);

            Assert.Equal(ResponseCode.Success, result.Response);
            Assert.Equal(7, result.UserId);
            Assert.Equal(64, result.Token.Length);
            Assert.Contains("InsertIntoUserSessionToken", Fake.CallsOf(_users));
        }

        [Fact]
        public void WrongPasswordGivesNoToken()
        {
            var result = Login("Secret2!", 10);

            Assert.Equal(ResponseCode.InvalidPassword, result.Response);
            Assert.Equal(string.Empty, result.Token);
            Assert.DoesNotContain("InsertIntoUserSessionToken", Fake.CallsOf(_users));
        }

        [Fact]
        public void ExpiredPasswordRevokesTokensAndReturnsThePolicy()
        {
            var result = Login(Password, 91);

            Assert.Equal(ResponseCode.PasswordExpired, result.Response);
            Assert.Equal(UserPasswordExpiredStateEnum.Expired, result.PasswordExpiredState);
            Assert.Equal(90, result.PasswordPolicy.PasswordExpirationDays);
            Assert.Equal(string.Empty, result.Token);
            Assert.Contains("RemoveTokensForUser", Fake.CallsOf(_users));
        }
    }
}
