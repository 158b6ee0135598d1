/*
 * Issues a session token for an external party's phone registration request and exposes that
 * flow's configuration parameters. Authenticate passes the input to HandleSuccessLogin, which
 * resolves the session-token parameters from the IoC container and then takes one branch. A
 * non-blank account leads to the first resident-role user on that account; otherwise the supplied
 * device is used. Both branches hand token creation to the injected credentials validator, and
 * only the token string goes into the output DTO.
 */
using System.Linq;
using ElraRa.Infrastructure.Entites.Security;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.PostSharp;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartyCredentialsHandlerPhoneRegistration : IExternalPartyCredentialsHandlerPhoneRegistration
    {
        private readonly IExternalPartyCredentialsValidator _externalPartyCredentialsValidator;
        private readonly IUsersHandler _usersHandler;
        public ExternalPartyCredentialsHandlerPhoneRegistration(IExternalPartyCredentialsValidator externalPartyCredentialsValidator, 
                                                    IUsersHandler usersHandler)
        {
            _externalPartyCredentialsValidator = externalPartyCredentialsValidator;
            _usersHandler = usersHandler;
        }

        [ExceptionAspect]
        public ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto Authenticate(ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationDto inputParameters)
        {
            // Only the Token property of the returned SessionToken reaches the caller; the output
            // DTO carries nothing else from it.
            var sessionToken = HandleSuccessLogin(inputParameters);
            return new ExternalPartyCredentialsHandlerOutputParametersPhoneRegistrationDto
            {
                Token = sessionToken.Token
            };
        }

        [ExceptionAspect]
        public IExternalPartyPhoneRegistrationConfigurationParameters GetConfigurationParameters()
        {
            // Resolved from the IoC container on every call rather than injected, so the
            // container's registration decides which implementation comes back.
            return IocManager.Instance.Resolve<IExternalPartyPhoneRegistrationConfigurationParameters>();
        }

        //--------------------------------------------------------------------------------------------------------------------------
        //-------------------------------------------------------PRIVATE METHODS----------------------------------------------------
        //--------------------------------------------------------------------------------------------------------------------------
        [ExceptionAspect]
        private SessionToken HandleSuccessLogin(ExternalPartyCredentialsHandlerInputParametersPhoneRegistrationDto inputParameters)
        {
            // Resolved before branching so the resident and device paths receive the same
            // parameters object.
            IExternalPartySessionTokenParametersPhoneRegistration externalPartySessionTokenParameters = GetExternalPartySessionTokenParameters();

            // Account takes precedence: any non-whitespace text means Device is ignored, while an
            // Account of " " counts as absent and falls through to the device path.
            if (!string.IsNullOrWhiteSpace(inputParameters.Account))
            {
                return GetTokenForResident(externalPartySessionTokenParameters, inputParameters.Account);
            }

            return GetTokenForDevice(externalPartySessionTokenParameters, inputParameters.Device);
        }

        [ExceptionAspect]
        private SessionToken GetTokenForResident(IExternalPartySessionTokenParametersPhoneRegistration sessionTokenParameters, string account)
        {
            // Only users with the resident role are queried; FirstOrDefault keeps the first match
            // or yields the default value when none exists, and that value is still passed to the
            // validator.
            var resident = _usersHandler.GetUsersForAccount(account, roles: new[] { AdlUserRolesEnum.AdlResident })
                .FirstOrDefault();

            return _externalPartyCredentialsValidator.HandleSuccessLogin(resident, sessionTokenParameters);
        }

        [ExceptionAspect]
        private SessionToken GetTokenForDevice(IExternalPartySessionTokenParametersPhoneRegistration sessionTokenParameters, IDeviceAdl device)
        {
            return _externalPartyCredentialsValidator.HandleSuccessLogin(device, sessionTokenParameters);
        }

        [ExceptionAspect]
        private IExternalPartySessionTokenParametersPhoneRegistration GetExternalPartySessionTokenParameters()
        {
            return IocManager.Instance.Resolve<IExternalPartySessionTokenParametersPhoneRegistration>();
        }
    }
}
