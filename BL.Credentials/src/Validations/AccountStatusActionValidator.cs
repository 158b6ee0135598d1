/*
 * Decides from account status whether a session user may act and whether an alert about a panel
 * should be sent. Authorize first checks the user's vendor: only a vendor whose external id equals
 * BralatraSFDCKey, ignoring case, is checked, and users of any other vendor pass. For that vendor,
 * a VendorTech passes only when one of their technician or auto accounts is marked lost. A
 * Resident is refused only while their account is in inboxing, and other roles pass. ShouldNotify
 * finds the account behind the alert's panel and suppresses the message when the account is
 * missing or its status id is 1.
 */
using System;
using System.Linq;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.ExternalParties;
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Credentials.Validations
{
    public class AccountStatusActionValidator : IAccountStatusActionValidator
    {
        private readonly IAdlAccountHandler _accountHandler;
        private readonly IPanelsDataManagerAdl _panelsDataManager;
        private readonly IVendorsDal _vendorsDal;
        private readonly IAccountsDataAccess _accountsDataAccess;

        public AccountStatusActionValidator(IAdlAccountHandler accountHandler, IPanelsDataManagerAdl panelsDataManager, IVendorsDal vendorsDal, IAccountsDataAccess accountsDataAccess)
        {
            _accountHandler = accountHandler;
            _panelsDataManager = panelsDataManager;
            _vendorsDal = vendorsDal;
            _accountsDataAccess = accountsDataAccess;
        }

        public bool Authorize(IAdlSessionUser sessionUser)
        {
            if (!ShouldRunAuthorize(sessionUser))
                return true;

            switch (sessionUser.Role)
            {
                case AdlUserRolesEnum.VendorTech:
                    // Accounts arrive grouped, and each group's account numbers go to one status
                    // lookup together.
                    var accounts = _accountHandler.GetAccounts(sessionUser, [CareGiverType.Technician, CareGiverType.Auto]);

                    foreach (var account in accounts.Values)
                    {
                        var accountNumbers = account.Select(p => p.AccountNumber).ToList();

                        var dictionaryAccountStatus = _accountsDataAccess.GetAccountsCurrentStatus(accountNumbers);
                        if (dictionaryAccountStatus != null)
                        {
                            // A match needs the status DisplayName to equal the enum member's name
                            // exactly, since == is case-sensitive.
                            if (dictionaryAccountStatus.Any(o => o.Value.DisplayName == BralatraAccountStatusesEnum.AccountLost.ToString()))
                                return true;
                        }
                    }
                    // Reached when no group holds a lost account, and also when there are no
                    // accounts at all.
                    return false;

                case AdlUserRolesEnum.Resident:
                    var accountNumber = _panelsDataManager.GetAccountNumberByResident(sessionUser.UserId);
                    var accountStatus = _accountsDataAccess.GetAccountStatus(accountNumber);
                    // A null status or any status other than inboxing falls through to the
                    // unconditional return true below.
                    if (accountStatus != null)
                        if (accountStatus.DisplayName == BralatraAccountStatusesEnum.AccountInboxing.ToString())
                            return false;
                            return true;

                default:
                    return true;
            }
        }

        private bool ShouldRunAuthorize(IAdlSessionUser sessionUser)
        {
            var vendor = _vendorsDal.GetVendor(sessionUser.VendorId, true);
            // A vendor with no external id is treated as not needing the check.
            if (vendor.VendorExternalId != null &&
                vendor.VendorExternalId.Equals(BralatraConstants.BralatraSFDCKey, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        public bool ShouldNotify(IAlertMsg message)
        {
            var accountNumber = _panelsDataManager.GetPanelAccountByCpId(message.PanelId);
            var account = _accountsDataAccess.GetAccount(accountNumber);
            if (account == null)
            {
                return false;
            }
            // Status id 1 also blocks the alert, the same as a missing account.
            if (account.Status.Id == 1)
            {
                return false;
            }
            return true;
        }
    }
}
