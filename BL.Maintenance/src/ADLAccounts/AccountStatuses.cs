/*
 * Holds a vendor's account statuses as a list, matched by display name without regard to case. It
 * picks a default status, merges incoming statuses by name, and runs every validator registered in
 * the container over the whole list before a save.
 */
using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Vendors;

namespace BL.Maintenance.ADLAccounts
{
    [Log]
    public class AccountStatuses : List<IAccountStatus>, IAccountStatuses
    {
        public IAccountStatus GetDefault()
        {
            // If several entries are flagged, the first in list order wins. If none is flagged,
            // ids 3 and 1 give the status with Id 1. An empty list gives null.
            return this.FirstOrDefault(o => o.IsDefault) ?? this.OrderBy(o => o.Id).FirstOrDefault();
        }

        public void AddOrUpdate(IAccountStatus accountStatus)
        {
            // An existing entry with the same name keeps its identity and only takes Description
            // and IsDefault. Other entries' IsDefault flags are left unchanged.
            var accountStatusByDisplayName = GetBy(accountStatus.DisplayName);
            if (accountStatusByDisplayName.IsNull())
            {
                accountStatusByDisplayName = accountStatus;
                Add(accountStatusByDisplayName);
            }

            accountStatusByDisplayName.Description = accountStatus.Description;
            accountStatusByDisplayName.IsDefault = accountStatus.IsDefault;
        }

        public IAccountStatus GetBy(string displayName)
        {
            // Entries whose DisplayName is null never match.
            return this.FirstOrDefault(o => o.DisplayName != null && o.DisplayName.Equals(displayName, System.StringComparison.InvariantCultureIgnoreCase));
        }
    
        public void ValidateBeforeSave()
        {
            foreach (var accountStatusesAddOrUpdateValidatior in IocManager.Instance.ResolveAll<IAccountStatusesAddOrUpdateValidatior>())
            {
                accountStatusesAddOrUpdateValidatior.Validate(this);
            }
        }
    }
}
