/*
 * Validates and applies account status changes for a vendor's accounts, and looks up a vendor's
 * default or named status. SetAccountStatus first checks through the allowed-actions validator
 * that both the account and the status name belong to the vendor. It then resolves the name
 * against the vendor's statuses and stores the matching status id through the accounts data
 * access. The default lookup reads statuses from the accounts data access, while the name lookups
 * read them from the vendor record.
 */
using System;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Validations;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ADLAccounts
{
    [Log]
    public class AccountStatusHandler : IAccountStatusHandler
    {
        readonly IAllowedActionsValidatorHandler _allowedActionsValidatorHandler;
        readonly IServicePackageDataAccess _servicePackageDataAccess;
        readonly IVendorsDal _vendorsDal;
        readonly IAccountsDataAccess _accountsDataAccess;

        public AccountStatusHandler(IAllowedActionsValidatorHandler allowedActionsValidatorHandler, IServicePackageDataAccess servicePackageDataAccess, IVendorsDal vendorsDal, IAccountsDataAccess accountsDataAccess)
        {
            _allowedActionsValidatorHandler = allowedActionsValidatorHandler;
            _servicePackageDataAccess = servicePackageDataAccess;
            _vendorsDal = vendorsDal;
            _accountsDataAccess = accountsDataAccess;
        }

        public void SetAccountStatus(string account, string status, int vendorId)
        {
            // The ownership checks run before the vendor is loaded, so an account or a status of
            // another vendor fails without a vendor lookup.
            if (!_allowedActionsValidatorHandler.IsAccountBelongsToVendor(vendorId, account) || !_allowedActionsValidatorHandler.IsAccountStatusBelongsToVendor(vendorId, status))
            {
                throw new ServicePackageValidationException {Response = ResponseCode.ValidationException_AccounBelongsToDifferentVendors};
            }

            // The match ignores case, so "active" finds a status displayed as "Active". The
            // resolved status's Id, not the name passed in, is what gets stored.
            var setStatus = _vendorsDal.GetVendor(vendorId, true).AccountStatuses.FirstOrDefault(ac => ac.DisplayName.Equals(status, StringComparison.InvariantCultureIgnoreCase));
            if (setStatus.IsNull())
            {
                // This uses the same response code as the ownership failure above, so callers tell
                // the two cases apart only by the additional details that name the missing status.
                throw new ServicePackageValidationException {Response = ResponseCode.ValidationException_AccounBelongsToDifferentVendors, AdditionalDetails = $"The status {status} cann't be found."};
            }

            _accountsDataAccess.SetAccountStatus(account, setStatus.Id);
        }

        public IAccountStatus GetDefaultAccountStatus(int vendorId)
        {
            // GetDefault returns the status flagged as default, or else the one with the lowest
            // Id.
            return _accountsDataAccess.GetVendorsAccountStatuses(vendorId).GetDefault();
        }

        public IAccountStatus GetAccountStatusByName(int vendorId, string status)
        {
            // Returns null when no display name matches. Unlike SetAccountStatus, no ownership
            // check runs here.
            return _vendorsDal.GetVendor(vendorId, true).AccountStatuses.FirstOrDefault(ac => ac.DisplayName.Equals(status, StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
