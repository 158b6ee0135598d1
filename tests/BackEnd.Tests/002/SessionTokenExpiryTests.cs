using BL.Credentials.ExternalParty;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Settings;
using ElraRa.Infrastructure.SystemParameters;
using Xunit;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// How long a session token lives, per sign-in provider.
    /// </summary>
    public class SessionTokenExpiryTests
    {
        private static void AssertLifetime(ExternalPartySessionTokenParameters parameters, TimeSpan validAge, TimeSpan expiredAge, ResponseCode expiredCode)
        {
            parameters.ValidateToken(Fake.Of<IAdlSessionUser>(new { IssueTime = DateTime.UtcNow - validAge, VendorId = 3 }));
            var exception = Assert.ThrowsAny<BaseServerException>(() =>
                parameters.ValidateToken(Fake.Of<IAdlSessionUser>(new { IssueTime = DateTime.UtcNow - expiredAge, VendorId = 3 })));
            Assert.Equal(expiredCode, exception.Response);
        }

        [Fact]
        public void DefaultTokenLivesTheConfiguredDays()
        {
            var systemParameters = Fake.Of<ISystemParametersManager>(null,
                ("Get", args => { args[1] = ((SystemParameterKey)args[0]).ToString() == AdlSettingsHandler.SessionTokenExpirationDaysKey.ToString() ? 30 : 0; return true; }));
            var parameters = new ExternalPartySessionTokenParametersDefault(new AdlSettingsHandler(systemParameters, Fake.Of<IConfigurationPoliciesDataAccess>()));

            AssertLifetime(parameters, TimeSpan.FromDays(29), TimeSpan.FromDays(31), ResponseCode.CredentialsSessionTokenExpired);
        }

        [Fact]
        public void IxbeNexTokenLivesAsLongAsThePartnersToken()
        {
            AssertLifetime(new ExternalPartySessionTokenParametersIxbeNex { ExpirationSeconds = 60 }, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(90),
                ResponseCode.ExternalPartyTokenExpired);
        }

        [Fact]
        public void DeviceTokenLivesTheConfiguredMinutes()
        {
            var systemParameters = Fake.Of<ISystemParametersManager>(null, ("LoadDefenition", args =>
                ((SystemParameterData)args[0]).SystemParameterKey.CallerName != "AuthenticationProviderDeviceAuthorizationParameters"
                    ? new List<SystemParameterData>()
                    : new List<SystemParameterData> { new() { SystemParameterKey = new SystemParameterKey("TokenExpiration"), Value = "10" } }));

            AssertLifetime(new ExternalPartySessionTokenParametersWithDevice(systemParameters), TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(15),
                ResponseCode.CredentialsValidationExpiredPasswordValidation);
        }

        [Fact]
        public void TemporaryPhoneRegistrationTokenLivesThePinCodeMinutes()
        {
            var settings = Fake.Of<IVendorSettings>(new { PhoneRegistrationSettings = Fake.Of<IPhoneRegistrationSettings>(new { PinCodeExpireInMinutes = 5 }) });
            var vendors = Fake.Of<IVendorsDal>(null, ("GetVendorSettings", args => (int?)args[0] == 3 ? settings : null));

            AssertLifetime(new ExternalPartySessionTokenParametersPhoneRegistrationTemp(vendors, new DateTimeService()), TimeSpan.FromMinutes(4), TimeSpan.FromMinutes(5),
                ResponseCode.ConnectionFailTryAgainLater);
        }

        [Fact]
        public void StoredProviderNamePicksItsParameters()
        {
            IocManager.Instance.Reset();
            IocManager.Instance.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersPhoneRegistration),
                AuthenticationProviderTypesEnum.Registration.ToString(), transient: true);
            IocManager.Instance.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersBralatraSfdc),
                AuthenticationProviderTypesEnum.BralatraSfdc.ToString(), transient: true);

            var parameters = ExternalPartySessionTokenParametersFactory.Get(AuthenticationProviderTypesEnum.Registration);

            // A phone-registration session is stored under its provider's name and read back with the same parameters.
            Assert.Equal(AuthenticationProviderTypesEnum.Registration, parameters.AuthenticationProvider);
            Assert.IsType<ExternalPartySessionTokenParametersBralatraSfdc>(ExternalPartySessionTokenParametersFactory.Get(AuthenticationProviderTypesEnum.BralatraSfdc));
        }
    }
}
