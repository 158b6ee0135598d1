/*
 * Session-token parameters for the temporary phone-registration provider, which carry no values of
 * their own, so filling and loading do nothing. Only ValidateToken acts: it reads the vendor's
 * PIN-code lifetime, adds it to the session's issue time and throws a server exception once the
 * current UTC time reaches that limit.
 */
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartySessionTokenParametersPhoneRegistrationTemp : ExternalPartySessionTokenParameters,
        IExternalPartySessionTokenParametersPhoneRegistrationTemp
    {
        private readonly IVendorsDal _vendorsDal;
        private readonly IDateTimeProvider _dateTimeProvider;

        public ExternalPartySessionTokenParametersPhoneRegistrationTemp(IVendorsDal vendorsDal, IDateTimeProvider dateTimeProvider)
        {
            _vendorsDal = vendorsDal;
            _dateTimeProvider = dateTimeProvider;
        }

        public override AuthenticationProviderTypesEnum AuthenticationProvider
        {
            get { return AuthenticationProviderTypesEnum.PhoneRegistrationTemp; }
        }

        /// <summary>
        /// Adds nothing, so this provider contributes no entries to the parameter collection.
        /// </summary>
        protected override void FillSessionTokenParameterDtoCollection(ExternalPartySessionTokenParameterDtoCollection parameters)
        {
        }

        /// <summary>
        /// Reads nothing back, which matches the empty output of
        /// FillSessionTokenParameterDtoCollection.
        /// </summary>
        public override void LoadFrom(ExternalPartySessionTokenParameterDtoCollection sessionTokenParameterCollection)
        {
        }

        public override void ValidateToken(IAdlSessionUser sessionUser)
        {
            // The lifetime is looked up on every call, per vendor of the session user.
            var pinCodeExpireInMinutes = _vendorsDal.GetVendorSettings(sessionUser.VendorId).PhoneRegistrationSettings.PinCodeExpireInMinutes;
            var now = _dateTimeProvider.Get(DateTimeProviderTypeEnum.Utc).Value;
            // The check uses <=, so the limit instant already counts as expired: issued 10:00 with
            // 5 minutes fails at exactly 10:05.
            if (sessionUser.IssueTime.AddMinutes(pinCodeExpireInMinutes) <= now)
            {
                // The caller sees a retry-later response code rather than a distinct expiry code.
                var exception = new BaseServerException
                {
                    Response = ResponseCode.ConnectionFailTryAgainLater
                };

                throw exception;
            }
        }
    }
}
