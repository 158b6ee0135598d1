/*
 * User lookups of AdlUserDataAccess. The public methods resolve a user id from CmsUserTbl by user
 * name or e-mail and pass it, with the same open context, to GetUser(int, ctx). The private
 * helpers read extended users, the caregivers sharing a patient's data, a resident's alert
 * settings, and the vendor of a session's owner. Each method that creates an HC_DBEntities context
 * disposes it before returning.
 */
using System.Collections.Generic;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.Enums.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Users;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.DataAccess.ADLApiDA
{
    public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
    {
        /// <summary>
        /// Returns null when no user has this user name.
        /// </summary>
        public IBaseAdlUser GetUser(string userName)
        {
            // A null or empty name returns null without opening a database context.
            if (string.IsNullOrEmpty(userName))
            {
                return null;
            }

            using (var ctx = new HC_DBEntities())
            {
                // The projection is an int, so FirstOrDefault yields 0 when no row matches; 0 is
                // then read as no user. If several rows share the name, the first one returned by
                // the database is used, with no ordering applied.
                var userId = ctx.CmsUserTbl.Where(u => u.CmsUserName == userName).Select(u => u.CmsUserId).FirstOrDefault();
                // The open context is passed on, so the full user is read before the using block
                // disposes it.
                return userId == 0 ? null : GetUser(userId, ctx);
            }
        }

        /// <summary>
        /// Returns null when no user has this e-mail.
        /// </summary>
        public IBaseAdlUser GetUserByEmail(string email)
        {
            if (string.IsNullOrEmpty(email))
            {
                return null;
            }

            using (var ctx = new HC_DBEntities())
            {
                // Same pattern as the user-name lookup: a result of 0 means no user has this
                // e-mail.
                var userId = ctx.CmsUserTbl.Where(u => u.Email == email).Select(u => u.CmsUserId).FirstOrDefault();
                return userId == 0 ? null : GetUser(userId, ctx);
            }
        }

        private List<ExtendedCmsUser> GetCmsUsers(List<int> userIds, HC_DBEntities ctx)
        {
            // ToList loads the rows first, because ToExtendedCmsUser issues further queries on ctx
            // for each user and cannot be translated into the database query; N users cost N extra
            // rounds of queries.
            return ctx.CmsUserTbl.Where(u => userIds.Contains(u.CmsUserId)).ToList()
                      .Select(u => ctx.ToExtendedCmsUser(u)).ToList();
        }

        private AdlUserRolesEnum GetAdlUserRolesEnum(int? securityLevelId)
        {
            return GetUserRole(securityLevelId);
        }

        /// <summary>
        /// Enabled users that share the patient's data, with the caregiver type of their sharing row;
        /// an empty or null type filter takes every type.
        /// </summary>
        private IEnumerable<ExtendedCmsUser> GetCareGivers(HC_DBEntities ctx, int patientId, IEnumerable<CareGiverType> careGiverTypes)
        {
            // The column holds caregiver types as strings, so the filter values are converted with
            // ToString. A null or empty filter gives types.Count == 0, which matches every row.
            var types = (careGiverTypes ?? Enumerable.Empty<CareGiverType>()).Select(t => t.ToString()).ToList();
            // ShareUserId != patientId drops the patient's own sharing row, and a null bDisable
            // counts as enabled. The result is a deferred query, so it must be enumerated while
            // ctx is still open.
            return ctx.ShareInfTbl.Where(s => s.PatientId == patientId && s.ShareUserId != patientId && (types.Count == 0 || types.Contains(s.CareGiverType)))
                      .Join(ctx.CmsUserTbl.Where(u => u.bDisable == null || u.bDisable == false), s => s.ShareUserId, u => u.CmsUserId,
                            (s, u) => new ExtendedCmsUser { CmsUser = u, CareGiverType = s.CareGiverType });
        }

        /// <summary>
        /// The resident's own alert settings live on its panel-user row; null when it has none.
        /// </summary>
        private UserSettings GetResidentUserSettings(HC_DBEntities ctx, int residentUserId)
        {
            // Only the first panel-user row for the resident is used.
            var cpUser = ctx.CpUsrTbl.FirstOrDefault(cu => cu.iUsrId == residentUserId);
            if (cpUser == null)
            {
                return null;
            }

            // A missing panel gives package value 0, cast to PanelServicePackages.
            var panel = ctx.CpTbl.FirstOrDefault(cp => cp.CpId == cpUser.iCpId);
            return new UserSettings
            {
                UserId = residentUserId,
                Role = AdlUserRolesEnum.Resident,
                PanelServicePackage = (PanelServicePackages)(panel?.ControlPanelServicePackageId ?? 0),
                AlertPreferences = new AlertPreferencesSettings
                {
                    sos = cpUser.bGetPanic,
                    abnormalActivity = cpUser.bGetActvt,
                    smoke = cpUser.bGetSmoke,
                    waterLeakage = cpUser.bGetWtLkge,
                    possibleFall = cpUser.bGetFall,
                    doorOpen = cpUser.bGetDoor,
                    notAtHome = cpUser.bGetNtAtHm,
                    presence = cpUser.GetPresenceAlert,
                    excessiveActivity = cpUser.GetExcessiveActivityAlert,
                    lowActivity = cpUser.GetLowActivityAlert,
                    unexpectedEntryExit = cpUser.GetUnexpectedEntryExit,
                    extremeTemperature = cpUser.GetExtremeTemperature,
                    technical = cpUser.bGetTech,
                    gas = cpUser.GetGasAlert,
                }
            };
        }

        /// <summary>
        /// Sets the vendor of the token's owner, by the provider its session is stored under: a device's account
        /// (EvnoliaMoH), a phone number being registered (PhoneRegistrationTemp), or a user.
        /// </summary>
        private void FillSessionUserDetailsByOwner(IAdlSessionUser sessionUser)
        {
            // Opens its own context, independent of any context the caller holds.
            using (var ctx = new HC_DBEntities())
            {
                switch (sessionUser.ExternalPartySessionTokenParameters.AuthenticationProvider)
                {
                    case AuthenticationProviderTypesEnum.EvnoliaMoH:
                        // Joins the device's installation row to Accounts through the panel's
                        // account number; when nothing matches, VendorId gets the default value.
                        sessionUser.VendorId = (from i in ctx.InstallationTbl
                                                join a in ctx.Accounts on i.CpTbl.Account equals a.AccountNumber
                                                where i.iInstallationId == sessionUser.UserId
                                                select a.VendorId).FirstOrDefault();
                        break;
                    case AuthenticationProviderTypesEnum.PhoneRegistrationTemp:
                        sessionUser.VendorId = ctx.RegistrationByPhoneNumbers.Where(r => r.Id == sessionUser.UserId).Select(r => r.VendorId).FirstOrDefault();
                        break;
                    default:
                        sessionUser.VendorId = ctx.CmsUserTbl.Where(u => u.CmsUserId == sessionUser.UserId).Select(u => u.VendorId).FirstOrDefault();
                        break;
                }
            }
        }
    }
}
