/*
 * Credential checks are delegated: CredentialsValidator asks a factory for a concrete
 * ICredentialsValidator and forwards all four arguments unchanged to it. CredentialsValidatorBase
 * gives concrete validators a logger and access to user data.
 */
using BL.Credentials.Validations;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials;
using ElraRa.Infrastructure.Interfaces.Panel;

namespace BL.Credentials
{
    public class CredentialsValidator : ICredentialsValidator
    {
        private readonly CredentialsValidtorFactory _credentialsValidatorFactory =
            new CredentialsValidtorFactory();

        public CredentialsValidationResult ValidateCredentials(string userName, string password, int? panelId, CredentialsValidationInput inputParameters)
        {
            // The panel id wins when present; the user name is used for selection only when
            // panelId is null.
            return (panelId.HasValue ? _credentialsValidatorFactory.GetBy(panelId.Value) : _credentialsValidatorFactory.GetBy(userName)).ValidateCredentials(userName,
                password, panelId, inputParameters);
        }
    }

    public abstract class CredentialsValidatorBase : ICredentialsValidator
    {
        protected IADLUserDataAccess UsersDataManager
        {
            // Resolved from the IoC container on first read and then reused on later reads.
            get { return _usersDataManager ?? (_usersDataManager = IocManager.Instance.Resolve<IADLUserDataAccess>()); }
        }
        private IADLUserDataAccess _usersDataManager;
        protected readonly ElraRa.Infrastructure.Logging.Logger Logger =new ElraRa.Infrastructure.Logging.Logger(typeof(CredentialsValidatorBase), ElraRa.Infrastructure.Logging.Entites.ElraRaLogicalUnit.Users);

        public abstract CredentialsValidationResult ValidateCredentials(string userName, string password, int? panelId, CredentialsValidationInput inputParameters);
    }
}
