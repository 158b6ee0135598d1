using Newtonsoft.Json;
using ElraRa.Infrastructure.Communication.Affiliated;
using ElraRa.Infrastructure.Exceptions.ExternalParty;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Utilities;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// Provides functionality for managing communication with an external party.
    /// </summary>
    public class ExternalPartyAffiliatedRequestDispatcherAccount : ExternalPartyAffiliatedRequestDispatcherBase, IAffiliatedRequestDispatcherAccount
    {
        /// <summary>
        /// Represents a collection of additional parameters and configuration groups
        /// used for account-related operations.
        /// </summary>
        private IAffiliatedConfigurationParametersGroupsAccount _parametersGroupsAccount;

        /// <summary>
        /// Initializes a new instance of the account request dispatcher with the specified web request dispatcher.
        /// </summary>
        public ExternalPartyAffiliatedRequestDispatcherAccount(IWebRequestDispatcher webRequestDispatcher) : base(webRequestDispatcher)
        {
        }

        /// <summary>
        /// Gets the token used for authentication and authorization when making API requests.
        /// </summary>
        protected override IAffiliatedConfigurationRequestTokenParameters TokenParameters => _parametersGroupsAccount.AffiliatedConfigurationAccountToken;

        /// <summary>
        /// Initializes the account request dispatcher with the specified affiliated configuration parameters.
        /// </summary>
        /// <param name="affiliatedConfigurationParameters">Configuration parameters for the account request dispatcher.</param>
        public override void Init(IAffiliatedConfigurationParametersGroups affiliatedConfigurationParameters)
        {
            // Init stores the groups without a null check, so every other member depends on Init
            // having run first. Before that, TokenParameters and the request methods fail with a
            // NullReferenceException when they read _parametersGroupsAccount.
            _parametersGroupsAccount = affiliatedConfigurationParameters;
        }

        /// <summary>
        /// Retrieves account information based on the specified account.
        /// </summary>
        /// <param name="account">The account for which the account information is to be retrieved.</param>
        /// <returns>The account information associated with the specified account.</returns>
        public string GetAccount(string account)
        {
            var parameters = _parametersGroupsAccount.AffiliatedConfigurationAccountGet;

            var request = new AffiliatedGetAccountRequest
            {
                Account = account,
                ClientId = parameters.ClientId,
                Url = string.Format(parameters.Url, account),
                ContentType = parameters.ContentType,
                Method = parameters.Method,
                Data = string.Empty
            };

            // Each operation reads its own parameter group from the configuration, so client id,
            // URL, content type and method can differ per operation. The shared send helper is
            // used for every call.
            var response = SendRequestWithUnauthorizedCatch(request);

            switch (response.ResponseType)
            {
                case AffiliatedResponseTypesEnum.AccountNotFound:
                    // A missing account is an expected result, not an error, so no exception is
                    // raised here.
                    return null;
                case AffiliatedResponseTypesEnum.AccountReceived:
                    // An account that exists but has no phones gives an empty string, never null.
                    // That keeps it distinct from AccountNotFound, which returns null.
                    return ((AffiliatedGetAccountResponseSuccess)response).MobilePhones ?? string.Empty;
                default:
                    // Any response type other than the two handled above is reported as an
                    // authentication failure with E_SendFailed, even when the service sent a
                    // different kind of answer. Callers can tell "not found" apart from "failed"
                    // only through the null return versus this exception.
                    throw new ExternalPartyAuthenticationException
                    {
                        Response = ResponseCode.E_SendFailed
                    };
            }
        }

        /// <summary>
        /// Sets the specified account with the given phones.
        /// </summary>
        /// <param name="account">The account to set.</param>
        /// <param name="phones">The phones to associate with the account.</param>
        public bool SetAccount(string account, string phones)
        {
            var parameters = _parametersGroupsAccount.AffiliatedConfigurationAccountSet;

            var request = new AffiliatedSetAccountRequest
            {
                Account = account,
                ClientId = parameters.ClientId,
                Url = string.Format(parameters.Url, account),
                ContentType = parameters.ContentType,
                Method = parameters.Method,
                Data = phones
            };

            var response = SendRequestWithUnauthorizedCatch(request);

            switch (response.ResponseType)
            {
                case AffiliatedResponseTypesEnum.SetAccountError:
                    // SetAccountError is a rejection reported by the service, not a transport
                    // failure, so the caller gets false instead of an exception.
                    return false;

                case AffiliatedResponseTypesEnum.SetAccountSuccess:
                    return true;

                default:
                    throw new ExternalPartyAuthenticationException
                    {
                        Response = ResponseCode.E_SendFailed
                    };
            }
        }

        /// <summary>
        /// Activates the specified account.
        /// </summary>
        /// <param name="account">The account to activate.</param>
        public bool ActivateAccount(string account)
        {
            var parameters = _parametersGroupsAccount.AffiliatedConfigurationActivateAccount;

            var request = new AffiliatedActivateAccountRequest
            {
                Account = account,
                ClientId = parameters.ClientId,
                Url = string.Format(parameters.Url, account),
                ContentType = parameters.ContentType,
                Method = parameters.Method
            };

            var response = SendRequestWithUnauthorizedCatch(request);

            switch (response.ResponseType)
            {
                case AffiliatedResponseTypesEnum.AccountActivated:
                    return true;

                case AffiliatedResponseTypesEnum.ActivateAccountError:
                    // An activation the service refuses comes back as false. Only response types
                    // this method does not recognise throw.
                    return false;

                default:
                    throw new ExternalPartyAuthenticationException
                    {
                        Response = ResponseCode.E_SendFailed
                    };
            }
        }

        /// <summary>
        /// Deletes the specified account.
        /// </summary>
        /// <param name="account">The account to be deleted.</param>
        public bool DeleteAccount(string account)
        {
            var parameters = _parametersGroupsAccount.AffiliatedConfigurationDeleteAccount;

            var request = new AffiliatedDeleteAccountRequest
            {
                Account = account,
                ClientId = parameters.ClientId,
                Url = string.Format(parameters.Url, account),
                ContentType = parameters.ContentType,
                Method = parameters.Method
            };

            var response = SendRequestWithUnauthorizedCatch(request);

            switch (response.ResponseType)
            {
                case AffiliatedResponseTypesEnum.DeleteAccountError:
                    // A refused delete gives false. Unrecognised responses still throw the
                    // authentication exception.
                    return false;

                case AffiliatedResponseTypesEnum.AccountDeleted:
                    return true;

                default:
                    throw new ExternalPartyAuthenticationException
                    {
                        Response = ResponseCode.E_SendFailed
                    };
            }
        }

        /// <summary>
        /// Deactivates an account with the specified account number.
        /// </summary>
        /// <param name="account">The account number of the account to be deactivated.</param>
        public bool DeactivateAccount(string account)
        {
            var parameters = _parametersGroupsAccount.AffiliatedConfigurationDeactivateAccount;

            var request = new AffiliatedDeactivateAccountRequest
            {
                Account = account,
                ClientId = parameters.ClientId,
                Url = string.Format(parameters.Url, account),
                ContentType = parameters.ContentType,
                Method = parameters.Method
            };

            var response = SendRequestWithUnauthorizedCatch(request);

            switch (response.ResponseType)
            {
                case AffiliatedResponseTypesEnum.DeactivateAccountError:
                    // A refused deactivation gives false. Unrecognised responses still throw the
                    // authentication exception.
                    return false;

                case AffiliatedResponseTypesEnum.AccountDeactivated:
                    return true;

                default:
                    throw new ExternalPartyAuthenticationException
                    {
                        Response = ResponseCode.E_SendFailed
                    };
            }
        }

        /// <summary>
        /// Creates an account using the specified account creation parameters.
        /// </summary>
        /// <param name="accountCreateRequestParameters">The parameters used for creating the account.</param>
        public bool AccountCreate(AffiliatedAccountCreateRequestParameters accountCreateRequestParameters)
        {
            var parameters = _parametersGroupsAccount.AffiliatedConfigurationCreateAccount;

            var request = new AffiliatedAccountCreateRequest
            {
                Account = accountCreateRequestParameters.Account,
                ClientId = parameters.ClientId,
                Url = string.Format(parameters.Url, accountCreateRequestParameters.Account),
                ContentType = parameters.ContentType,
                Method = parameters.Method,
                Data = JsonConvert.SerializeObject(accountCreateRequestParameters)
            };

            var response = SendRequestWithUnauthorizedCatch(request);

            switch (response.ResponseType)
            {
                case AffiliatedResponseTypesEnum.AccountAlreadyExist:
                    // A duplicate create is not an error. It returns false so the caller can treat
                    // the account as already present.
                    return false;

                case AffiliatedResponseTypesEnum.AccountCreated:
                    return true;

                default:
                    throw new ExternalPartyAuthenticationException
                    {
                        Response = ResponseCode.E_SendFailed
                    };
            }
        }
        /// <summary>
        /// Gets the type of the dispatcher for handling affiliated requests.
        /// </summary>
        public override AffiliatedRequestDispatcherTypes DispatcherType => AffiliatedRequestDispatcherTypes.DispatcherTypeAccount;
    }
}
