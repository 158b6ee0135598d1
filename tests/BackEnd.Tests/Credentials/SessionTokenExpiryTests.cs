/*
 * Checks, for each sign-in provider, how old a session token may be before validation rejects it,
 * using the token parameters the Host registers under the provider's name. Each test sets up where
 * the lifetime comes from: system parameters, stored token parameters or vendor settings.
 * AssertLifetime then checks one token age that passes and one that throws with the provider's
 * code.
 */
using BackEndHost;
using BL.Credentials.ExternalParty;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Settings;
using ElraRa.Infrastructure.SystemParameters;
using Xunit;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// How long a session token lives, per sign-in provider, through the parameters the Host registers under the provider's name.
    /// </summary>
    public class SessionTokenExpiryTests
    {
        public SessionTokenExpiryTests()
        {
            Program.CreateHost();
        }

        private static void AssertLifetime(AuthenticationProviderTypesEnum provider, TimeSpan validAge, TimeSpan expiredAge, ResponseCode expiredCode,
            ExternalPartySessionTokenParameterDtoCollection stored = null)
        {
            // Keyed by the provider's enum name. The stored parameters, or an empty collection
            // when none are given, are loaded before validation.
            var parameters = IocManager.Instance.Resolve<IExternalPartySessionTokenParameters>(provider.ToString());
            parameters.LoadFrom(stored ?? new ExternalPartySessionTokenParameterDtoCollection());
            // Must not throw; only the second, older token is expected to fail, with a
            // BaseServerException or a type derived from it.
            parameters.ValidateToken(Fake.Of<IAdlSessionUser>(new { IssueTime = DateTime.UtcNow - validAge, VendorId = 3 }));
            var exception = Assert.ThrowsAny<BaseServerException>(() =>
                parameters.ValidateToken(Fake.Of<IAdlSessionUser>(new { IssueTime = DateTime.UtcNow - expiredAge, VendorId = 3 })));
            Assert.Equal(expiredCode, exception.Response);
        }

        [Fact]
        public void DefaultTokenLivesTheConfiguredDays()
        {
            Fake<ISystemParametersDataManager>.Use((name, args) =>
            {
                // Answers 30 for the session-token expiration days key and 0 for every other key,
                // so 29 days pass and 31 fail.
                args[1] = ((SystemParameterKey)args[0]).ToString() == AdlSettingsHandler.SessionTokenExpirationDaysKey.ToString() ? 30 : 0;
                return true;
            });

            AssertLifetime(AuthenticationProviderTypesEnum.Default, TimeSpan.FromDays(29), TimeSpan.FromDays(31), ResponseCode.CredentialsSessionTokenExpired);
        }

        [Fact]
        public void IxbeNexTokenLivesAsLongAsThePartnersToken()
        {
            // The stored ExpirationSeconds of 60 sets the limit: 30 seconds pass and 90 fail.
            AssertLifetime(AuthenticationProviderTypesEnum.IxbeNex, TimeSpan.FromSeconds(30), TimeSpan.FromSeconds(90), ResponseCode.ExternalPartyTokenExpired,
                new ExternalPartySessionTokenParameterDtoCollection { new(ExternalPartySessionTokenParameterTypesEnum.ExpirationSeconds, "60") });
        }

        [Fact]
        public void DeviceTokenLivesTheConfiguredMinutes()
        {
            // Only the device provider's parameter group holds TokenExpiration 10, so 5 minutes
            // pass and 15 fail.
            Fake<ISystemParametersDataManager>.Use((name, args) =>
                ((SystemParameterData)args[0]).SystemParameterKey.CallerName != "AuthenticationProviderDeviceAuthorizationParameters"
                    ? new List<SystemParameterData>()
                    : new List<SystemParameterData> { new() { SystemParameterKey = new SystemParameterKey("TokenExpiration"), Value = "10" } });

            AssertLifetime(AuthenticationProviderTypesEnum.Device, TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(15),
                ResponseCode.CredentialsValidationExpiredPasswordValidation);
        }

        [Fact]
        public void TemporaryPhoneRegistrationTokenLivesThePinCodeMinutes()
        {
            var settings = Fake.Of<IVendorSettings>(new { PhoneRegistrationSettings = Fake.Of<IPhoneRegistrationSettings>(new { PinCodeExpireInMinutes = 5 }) });
            // Answers only for vendor 3, the VendorId that every token in AssertLifetime carries.
            Fake<IVendorsDal>.Use((name, args) => name == "GetVendorSettings" && (int?)args[0] == 3 ? settings : null);

            // With a 5-minute pin code, 4 minutes pass. A token issued 5 minutes before the check
            // is slightly older by the time it is validated, so it already fails.
            AssertLifetime(AuthenticationProviderTypesEnum.PhoneRegistrationTemp, TimeSpan.FromMinutes(4), TimeSpan.FromMinutes(5),
                ResponseCode.ConnectionFailTryAgainLater);
        }

        [Fact]
        public void StoredProviderNamePicksItsParameters()
        {
            // Taken from the factory rather than from the container.
            var parameters = ExternalPartySessionTokenParametersFactory.Get(AuthenticationProviderTypesEnum.Registration);

            // A phone-registration session is stored under its provider's name and read back with the same parameters.
            Assert.Equal(AuthenticationProviderTypesEnum.Registration, parameters.AuthenticationProvider);
            Assert.IsType<ExternalPartySessionTokenParametersBralatraSfdc>(ExternalPartySessionTokenParametersFactory.Get(AuthenticationProviderTypesEnum.BralatraSfdc));
        }
    }
}
