/*
 * Checks whether a caregiver user may be linked to, or change caregiver type on, a resident's
 * account, and throws BaseServerException with a specific ResponseCode when it may not. It finds
 * the resident by account identifier, or by panel id if that fails. It then builds one query over
 * the resident's share rows joined to users who are not disabled. When adding, it rejects a user
 * name that is already linked. It then reads the Primary and Secondary caps for the resident's
 * service package from the vendor's settings and counts the other caregivers of the requested type
 * against them.
 */
using LORRITOR.Zeus.Core.Model.Enums;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.DataAccess.ADLApiDA
{
    public class AdlAssociateUserToAccountValidator : IAdlAssociateUserToAccountValidator
    {
        /// <summary>
        /// Supplies per-vendor configuration whose UsersLimitationForServiceType entries set the
        /// caregiver caps.
        /// </summary>
        private readonly IAdlSettingsHandler _adlSettingsHandler;

        public AdlAssociateUserToAccountValidator(IAdlSettingsHandler adlSettingsHandler)
        {
            _adlSettingsHandler = adlSettingsHandler;
        }

        /// <summary>
        /// Returns normally when the association is allowed. isAdd turns on only the duplicate-name
        /// check, so a type change with isAdd false runs just the cap checks.
        /// </summary>
        public void Validate(bool isAdd, string accountIdentifier, int panelId, ICareGiverAdlUser careGiverUser, CareGiverType newCareGiverType)
        {
            // The query built below is deferred and runs inside Any and Count, so it must stay
            // inside this using block, before the context is disposed.
            using (var hCRepository = new ADLDbModel.HC_DBEntities())
            {
                // panelId is consulted only when the account identifier lookup returns null.
                ExtendedCmsUser resident = CmsUserExtender.GetResident(hCRepository, accountIdentifier) ?? CmsUserExtender.GetResident(hCRepository, panelId);
                if (resident == null)
                {
                    throw new BaseServerException($"{ResponseCode.AdlCaregiverUserNotAssociatedDueToException}{Environment.NewLine}AssociateUser failed!")
                    {
                        Response = ResponseCode.AdlCaregiverUserNotAssociatedDueToException
                    };

                }

                // Rows whose joined user has bDisable null or false are kept, so disabled
                // caregivers count neither as duplicates nor toward the caps.
                var query = hCRepository.ShareInfTbl
                                                        .Where(o => o.PatientId == resident.CmsUser.CmsUserId)
                                                        .Join(hCRepository.CmsUserTbl, sit => sit.ShareUserId, cut => cut.CmsUserId, (tbl, userTbl) => new { tbl, userTbl.bDisable, userTbl.CmsUserName })
                                                        .Where(tbl => tbl.bDisable == null || (tbl.bDisable != null && tbl.bDisable == false));

                if (isAdd)
                {
                    // Duplicates are matched on CmsUserName against the caregiver's UserName, not
                    // on user id.
                    if (query.Any(o => o.CmsUserName == careGiverUser.UserName))
                    {
                        throw new BaseServerException($"{ResponseCode.AdlCaregiverUserNotAssociatedDueToDuplicateUser}{Environment.NewLine}AssociateUser failed!")
                        {
                            Response = ResponseCode.AdlCaregiverUserNotAssociatedDueToDuplicateUser
                        };

                    }
                }

                var panelServicePackage = resident.PanelServicePackage.Value;
                var db = _adlSettingsHandler.GetVendorConfigurationSettings(careGiverUser.VendorId);


                // int.MaxValue means no cap when the vendor has no entry for this package or no
                // limit for a type, since Count never reaches it in practice.
                int maxPrimary = int.MaxValue;
                int maxSecondary = int.MaxValue;

                // If several entries share the package, the first one wins.
                var usersLimitations = db.UsersLimitationForServiceType.FirstOrDefault(o =>
                {
                    return o.PanelServicePackage == panelServicePackage;
                });
                if (usersLimitations != null)
                {
                    var byType = usersLimitations.UserLimitation.FirstOrDefault(ul => ul.CareGiverType == CareGiverType.Primary);
                    if (byType != null)
                    {
                        maxPrimary = byType.MaxValue;
                    }
                    byType = usersLimitations.UserLimitation.FirstOrDefault(ul => ul.CareGiverType == CareGiverType.Secondary);
                    if (byType != null)
                    {
                        maxSecondary = byType.MaxValue;
                    }
                }
                // This is set before the checks, so the caller's object keeps the new type even
                // when an exception follows.
                careGiverUser.CareGiverType = newCareGiverType;
                if (careGiverUser.CareGiverType == CareGiverType.Primary)
                {

                    // The stored type is a string compared with the enum name, and this user's own
                    // row is excluded so re-saving a Primary does not count itself. Example:
                    // maxPrimary 2 with two other Primary caregivers gives 2 >= 2 and throws; with
                    // one other it gives 1 and passes.
                    if (query.Count(o => o.tbl.CareGiverType == CareGiverType.Primary.ToString() && o.tbl.ShareUserId != careGiverUser.UserId) >= maxPrimary)
                    {
                        throw new BaseServerException($"{ResponseCode.AdlCaregiverUserNotAssociatedDueToLimitationException}{Environment.NewLine}AssociateUser failed!")
                        {
                            Response = ResponseCode.AdlCaregiverUserNotAssociatedDueToLimitationException
                        };

                    }
                }

                // A type that is neither Primary nor Secondary skips both cap checks.
                if (careGiverUser.CareGiverType == CareGiverType.Secondary)
                {

                    if (query.Count(o => o.tbl.CareGiverType == CareGiverType.Secondary.ToString() && o.tbl.ShareUserId != careGiverUser.UserId) >= maxSecondary)
                    {
                        throw new BaseServerException($"{ResponseCode.AdlCaregiverUserNotAssociatedDueToSecondaryLimitationException}{Environment.NewLine}AssociateUser failed!")
                        {
                            Response = ResponseCode.AdlCaregiverUserNotAssociatedDueToSecondaryLimitationException
                        };

                    }

                }
            }
        }
    }
}
