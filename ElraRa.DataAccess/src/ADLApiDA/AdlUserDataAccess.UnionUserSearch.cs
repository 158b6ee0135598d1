/*
 * Searches one vendor's users with optional filters and pairs each user with their panel and
 * account data, then sorts and pages the result; it also offers small lookups that go from a panel
 * to its users. SelectUnionUsers builds a deferred filtered query and runs the panel and account
 * joins in memory. It then appends the filtered users that found no join, hands the combined
 * sequence to GetUserResponsesOrder for sorting, and applies Skip and Take last.
 * GetUserIdByPanelId, GetPatientIdByPanelId and GetUser each open their own context and dispose of
 * it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.DataAccess.User;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.User;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
    {
        #region FrameWork
        /// <summary>
        /// Builds one list from two sources: filtered users joined to their panel and account, and
        /// every filtered user missing from the first part, with panel fields left empty. Both
        /// sources apply the same filters, vendor and requested user types. A user appears in the
        /// first part once for each panel
        /// and account pair it joins to. A user with no panel or account drops out of the first
        /// part.
        /// </summary>
        private List<UnionUsers> SelectUnionUsers(IUserFilter userFilter, HC_DBEntities ctx)
        {
            var UserTypesFilter = userFilter.UserTypesFilter;

            // When residents are not among the requested types, the filtered branch yields no
            // rows, and neither does the union below.
            var shouldGetResident = UserTypesFilter.Any(x => x == AdlUserRolesEnum.Resident);
            // Each clause has the form "filter value empty, or column matches", so an empty string
            // or a null or 0 user id leaves that field unrestricted. For Name, a row matches if
            // its trimmed "First Last" contains the value as given, or if either name part
            // contains the trimmed, lowercased value. On the column side, first name, last name
            // and email are trimmed and lowercased before the Contains test. Vendor, a false
            // disable flag and security level 3 always apply. The query is deferred and runs again
            // each time it is enumerated.
            var filteredUsers = ctx.CmsUserTbl
            .Where(e =>
                 (!string.IsNullOrEmpty(userFilter.Name) && ((e.FirstName.Trim() + " " + e.LastName.Trim()).Contains(userFilter.Name) || e.FirstName.Contains(userFilter.Name.Trim().ToLower()) || e.LastName.Contains(userFilter.Name.Trim().ToLower()) || string.IsNullOrEmpty(userFilter.Name)) || string.IsNullOrEmpty(userFilter.Name)) &&
                 (userFilter.UserId != null && userFilter.UserId != 0 && e.CmsUserId == userFilter.UserId || (userFilter.UserId == null || userFilter.UserId == 0)) &&
                 (!string.IsNullOrEmpty(userFilter.FirstName) && e.FirstName.Trim().ToLower().Contains(userFilter.FirstName) || string.IsNullOrEmpty(userFilter.FirstName)) &&
                 (!string.IsNullOrEmpty(userFilter.LastName) && e.LastName.Trim().ToLower().Contains(userFilter.LastName) || string.IsNullOrEmpty(userFilter.LastName)) &&
                 (!string.IsNullOrEmpty(userFilter.IdentificationNumber) && e.GeneralId.Contains(userFilter.IdentificationNumber.Trim()) || string.IsNullOrEmpty(userFilter.IdentificationNumber)) &&
                (!string.IsNullOrEmpty(userFilter.Email) && e.Email.Trim().ToLower().Contains(userFilter.Email) || string.IsNullOrEmpty(userFilter.Email)) &&
                 (!string.IsNullOrEmpty(userFilter.PhoneNumber) && e.PhoneAtHome.Contains(userFilter.PhoneNumber.Trim()) || string.IsNullOrEmpty(userFilter.PhoneNumber)) &&
                 (!string.IsNullOrEmpty(userFilter.MobileNumber) && e.MobileNum.Contains(userFilter.MobileNumber.Trim()) || string.IsNullOrEmpty(userFilter.MobileNumber)) &&
                 (!string.IsNullOrEmpty(userFilter.UserName) && e.CmsUserName.Contains(userFilter.UserName) || string.IsNullOrEmpty(userFilter.UserName)) &&
                 (!string.IsNullOrEmpty(userFilter.ServiceProviderAccountNumber) && e.ResidentCode.Contains(userFilter.ServiceProviderAccountNumber.Trim()) || string.IsNullOrEmpty(userFilter.ServiceProviderAccountNumber)) &&
                 e.VendorId == userFilter.Vendor &&
                 e.bDisable == false &&
                 e.SecurityLevelId == 3 &&
                shouldGetResident);
            // AsEnumerable moves the joins into memory, and each inner table is enumerated once
            // for every outer row. A user gets one row per matching panel link, panel and account,
            // so a user with two panels and an account for each yields two rows. UserType maps
            // Guest and Resident by security level and everything else to CareGiver. A Gender of
            // false maps to Male and any other value to Female. ToList fixes the result, so the
            // Any check below scans this list instead of running the joins again.
            var joinedUsers = filteredUsers
            .AsEnumerable()
            .SelectMany(
                cm => ctx.CpUsrTbl.AsEnumerable()
                .Where(cp => cm.CmsUserId == cp.iUsrId)
                , (cm, cu) => new { cm, cu })
            .SelectMany(
            a => ctx.CpTbl.AsEnumerable().Where(cp => cp.CpId == a.cu.iCpId)
            , (a, cp) => new { a, cp })
            .SelectMany(
            a => ctx.Accounts.AsEnumerable().Where(acc => acc.AccountNumber == a.cp.Account)
            , (a, acc) => new UnionUsers
            {
                VendorId = a.a.cm.VendorId,
                CmsUserId = a.a.cm.CmsUserId,
                CmsUserName = a.a.cm.CmsUserName,
                GeneralId = a.a.cm.GeneralId,
                UserType = ((a.a.cm.SecurityLevelId == (int)AdlUserRolesEnum.Guest) ? AdlUserRolesEnum.Guest : ((a.a.cm.SecurityLevelId == (int)AdlUserRolesEnum.Resident) ? AdlUserRolesEnum.Resident : AdlUserRolesEnum.CareGiver)).ToString(),
                CareGiver = CareGiverType.Noraml,
                FirstName = a.a.cm.FirstName,
                LastName = a.a.cm.LastName,
                Gender = (a.a.cm.Gender == false ? GenderType.Male : GenderType.Female),
                BirthDate = a.a.cm.BirthDate,
                Email = a.a.cm.Email,
                HomeAddress = a.a.cm.HomeAddress,
                PhoneAtHome = a.a.cm.PhoneAtHome,
                MobileNum = a.a.cm.MobileNum,
                LanguageID = a.a.cm.LanguageID,
                SupportEpa = DbValuesLoadingHelper.LoadFromDbNullableBool(a.cp.SupportEpa),
                accountNumber = a.cp.Account,
                iDtmfCode = (a.cp.iDtmfCode).ToString(),
                SerialNumberCustomer = a.cp.SerialNumberCustomer,
                SerialNumber = a.cp.SerialNumber,
                SimNum = a.cp.SimNum,
                SupportDeviceSync = a.cp.SupportDeviceSync,
                HasPets = a.cp.HasPets,
                Notes = a.a.cu.InstallationNotes,
                ServiceProviderAccountNumber = a.a.cm.ResidentCode,
                Name = a.cp.Name,
                ServicePackageId = acc.ServicePackageId,
                TimeZone = a.a.cu.TimeZoneId,
                PanelDeviceType = (PanelDeviceTypes)a.cp.DeviceType
            })
            .ToList();
            // The second sequence keeps only filtered users whose id never occurs in joinedUsers,
            // so the two parts share no user. For example, if user 7 joined to two panels and user
            // 9 joined to none, the result has two panel rows for 7 and one row for 9 with empty
            // panel, account and time zone fields.
            var unionUsers = joinedUsers
            .Union(filteredUsers.AsEnumerable().Where(cm => !joinedUsers.Any(j => j.CmsUserId == cm.CmsUserId)).Select(cm => new UnionUsers
            {
                VendorId = cm.VendorId,
                CmsUserId = cm.CmsUserId,
                CmsUserName = cm.CmsUserName,
                GeneralId = cm.GeneralId,
                UserType = ((cm.SecurityLevelId == (int)AdlUserRolesEnum.Guest) ? AdlUserRolesEnum.Guest : ((cm.SecurityLevelId == (int)AdlUserRolesEnum.Resident) ? AdlUserRolesEnum.Resident : AdlUserRolesEnum.CareGiver)).ToString(),
                CareGiver = CareGiverType.Noraml,
                FirstName = cm.FirstName,
                LastName = cm.LastName,
                Gender = (cm.Gender == false ? GenderType.Male : GenderType.Female),
                BirthDate = cm.BirthDate,
                Email = cm.Email,
                HomeAddress = cm.HomeAddress,
                PhoneAtHome = cm.PhoneAtHome,
                MobileNum = cm.MobileNum,
                LanguageID = cm.LanguageID,
                SupportEpa = false,
                accountNumber = string.Empty,
                iDtmfCode = string.Empty,
                SerialNumberCustomer = string.Empty,
                SerialNumber = string.Empty,
                SimNum = string.Empty,
                SupportDeviceSync = false,
                HasPets = false,
                Notes = string.Empty,
                ServiceProviderAccountNumber = string.Empty,
                Name = string.Empty,
                ServicePackageId = null,
                TimeZone = null,
                PanelDeviceType = null
            })
                );

            // Sorting happens before paging, so Skip and Take count positions in the sorted order
            // rather than in join order.
            unionUsers = GetUserResponsesOrder(userFilter, unionUsers);

            // With Skip 20 and Take 10 this returns the 21st through 30th sorted rows. A page past
            // the end gives an empty list. userFilter.Filter must not be null here.
            unionUsers = unionUsers.Skip(userFilter.Filter.Skip).Take(userFilter.Filter.Take);

            return unionUsers.ToList();
        }


        /// <summary>
        /// Sort entries apply in list order: the first is the main key and each later one breaks
        /// ties. With no sort entries the list is sorted by user id ascending.
        /// </summary>
        private IEnumerable<UnionUsers> GetUserResponsesOrder(IUserFilter userFilter, IEnumerable<UnionUsers> unionUsers)
        {
            // A null or empty OrderObj falls through to the default sort by user id.
            if (userFilter.OrderObj != null && userFilter.OrderObj.Count > 0)
            {
                IOrderedEnumerable<UnionUsers> ordered = null;
                // The local function reads the captured variable ordered. The first sort entry
                // starts the chain with OrderBy or OrderByDescending, and each later entry extends
                // it with ThenBy or ThenByDescending. For [LastName ASC, Id DESC] this gives
                // OrderBy(LastName).ThenByDescending(CmsUserId).
                IOrderedEnumerable<UnionUsers> By<TKey>(Func<UnionUsers, TKey> key, bool ascending) =>
                    ordered == null ? (ascending ? unionUsers.OrderBy(key) : unionUsers.OrderByDescending(key))
                                    : (ascending ? ordered.ThenBy(key) : ordered.ThenByDescending(key));

                // Each iteration must assign ordered, because the next call to By builds on it.
                foreach (var item in userFilter.OrderObj)
                {
                    switch (item.OrderBy)
                    {
                        case GetUserOrderByEnum.Id:
                            // Any direction other than ASC counts as descending, here and in every
                            // case below.
                            ordered = By(x => x.CmsUserId, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                        case GetUserOrderByEnum.FirstName:
                            ordered = By(x => x.FirstName, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                        case GetUserOrderByEnum.LastName:
                            ordered = By(x => x.LastName, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                        case GetUserOrderByEnum.accountNumber:
                            ordered = By(x => x.accountNumber, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                        case GetUserOrderByEnum.Email:
                            ordered = By(x => x.Email, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                        case GetUserOrderByEnum.GeneralId:
                            ordered = By(x => x.GeneralId, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                        case GetUserOrderByEnum.MobileNum:
                            ordered = By(x => x.MobileNum, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                        case GetUserOrderByEnum.PhoneAtHome:
                            ordered = By(x => x.PhoneAtHome, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                        case GetUserOrderByEnum.UserName:
                            ordered = By(x => x.CmsUserName, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                        // An OrderBy value not listed above sorts by user id in the entry's
                        // direction.
                        default:
                            ordered = By(x => x.CmsUserId, item.Direction == Infrastructure.Enums.Sort.SortDirectionTypes.ASC);
                            break;
                    }
                }

                // Sorting is deferred and runs when the caller enumerates the result.
                unionUsers = ordered;
            }
            else
            {
                unionUsers = unionUsers.OrderBy(x => x.CmsUserId);
            }

            return unionUsers;
        }

        #endregion

        #region IADLUserDataAccess

        /// <summary>
        /// Finds every user linked to the panel, then returns the ShareUserId of each share row
        /// whose PatientId matches one of those users. The list has one entry per matching pair, so
        /// an id can appear more than once, and the list is empty when nothing matches.
        /// </summary>
        public List<int> GetUserIdByPanelId(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                return ctx.ShareInfTbl.Join(ctx.CpUsrTbl, shared => shared.PatientId, cpusrtbl => cpusrtbl.iUsrId, (shared, cpusrtbl) => new { shared, cpusrtbl })
                                               .Where(x => x.cpusrtbl.iCpId == panelId)
                                               .Select(x => new { x.shared.ShareUserId })
                                               .Select(o => o.ShareUserId)
                                               .ToList();
            }
        }

        /// <summary>
        /// Returns the user id of the first link row for the panel, or null when the panel has no
        /// linked user. The query sets no order, so when several users share a panel, which one is
        /// returned is not fixed.
        /// </summary>
        public int? GetPatientIdByPanelId(int panelId)
        {
            using (var ctx = new HC_DBEntities())
            {
                var result = ctx.CpUsrTbl.FirstOrDefault(z => z.iCpId == panelId);
                if (result != null)
                    return result.iUsrId;
                return null;
            }
        }

        /// <summary>
        /// Turns each record returned by GetCmsUsers into an IBaseAdlUser, keeping that method's
        /// order.
        /// </summary>
        public List<IBaseAdlUser> GetUsers(List<int> userIds)
        {
            return GetCmsUsers(userIds).Select(CreateAdlUserFromCmsUser).ToList();
        }

        /// <summary>
        /// Opens a context for a single lookup and passes it to the overload that takes a context.
        /// The context is disposed when this method returns.
        /// </summary>
        public IBaseAdlUser GetUser(int userId)
        {
            using (var ctx = new HC_DBEntities())
            {
                return GetUser(userId, ctx);
            }
        }

        #endregion
    }
}
