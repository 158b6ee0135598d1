using BackEndHost;
using BL.Credentials.PasswordPolicy;
using Castle.MicroKernel.Registration;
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
    /// Login through ICredentialsValidator as the Host wires it; the user and policy data access are test doubles.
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

            Program.CreateHost();
            var ioc = IocManager.Instance;
            ioc.Container.Register(Component.For<IADLUserDataAccess>().Instance(_users).IsDefault().Named("test-users"),
                Component.For<IConfigurationPoliciesDataAccess>().Instance(policies).IsDefault().Named("test-policies"));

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
