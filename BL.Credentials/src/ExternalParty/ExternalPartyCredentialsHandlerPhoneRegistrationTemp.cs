/*
 * Issues a session token for a phone-number registration attempt and returns only the token
 * string. Authenticate passes the attempt data to HandleSuccessLogin, which resolves the
 * session-token parameters from the IoC container and hands both to the injected validator. The
 * validator builds the SessionToken. The handler keeps no state between calls apart from that
 * validator, and both container lookups happen on every call rather than once.
 */
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;
using ElraRa.Infrastructure.Interfaces.TempToken;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartyCredentialsHandlerPhoneRegistrationTemp :
        IExternalPartyCredentialsHandlerPhoneRegistrationTemp
    {

        #region private members

        /// <summary>
        /// Set once in the constructor. All token creation goes through this validator.
        /// </summary>
        private readonly IExternalPartyCredentialsValidator _externalPartyCredentialsValidator;
        #endregion

        #region constructor
        public ExternalPartyCredentialsHandlerPhoneRegistrationTemp(
           IExternalPartyCredentialsValidator externalPartyCredentialsValidator)
        {
            _externalPartyCredentialsValidator = externalPartyCredentialsValidator;
        }
        #endregion

        #region public members

        public ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationTempDto Authenticate(ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationTempDto inputParameters)
        {
            // inputParameters is read without a null check, so a null argument throws
            // NullReferenceException here.
            SessionToken sessionToken = this.HandleSuccessLogin(inputParameters.PhoneNumberRegistrationData);


            // Only the Token string leaves this method. The rest of the SessionToken is not
            // returned to the caller.
            return new ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationTempDto()
            {
                Token = sessionToken.Token
            };
        }

        /// <summary>
        /// Nothing is cached here. Whatever the container holds for this interface is returned on
        /// each call.
        /// </summary>
        public IExternalPartyPhoneRegistrationTempConfigurationParameters GetConfigurationParameters()
        {
            return IocManager.Instance.Resolve<IExternalPartyPhoneRegistrationTempConfigurationParameters>();
        }
        #endregion

        #region private members
        private SessionToken HandleSuccessLogin(
           IPhoneNumberRegistrationAttemptData phoneNumberRegistration)
        {

            IExternalPartySessionTokenParametersPhoneRegistrationTemp externalPartySessionTokenParameters =
                this.GetExternalPartySessionTokenParameters();

            // The attempt data and the freshly resolved parameters go to the validator unchanged.
            // It decides what the resulting SessionToken contains.
            SessionToken sessionToken = _externalPartyCredentialsValidator.HandleSuccessLogin(phoneNumberRegistration,
                                                                                              externalPartySessionTokenParameters);

            return sessionToken;
        }

        private IExternalPartySessionTokenParametersPhoneRegistrationTemp GetExternalPartySessionTokenParameters()
        {
            // The token parameters come from the container rather than the constructor, so the
            // registration used for this interface decides which implementation is passed on.
            return IocManager.Instance.Resolve<IExternalPartySessionTokenParametersPhoneRegistrationTemp>();
        }
        #endregion
    }
}
