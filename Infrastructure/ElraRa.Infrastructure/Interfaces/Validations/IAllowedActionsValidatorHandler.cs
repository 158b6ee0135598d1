/*
 * Authorization checks: whether an account or an account status belongs to a vendor, and whether a
 * given user holds a role, such as administrator, master caregiver, caregiver or resident, on an
 * account identified by string.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Validations
{
    public interface IAllowedActionsValidatorHandler
    {
        bool IsAccountBelongsToVendor(int vendorId, string account);
        bool IsAccountStatusBelongsToVendor(int vendorId, string status);
        bool IsUserAdministratorOrMasterCareGiver(IBaseAdlUser adlUser, string accountId);
        bool IsUserMasterCaregiver(ICareGiverAdlUser careGiverUser, string accountId);
        bool IsUserCaregiver(ICareGiverAdlUser careGiverUser, string accountId);
        bool IsUserResident(IResidentAdlUser residetUser, string accountId);
    }
}
