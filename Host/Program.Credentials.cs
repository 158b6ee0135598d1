/*
 * Registers login, password policy, action validation and outside-party sign-in services in
 * IocManager.Instance. Handlers, dispatchers, caches and validators are registered as shared
 * instances. Configuration, request, policy-data and session-token parameter objects are
 * transient. Session-token parameter classes are registered twice: once under each provider's own
 * interface, and once under the common IExternalPartySessionTokenParameters, named by the
 * AuthenticationProviderTypesEnum member's ToString, so a provider's name picks its class.
 */
using BL.Credentials.ExternalParty;
using BL.Credentials.Login;
using BL.Credentials.PasswordPolicy;
using BL.Credentials.Validations;
using ElraRa.Infrastructure.Communication.Affiliated;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.Bralatra;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.IxbeNex;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.WithDevice;
using ElraRa.Infrastructure.Interfaces.Credentials.Login;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Bralatra;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.IxbeNex;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Security;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Validations;
using ElraRa.Infrastructure.Security;
using ElraRa.Infrastructure.ServicePackages;
using ElraRa.Infrastructure.Settings;
using ElraRa.Infrastructure.SystemParameters;
using ElraRa.Infrastructure.Users;
using ElraRa.Infrastructure.Utilities;

namespace BackEndHost
{
    public static partial class Program
    {
        /// <summary>
        /// 002: login, password policy and history, action rules, outside-party sign-in (the credentials validators
        /// themselves are registered with the facade). Objects that callers fill per call are transient.
        /// </summary>
        private static void RegisterCredentials()
        {
            var ioc = IocManager.Instance;
            ioc.RegisterType(typeof(ISecurityTokenHandler), typeof(SecurityTokenHandler));
            ioc.RegisterType(typeof(ISystemParametersManager), typeof(SystemParametersManager));
            ioc.RegisterType(typeof(IAdlSettingsHandler), typeof(AdlSettingsHandler));
            ioc.RegisterType(typeof(IUsersHandler), typeof(UsersHandler));
            // The dispatcher is shared, while each IWebRequest resolve builds a new
            // WebRequestData, so every request built through the container starts as its own
            // object.
            ioc.RegisterType(typeof(IWebRequestDispatcher), typeof(WebRequestDispatcher));
            ioc.RegisterType(typeof(IWebRequest), typeof(WebRequestData), transient: true);
            ioc.RegisterType(typeof(IAffiliatedConfigurationParametersGroups), typeof(AffiliatedConfigurationParametersGroups), transient: true);
            ioc.RegisterType(typeof(IAffiliatedConfigurationRequestParameters), typeof(AffiliatedConfigurationRequestParameters), transient: true);
            ioc.RegisterType(typeof(IAffiliatedConfigurationRequestTokenParameters), typeof(AffiliatedConfigurationRequestTokenParameters), transient: true);
            // The request cache is not transient, so all resolvers share its single instance
            // between calls; the three affiliated parameter objects above are new on each resolve.
            ioc.RegisterType(typeof(IAffiliatedRequestDispatcherCache), typeof(AffiliatedRequestDispatcherCache));
            // In the password policy group, the history and policy handlers are shared, and the
            // policy, history, generation and expiration data objects below are transient.
            ioc.RegisterType(typeof(IPasswordHistoryHandler), typeof(PasswordHistoryHandler));
            ioc.RegisterType(typeof(IPasswordPolicyHandler), typeof(PasswordPolicyHandler));
            ioc.RegisterType(typeof(IPasswordPolicy), typeof(PasswordPolicy), transient: true);
            ioc.RegisterType(typeof(IPasswordHistory), typeof(PasswordHistory), transient: true);
            ioc.RegisterType(typeof(IPasswordHistoryGenerations), typeof(PasswordHistoryGenerations), transient: true);
            ioc.RegisterType(typeof(IPasswordHistoryGeneration), typeof(PasswordHistoryGeneration), transient: true);
            ioc.RegisterType(typeof(IPasswordPolicyExpirationDataForUser), typeof(PasswordPolicyExpirationDataForUser), transient: true);
            // ILoginResultExt is answered by OnLoginApiExecutedHandler as one shared instance.
            ioc.RegisterType(typeof(ILoginResultExt), typeof(OnLoginApiExecutedHandler));
            ioc.RegisterType(typeof(IAllowedActionsValidatorHandler), typeof(AllowedActionsValidatorHandler));
            ioc.RegisterType(typeof(IAccountStatusActionValidator), typeof(AccountStatusActionValidator));
            // This validator is registered under its class's RegistrationName instead of as the
            // unnamed entry for IAuthorizeActionExtValidator, so a resolve must give that name to
            // reach it.
            ioc.RegisterType(typeof(IAuthorizeActionExtValidator), typeof(AuthorizeActionExtValidator), AuthorizeActionExtValidator.RegistrationName);
            // Each outside-party provider has its own credentials handler interface; BralatraSfdc
            // and IxbeNex each also have a request dispatcher, and BralatraSfdc has an
            // authentication cache as well.
            ioc.RegisterType(typeof(IExternalPartyCredentialsValidator), typeof(ExternalPartyCredentialsValidator));
            ioc.RegisterType(typeof(IExternalPartyRequestDispatcherBralatraSfdc), typeof(ExternalPartyRequestDispatcherBralatraSfdc));
            ioc.RegisterType(typeof(IExternalPartyAuthenticationCacheBralatraSfdc), typeof(ExternalPartyAuthenticationCacheBralatraSfdc));
            ioc.RegisterType(typeof(IExternalPartyRequestDispatcherIxbeNex), typeof(ExternalPartyRequestDispatcherIxbeNex));
            ioc.RegisterType(typeof(IExternalPartyCredentialsHandlerBralatraSfdc), typeof(ExternalPartyCredentialsHandlerBralatraSfdc));
            ioc.RegisterType(typeof(IExternalPartyCredentialsHandlerIxbeNex), typeof(ExternalPartyCredentialsHandlerIxbeNex));
            ioc.RegisterType(typeof(IExternalPartyCredentialsHandlerWithDevice), typeof(ExternalPartyCredentialsHandlerWithDevice));
            ioc.RegisterType(typeof(IExternalPartyCredentialsHandlerPhoneRegistration), typeof(ExternalPartyCredentialsHandlerPhoneRegistration));
            ioc.RegisterType(typeof(IExternalPartyCredentialsHandlerPhoneRegistrationTemp), typeof(ExternalPartyCredentialsHandlerPhoneRegistrationTemp));
            // Per-provider configuration parameters are transient, a new object on each resolve,
            // and so are the session-token parameters after them.
            ioc.RegisterType(typeof(IExternalPartyBralatraSfdcConfigurationParameters), typeof(ExternalPartyBralatraSfdcConfigurationParameters), transient: true);
            ioc.RegisterType(typeof(IExternalPartyIxbeNexConfigurationParameters), typeof(ExternalPartyIxbeNexConfigurationParameters), transient: true);
            ioc.RegisterType(typeof(IExternalPartyWithDeviceConfigurationParameters), typeof(ExternalPartyWithDeviceConfigurationParameters), transient: true);
            ioc.RegisterType(typeof(IExternalPartyPhoneRegistrationConfigurationParameters), typeof(ExternalPartyPhoneRegistrationConfigurationParameters), transient: true);
            ioc.RegisterType(typeof(IExternalPartyPhoneRegistrationTempConfigurationParameters), typeof(ExternalPartyPhoneRegistrationTempConfigurationParameters), transient: true);
            // Each class here is registered again below under the common interface by provider
            // name; both registrations are transient, so either route gives a new object.
            ioc.RegisterType(typeof(IExternalPartySessionTokenParametersBralatraSfdc), typeof(ExternalPartySessionTokenParametersBralatraSfdc), transient: true);
            ioc.RegisterType(typeof(IExternalPartySessionTokenParametersIxbeNex), typeof(ExternalPartySessionTokenParametersIxbeNex), transient: true);
            ioc.RegisterType(typeof(IExternalPartySessionTokenParametersWithDevice), typeof(ExternalPartySessionTokenParametersWithDevice), transient: true);
            ioc.RegisterType(typeof(IExternalPartySessionTokenParametersPhoneRegistration), typeof(ExternalPartySessionTokenParametersPhoneRegistration), transient: true);
            ioc.RegisterType(typeof(IExternalPartySessionTokenParametersPhoneRegistrationTemp), typeof(ExternalPartySessionTokenParametersPhoneRegistrationTemp), transient: true);
            // ExternalPartySessionTokenParametersFactory resolves the parameters by the provider's name.
            ioc.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersDefault), AuthenticationProviderTypesEnum.Adl.ToString(), transient: true);
            // Default and Adl both resolve to ExternalPartySessionTokenParametersDefault; the name
            // is the enum member's ToString, for example "Default".
            ioc.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersDefault), AuthenticationProviderTypesEnum.Default.ToString(), transient: true);
            // Eight provider names map onto six classes under the common interface; BralatraSfdc
            // and IxbeNex each have a class of their own.
            ioc.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersBralatraSfdc), AuthenticationProviderTypesEnum.BralatraSfdc.ToString(), transient: true);
            ioc.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersIxbeNex), AuthenticationProviderTypesEnum.IxbeNex.ToString(), transient: true);
            // Device and EvnoliaMoH share ExternalPartySessionTokenParametersWithDevice, so both
            // names give the same class, with a new instance each time.
            ioc.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersWithDevice), AuthenticationProviderTypesEnum.Device.ToString(), transient: true);
            ioc.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersWithDevice), AuthenticationProviderTypesEnum.EvnoliaMoH.ToString(), transient: true);
            // The two phone-registration names map to separate classes: Registration to the plain
            // class and PhoneRegistrationTemp to the temporary one.
            ioc.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersPhoneRegistration), AuthenticationProviderTypesEnum.Registration.ToString(), transient: true);
            ioc.RegisterType(typeof(IExternalPartySessionTokenParameters), typeof(ExternalPartySessionTokenParametersPhoneRegistrationTemp), AuthenticationProviderTypesEnum.PhoneRegistrationTemp.ToString(), transient: true);
        }
    }
}
