/*
 * Looks up users for an account in two ways, each within its own HC_DBEntities context that is
 * disposed before returning. GetUsersForAccountByEmail matches enabled, non-administrator users of
 * one vendor by email prefix, deduplicates the projected rows and copies them into IUserResponse
 * objects taken from the IoC container. GetUsersForAccount finds a resident by account identifier
 * or panel id, gathers the caregivers, vendor administrators and resident asked for, and converts
 * each with CreateAdlUserFromCmsUser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
    {
        public IList<IUserResponse> GetUsersForAccountByEmail(string emailPrefix, int vendorId, IEnumerable<AdlUserRolesEnum> userTypes = null, IEnumerable<CareGiverType> careGiverTypes = null)
        {
            var userLst = new List<IUserResponse>();
            // The query also lowercases Email, so the prefix match ignores case; " Ann" becomes
            // "ann" and matches "Anna@x". A null prefix throws here, before the context is opened.
            emailPrefix = emailPrefix.Trim().ToLower();

            using (var ctx = new HC_DBEntities())
            {
                // Both SelectMany calls with DefaultIfEmpty are left joins, so a user with several
                // CpUsrTbl rows yields one row per link (collapsed by Distinct below), and a user
                // with none still appears once.
                var residents = ctx.CmsUserTbl.Where(e=>e.Email.ToLower().StartsWith(emailPrefix)
                                                        && e.SecurityLevelId != (int)AdlUserRolesEnum.Administrator
                                                        && e.VendorId == vendorId 
                                                        && e.bDisable == false)
                        .SelectMany(cm => ctx.CpUsrTbl.Where(cu => cm.CmsUserId == cu.iUsrId).DefaultIfEmpty(),
                            (cm, cu) => new { cm, cu })
                        .SelectMany(@t => ctx.CpTbl.Where(cp => cp.CpId == t.cu.iCpId).DefaultIfEmpty(),
                            (@t, cp) => new { @t.cm, @t.cu, cp }).Select(e => new
                            {
                                e.cm.VendorId,
                                e.cm.CmsUserId,
                                e.cm.CmsUserName,
                                e.cm.GeneralId,
                                e.cm.ResidentCode,
                                Gender = e.cm.Gender == false ? GenderType.Male : GenderType.Female,
                                e.cm.FirstName,
                                e.cm.LastName,
                                e.cm.Email,
                                SecurityLevelId = e.cm.SecurityLevelId == (int)AdlUserRolesEnum.Caregiver ? "CareGiver" : "Resident",
                                e.cm.IsReadOnly
                            
                            });

                // The query runs only when enumerated here, so this loop must stay inside the
                // using block. Distinct compares every projected field, all taken from the user
                // row.
                foreach (var user in residents.Distinct())
                {
                    // Each row gets its own instance from the container rather than a shared
                    // object.
                    var newUser = IocManager.Instance.Resolve<IUserResponse>();
                    newUser.VendorId = user.VendorId;
                    newUser.Gender = user.Gender;
                    newUser.UserName = user.CmsUserName;
                    newUser.FirstName = user.FirstName;
                    newUser.LastName = user.LastName;
                    newUser.Email = user.Email;
                    newUser.UserId = user.CmsUserId;
                    newUser.IdentificationNumber = user.GeneralId;
                    // UserType holds a string: only the Caregiver security level gives
                    // "CareGiver", and every other non-administrator level gives "Resident".
                    newUser.UserType = user.SecurityLevelId;
                    newUser.IsReadOnly = user.IsReadOnly;

                    userLst.Add(newUser);
                }
            }

            return userLst;
        }

        public IList<IBaseAdlUser> GetUsersForAccount(string accountIdentifier, int panelId,
            IEnumerable<AdlUserRolesEnum> userTypes, IEnumerable<CareGiverType> careGiverTypes)
        {
            var usersRetVal = new List<IBaseAdlUser>();

            // A null or empty role list means every AdlUserRolesEnum value, so caregivers,
            // administrators and the resident are all returned.
            if (userTypes == null || !userTypes.Any())
            {
                var curEnumValues = Enum.GetValues(typeof(AdlUserRolesEnum));
                userTypes = curEnumValues.OfType<AdlUserRolesEnum>();
            }

            using (var ctx = new HC_DBEntities())
            {
                // The panel id is tried only when the account identifier finds no resident.
                var patinet = CmsUserExtender.GetResident(ctx, accountIdentifier) ?? CmsUserExtender.GetResident(ctx, panelId);
                if (patinet == null)
                {
                    // Without a resident there is no user or vendor to search from, so the result
                    // is empty.
                    return usersRetVal;
                }
                IEnumerable<ExtendedCmsUser> careGivers = new List<ExtendedCmsUser>();
                if (userTypes.Contains(AdlUserRolesEnum.Caregiver))
                {
                    // Caregivers are found by the resident's user id and filtered by
                    // careGiverTypes.
                    careGivers = GetCareGivers(ctx, patinet.CmsUser.CmsUserId, careGiverTypes);
                }
                IEnumerable<ExtendedCmsUser> admins = new List<ExtendedCmsUser>();
                if (userTypes.Contains(AdlUserRolesEnum.Administrator))
                {
                    // Administrators are those of the resident's vendor.
                    admins = GetAdministrators(ctx, patinet.CmsUser.VendorId);
                }

                // Union drops users that appear in both sets, using the type's equality. The
                // result keeps caregivers first, then administrators, and the resident last.
                var unified = careGivers.Union(admins).ToList();
                if (userTypes.Contains(AdlUserRolesEnum.Resident))
                {
                    unified.Add(patinet);
                }

                foreach (var user in unified)
                {
                    usersRetVal.Add(CreateAdlUserFromCmsUser(user));
                }
            }

            return usersRetVal;
        }
    }
}
