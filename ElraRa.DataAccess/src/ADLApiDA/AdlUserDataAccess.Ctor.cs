/*
 * Constructor part of the partial AdlUserDataAccess. It creates a logger for the Users logical
 * unit and stores the injected collaborators (date provider, preference DALs, association
 * validator, account, vendor, token and service package access) in readonly fields that the
 * class's other parts use. No argument is checked for null, so a null dependency is stored as is
 * and fails only when a method uses it.
 */
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.DataAccess;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Security;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.ServicePackages;

namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
    {
        /// <summary>
        /// Each instance creates its own logger, tagged with this type and the Users logical unit.
        /// </summary>
        private readonly Logger _logger = new Logger(typeof(AdlUserDataAccess), ElraRaLogicalUnit.Users);
        private readonly IDateTimeProviderDataAccess _dateTimeProviderDataAccess;
        private readonly INotificationPreferencesDal _notificationPreferencesDal;
        private readonly IAlertPreferencesDefaultsDal _alertPreferencesDefaultsDal;
        private readonly IAdlAssociateUserToAccountValidator _adlAssociateUserToAccountValidator;
        private readonly IAccountsDataAccess _accountsDataAccess;
        private readonly IVendorsDal _vendorsDal;
        private readonly ISecurityTokenHandler _tokenGenerator;
        private readonly IServicePackageDataAccess _servicePackageDataAccess;

        public AdlUserDataAccess(IDateTimeProviderDataAccess dateTimeProviderDataAccess, INotificationPreferencesDal notificationPreferencesDal,
            IAlertPreferencesDefaultsDal alertPreferencesDefaultsDal, IAdlAssociateUserToAccountValidator adlAssociateUserToAccountValidator,
            IAccountsDataAccess accountsDataAccess, IVendorsDal vendorsDal, ISecurityTokenHandler tokenGenerator, IServicePackageDataAccess servicePackageDataAccess)
        {
            // Assignments only; nothing is queried or validated while the object is constructed.
            _dateTimeProviderDataAccess = dateTimeProviderDataAccess;
            _notificationPreferencesDal = notificationPreferencesDal;
            _alertPreferencesDefaultsDal = alertPreferencesDefaultsDal;
            _adlAssociateUserToAccountValidator = adlAssociateUserToAccountValidator;
            _accountsDataAccess = accountsDataAccess;
            _vendorsDal = vendorsDal;
            _tokenGenerator = tokenGenerator;
            _servicePackageDataAccess = servicePackageDataAccess;
        }
    }
}
