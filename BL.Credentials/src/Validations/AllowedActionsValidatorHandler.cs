/*
 * Answers yes/no questions about whether a vendor, administrator, caregiver or resident is linked
 * to a given account, using the vendors data layer and the users handler. Each public check
 * catches any exception and returns false, so a failed lookup denies access instead of throwing.
 * The two caregiver checks share one private helper that lists the account's caregiver users
 * filtered by caregiver type. Administrators are checked through the vendor that owns the account.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Validations;
using ElraRa.Infrastructure.Interfaces.Vendors;

namespace BL.Credentials.Validations
{
	public class AllowedActionsValidatorHandler : IAllowedActionsValidatorHandler
	{
		private readonly IVendorsDal _vendorsDal;
		private readonly IUsersHandler _usersHandler;

		public AllowedActionsValidatorHandler(IVendorsDal vendorsDal, IUsersHandler usersHandler)
		{
			_vendorsDal = vendorsDal;
			_usersHandler = usersHandler;
		}

		public bool IsAccountBelongsToVendor(int vendorId, string account)
		{
			try
			{
				var vendorIdFromAccount = _vendorsDal.GetVendorIdByAccountId(account);

				// True only when the ids are equal; a different vendor or any lookup failure gives
				// false.
				return vendorId == vendorIdFromAccount;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool IsAccountStatusBelongsToVendor(int vendorId, string status)
		{
			try
			{
				var account = _vendorsDal.GetVendor(vendorId, true);

				// Compares the status with the vendor's account status display names, ignoring
				// case, so "active" matches "Active".
				return account.AccountStatuses.Any(ac => ac.DisplayName.Equals(status, StringComparison.InvariantCultureIgnoreCase));
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool IsUserAdministratorOrMasterCareGiver(IBaseAdlUser adlUser, string accountId)
		{
			try
			{
				if (adlUser == null)
					return false;

				// Every other role goes to the master caregiver check. If the user is not a
				// caregiver, the cast gives null and the helper returns false.
				if (adlUser.Role == AdlUserRolesEnum.Administrator)
				{
					return IsAccountBelongsToVendor(adlUser.VendorId, accountId);
				}
				else
				{
					return IsUserMasterCaregiver(adlUser as ICareGiverAdlUser, accountId);
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool IsUserMasterCaregiver(ICareGiverAdlUser careGiverUser, string accountId)
		{
			try
			{
				return IsCaregiverForAccount(careGiverUser, accountId, new List<CareGiverType>
				{
					CareGiverType.MasterCareGiver
				});
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool IsUserCaregiver(ICareGiverAdlUser careGiverUser, string accountId)
		{
			try
			{
				// Accepts both master and ordinary caregivers, while IsUserMasterCaregiver accepts
				// only masters.
				return IsCaregiverForAccount(careGiverUser, accountId, new List<CareGiverType>
				{
					CareGiverType.MasterCareGiver,
					CareGiverType.CareGiver
				});
			}
			catch (Exception)
			{
				return false;
			}
		}

		public bool IsUserResident(IResidentAdlUser residetUser, string accountId)
		{
			try
			{
				if (residetUser is null)
					return false;

				var users = _usersHandler.GetUsersForAccount(accountId, 0, new[] { AdlUserRolesEnum.Resident }, null);
				return users.Any(o => o.UserId == residetUser.UserId);
			}
			catch (Exception)
			{
				return false;
			}
		}

		private bool IsCaregiverForAccount(ICareGiverAdlUser careGiverUser, string accountId, List<CareGiverType> careGiverTypes)
		{
			try
			{
				if (careGiverUser is null)
					return false;

				// Membership is decided by matching UserId among the account's users with the
				// CareGiver role and one of the given caregiver types.
				var users = _usersHandler.GetUsersForAccount(accountId, 0, new[] { AdlUserRolesEnum.CareGiver }, careGiverTypes);

				return users.Any(o => o.UserId == careGiverUser.UserId);
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
