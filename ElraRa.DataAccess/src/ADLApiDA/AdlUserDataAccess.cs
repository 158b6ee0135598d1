/*
 * Moves one user's data from the live database into a separate archive database, and checks
 * whether a resident or administrator user may be deleted. MoveUserToArchive loads the user row
 * and runs role-specific cleanup chosen by SecurityLevelId. It then passes the collected share
 * rows to RemoveAllUsersTypes, which handles the tables common to every role. Each copy helper
 * builds an archive entity with the same key and column values, adds it to the archive context and
 * marks the live row for removal in the main context. Nothing is written until MoveUserToArchive
 * calls SaveChanges, archive first, then live.
 */
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.Archive;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Logging;
using LinqKit;
using System.Data.SqlClient;
using ElraRa.Infrastructure;
using E = System.Linq.Expressions.Expression;

namespace ElraRa.DataAccess.ADLApiDA;

public partial class AdlUserDataAccess : BaseDataAccess, IADLUserDataAccess
{
    /// <summary>
    /// Returns true only when the resident's first linked panel still has at least two resident
    /// users, so deleting this one cannot leave the panel with none.
    /// </summary>
    protected bool ValidateResidentUserToDelete(CmsUserTbl user, HC_DBEntities ctx)
    {
        var cpUserRows = ctx.CpUsrTbl.Where(cu => cu.iUsrId == user.CmsUserId);
        // Joins the user's CpUsrTbl links to CpTbl and takes whichever joined row comes back
        // first; with no ordering, a user linked to several panels is checked against only one of
        // them.
        var row = cpUserRows.SelectMany(cu => ctx.CpTbl.Where(cp => cp.CpId == cu.iCpId),
                                        (cu, cp) => new { PanelId = cp.CpId, AccountNumber = cp.Account })
                            .FirstOrDefault();
        // A user with no panel link, or whose linked CpTbl row is missing, is treated as not
        // deletable.
        if (row == null)
        {
            return false;
        }

        var adlUserRolesFilter = new List<AdlUserRolesEnum>();
        var careGiverTypeFilter = new List<CareGiverType>();
        adlUserRolesFilter.Add(AdlUserRolesEnum.ResidentUser);

        careGiverTypeFilter.Add(CareGiverType.None);
        // The filters ask for users with the ResidentUser role and caregiver type None on that
        // panel.
        var residents = GetUsersForAccount(String.Empty, row.PanelId, adlUserRolesFilter, careGiverTypeFilter);

        // A count of 1 blocks the delete and logs it; a count of 2 or more allows it.
        if (residents.Count < 2)
        {
            _logger.Info(nameof(DeleteUser), $"Try to delete the last residents userId {user.CmsUserId}");
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns true only when at least two CmsUserTbl rows share the user's VendorId.
    /// </summary>
    private bool ValidateAdminUserToDelete(CmsUserTbl user, HC_DBEntities ctx)
    {
        // The count covers every user row with that VendorId, whatever its SecurityLevelId, and
        // includes the user being checked.
        var admins = ctx.CmsUserTbl.Where(x => x.VendorId == user.VendorId).ToList();
        if (admins.Count < 2)
        {
            _logger.Info(nameof(DeleteUser), "Try to delete the  last administrator Id" + user.CmsUserId + " for vendor " + user.VendorId);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Archives and removes the user with the given id; an unknown id is logged and nothing is
    /// queued.
    /// </summary>
    public void MoveUserToArchive(int userId)
    {
        using (var ctx = new HC_DBEntities())
        {
            // The archive context points at a separate database, so the copies and the removals
            // are committed by two independent SaveChanges calls.
            using (var ctxArchive = new ArchiveHC_DBEntities())
            {
                var cmsUserTblrow = ctx.CmsUserTbl.FirstOrDefault(x => x.CmsUserId == userId);
                if (cmsUserTblrow != null)
                {
                    var shareInfTblList = new List<ShareInfTbl>();
                    // Loaded for every role, but only the resident and caregiver branches archive
                    // these rows; for other roles they stay untouched.
                    var userNotificationPreferencesRows = ctx.UserNotificationPreferences.Where(x => x.UserId == userId).ToList();

                    if (cmsUserTblrow.SecurityLevelId == (int)AdlUserRolesEnum.ResidentUser)
                    {
                        // Resident branch: archives the panel link and notification preferences,
                        // and returns share rows where the user is the patient.
                        shareInfTblList = RemoveResidentUserTypeData(userId, ctx, ctxArchive, userNotificationPreferencesRows);
                    }
                    else if (cmsUserTblrow.SecurityLevelId == (int)AdlUserRolesEnum.CaregiverUser)
                    {
                        // Caregiver branch: archives notification preferences and returns share
                        // rows where the user is the one shared with.
                        shareInfTblList = RemoveCaregiverUserTypeData(userId, ctx, userNotificationPreferencesRows, ctxArchive);
                    }
                    else if (cmsUserTblrow.SecurityLevelId == (int)AdlUserRolesEnum.Administrator)
                    {
                        // Administrator branch: only share rows where the user is both sharer and
                        // patient are collected.
                        shareInfTblList = ctx.ShareInfTbl.Where(x => x.ShareUserId == x.PatientId && x.PatientId == userId).ToList();
                    }
                    // Any other SecurityLevelId arrives here with an empty list, so the common
                    // cleanup still runs.
                    RemoveAllUsersTypes(userId, shareInfTblList, ctx, ctxArchive, cmsUserTblrow);
                }
                else
                {
                    _logger.Info("Delete User", "No record found for the User Id " + userId);
                }

                // The archive is saved before the live deletions, so the copies exist before the
                // rows leave the main database; if the second save throws, the archive copies
                // remain.
                ctxArchive.SaveChanges();
            }

            ctx.SaveChanges();
        }
    }

    /// <summary>
    /// Queues the archive copies and deletions that apply to every role. It relies on the caller to
    /// save both contexts.
    /// </summary>
    private void RemoveAllUsersTypes(int userId, List<ShareInfTbl> shareInfTbls, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive, CmsUserTbl cmsUserTblrow)
    {
        // Null or empty lists skip the share-row copy.
        if (shareInfTbls != null && shareInfTbls.Count > 0)
        {
            CopyShareInfTbToArchive(shareInfTbls, ctx, ctxArchive);
        }

        // remove the account reference for this user
        if (cmsUserTblrow.AccountUsers.Any())
        {
            // Removes the user's account links through the loaded navigation collection before the
            // user row itself is archived.
            ctx.AccountUsers.RemoveRange(cmsUserTblrow.AccountUsers);
        }

        // copy the users row into the archive
        if (cmsUserTblrow != null)
        {
            CopyCmsUserTbToArchive(cmsUserTblrow, ctx, ctxArchive);
        }

        // ------------------------------------------------
        // archive mobile application data for this user
        //-------------------------------------------------
        ArchiveUserMobileApplications(userId, ctx, ctxArchive);

        //------------------------------------------------
        // remove the users userpasswordHistory
        //------------------------------------------------
        var userPasswordHistoryRows = ctx.UserPasswordHistory.Where(o => o.UserId == userId).ToList();
        // Password history and temp tokens are deleted outright, with no archive copy.
        ctx.UserPasswordHistory.RemoveRange(userPasswordHistoryRows);

        //------------------------------------------------
        // remove the users user temp tokens
        //------------------------------------------------
        var userPasswordTempTokenList = ctx.UsersTempTokens.Where(o => o.UserId == userId).ToList();
        ctx.UsersTempTokens.RemoveRange(userPasswordTempTokenList);

        //------------------------------------------------
        // remove the users user tokens
        //------------------------------------------------
        RemoveUserTokens(ctx, userId);

        //------------------------------------------------
        // archive and delete the users eulaHistory
        //------------------------------------------------
        var eulaHistoryUserList = ctx.EulaHistory.Where(x => x.UserId == userId).ToList();
        // EULA history is the only table in this method that is both copied to the archive and
        // removed.
        CopyEulaHistoryToArchive(eulaHistoryUserList, ctx, ctxArchive);
    }

    /// <summary>
    /// Copies the EULA rows and their additional-data child rows to the archive, keeping the
    /// original Ids, then marks both sets for removal.
    /// </summary>
    private void CopyEulaHistoryToArchive(List<EulaHistory> eulaHistoryUserList, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
    {
        // Flattens every child row of every history row into one list, so children from all
        // entries are handled together.
        var eulaHistoryAdditionalDataUser = eulaHistoryUserList.SelectMany(o => o.EulaHistoryAdditionalData).ToList();

        foreach (var eulaHistoryAdditionalData in eulaHistoryAdditionalDataUser)
        {
            var eulaHistoryAdditionalDataArchive = new EulaHistoryAdditionalDataArchive()
            {
                EulaAcceptanceId = eulaHistoryAdditionalData.EulaAcceptanceId,
                Id = eulaHistoryAdditionalData.Id,
                ParameterKey = eulaHistoryAdditionalData.ParameterKey,
                ParameterValue = eulaHistoryAdditionalData.ParameterValue
            };
            ctxArchive.EulaHistoryAdditionalDataArchive.Add(eulaHistoryAdditionalDataArchive);
        }

        foreach (var eulaHistory in eulaHistoryUserList)
        {
            var eulaHistoryArchive = new EulaHistoryArchive()
            {
                Id = eulaHistory.Id,
                UserId = eulaHistory.UserId,
                Acceptance = eulaHistory.Acceptance,
                Version = eulaHistory.Version,
                AcceptanceType = eulaHistory.AcceptanceType,
                PolicyAcceptanceType = eulaHistory.PolicyAcceptanceType
            };
            ctxArchive.EulaHistoryArchive.Add(eulaHistoryArchive);
        }

        // remove from the table
        ctx.EulaHistoryAdditionalData.RemoveRange(eulaHistoryAdditionalDataUser);
        // Child rows are removed before their parent history rows.
        ctx.EulaHistory.RemoveRange(eulaHistoryUserList);
    }

    /// <summary>
    /// Archives the caregiver's notification preferences and returns, without removing them, the
    /// share rows whose ShareUserId is this user; RemoveAllUsersTypes deals with those.
    /// </summary>
    private List<ShareInfTbl> RemoveCaregiverUserTypeData(int userId, HC_DBEntities ctx, List<UserNotificationPreferences> userNotificationPreferencesRows, ArchiveHC_DBEntities ctxArchive)
    {
        var shareInfTblList = ctx.ShareInfTbl.Where(x => x.ShareUserId == userId).ToList();

        foreach (var userNotificationPreferencesRow in userNotificationPreferencesRows)
        {
            CopyUserNotificationPreferencesToArchive(userNotificationPreferencesRow, ctx, ctxArchive);
        }

        return shareInfTblList;
    }

    /// <summary>
    /// Archives the resident's panel link and notification preferences, and returns the share rows
    /// whose PatientId is this user for RemoveAllUsersTypes.
    /// </summary>
    private List<ShareInfTbl> RemoveResidentUserTypeData(int userId, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive, List<UserNotificationPreferences> userNotificationPreferencesRows)
    {
        var shareInfTblList = ctx.ShareInfTbl.Where(x => x.PatientId == userId).ToList();
        // Only the first CpUsrTbl row for the user is archived; any further links are left in
        // place.
        var cpUser = ctx.CpUsrTbl.FirstOrDefault(cu => cu.iUsrId == userId);

        // remove cpUser row
        if (cpUser != null)
        {
            CopyCpUsrTblToArchive(cpUser, ctx, ctxArchive);
        }

        //--------------------------------------------------
        // remove the users notification preferences
        //---------------------------------------------------
        foreach (var userNotificationPreferencesRow in userNotificationPreferencesRows)
        {
            CopyUserNotificationPreferencesToArchive(userNotificationPreferencesRow, ctx, ctxArchive);
        }

        return shareInfTblList;
    }

    private void RemoveUserTokens(HC_DBEntities ctx, int userId)
    {
        // The query is not materialised here; RemoveRange enumerates it and marks each session
        // token for deletion.
        var userTokenRows = ctx.UserSessionToken.Where(x => x.UserId == userId);
        ctx.UserSessionToken.RemoveRange(userTokenRows);
    }

    /// <summary>
    /// For each of the user's applications, archives and removes its device rows first, then the
    /// application itself.
    /// </summary>
    private void ArchiveUserMobileApplications(int userId, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
    {
        foreach (var mobileApplication in ctx.MobileApplications.Where(x => x.UserId == userId))
        {
            foreach (var mobileApplicationDevices in ctx.MobileApplicationDevices.Where(x => x.MobileApplicationId == mobileApplication.Id))
            {
                ArchiveMobileApplicationDevices(mobileApplicationDevices, ctx, ctxArchive);
            }

            ArchiveMobileApplications(mobileApplication, ctx, ctxArchive);
        }
    }

    /// <summary>
    /// Copies one device row to the archive under its original Id and marks the live row for
    /// removal.
    /// </summary>
    private void ArchiveMobileApplicationDevices(MobileApplicationDevices mobileApplicationDevices, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
    {
        // copy to the archive db

        var mad = new MobileApplicationDevicesArchive();

        mad.Id = mobileApplicationDevices.Id;
        mad.MobileApplicationId = mobileApplicationDevices.MobileApplicationId;
        mad.DeviceId = mobileApplicationDevices.DeviceId;
        mad.CreatedUtc = mobileApplicationDevices.CreatedUtc;
        mad.UpdatedUtc = mobileApplicationDevices.UpdatedUtc;

        ctxArchive.MobileApplicationDevicesArchive.Add(mad);

        // remove from the table
        ctx.MobileApplicationDevices.Remove(mobileApplicationDevices);
    }

    /// <summary>
    /// Removes an application's notification-state and push-info children, then archives the
    /// application under its original Id and marks it for removal.
    /// </summary>
    private void ArchiveMobileApplications(MobileApplications mobileApplications, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
    {
        // remove all from notification state associated with this application
        ctx.MobileApplicationNotificationState.RemoveRange(mobileApplications.MobileApplicationNotificationState);

        // copy to the archive db

        var mobileApplicationsArchive = new MobileApplicationsArchive();

        mobileApplicationsArchive.Id = mobileApplications.Id;
        mobileApplicationsArchive.UserId = mobileApplications.UserId;
        mobileApplicationsArchive.ApplicationType = mobileApplications.ApplicationType;
        mobileApplicationsArchive.DeviceIdentifier = mobileApplications.DeviceIdentifier;
        mobileApplicationsArchive.UserAgent = mobileApplications.UserAgent;
        mobileApplicationsArchive.ApplicationVersion = mobileApplications.ApplicationVersion;
        mobileApplicationsArchive.DevicePlatform = mobileApplications.DevicePlatform;
        mobileApplicationsArchive.DeviceModel = mobileApplications.DeviceModel;
        mobileApplicationsArchive.DeviceVersion = mobileApplications.DeviceVersion;
        mobileApplicationsArchive.PushType = mobileApplications.PushType;
        mobileApplicationsArchive.PushToken = mobileApplications.PushToken;
        mobileApplicationsArchive.NotificationVersion = mobileApplications.NotificationVersion;
        mobileApplicationsArchive.CreatedUtc = mobileApplications.CreatedUtc;
        mobileApplicationsArchive.UpdatedUtc = mobileApplications.UpdatedUtc;
        mobileApplicationsArchive.PhoneNumber = mobileApplications.PhoneNumber;

        ctxArchive.MobileApplicationsArchive.Add(mobileApplicationsArchive);

        // Push-info rows are removed without an archive copy.
        ctx.MobileApplicationsPushInfo.RemoveRange(mobileApplications.MobileApplicationsPushInfo);

        // remove from the table
        ctx.MobileApplications.Remove(mobileApplications);
    }

    /// <summary>
    /// Copies one notification-preference row, keeping its Id, and marks the live row for removal.
    /// </summary>
    private void CopyUserNotificationPreferencesToArchive(UserNotificationPreferences userNotificationPreferencesRow, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
    {
        var unp = new UserNotificationPreferencesArchive();
        unp.Id = userNotificationPreferencesRow.Id;
        unp.UserId = userNotificationPreferencesRow.UserId;
        unp.AccountId = userNotificationPreferencesRow.AccountId;
        unp.CommunicationChannelId = userNotificationPreferencesRow.CommunicationChannelId;
        unp.EventGroupId = userNotificationPreferencesRow.EventGroupId;
        unp.CreatedUtc = userNotificationPreferencesRow.CreatedUtc;
        unp.UpdatedUtc = userNotificationPreferencesRow.UpdatedUtc;

        // archive
        ctxArchive.UserNotificationPreferencesArchive.Add(unp);
        // remove from the table
        ctx.UserNotificationPreferences.Remove(userNotificationPreferencesRow);
    }

    /// <summary>
    /// Copies every listed column of the panel-user link to the archive under the same iCpUsrId,
    /// then marks the live row for removal.
    /// </summary>
    private void CopyCpUsrTblToArchive(CpUsrTbl cpUsrTblsRow, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
    {
        var cp = new CpUsrTblArchive();

        cp.iCpUsrId = cpUsrTblsRow.iCpUsrId;
        cp.iCpId = cpUsrTblsRow.iCpId;
        cp.iUsrId = cpUsrTblsRow.iUsrId;
        cp.TimeZoneOffset = cpUsrTblsRow.TimeZoneOffset;
        cp.bSurveillanceEn = cpUsrTblsRow.bSurveillanceEn;
        cp.bMovmentMarkerEn = cpUsrTblsRow.bMovmentMarkerEn;
        cp.iMvmtSpn = cpUsrTblsRow.iMvmtSpn;
        cp.sCm1Cmd = cpUsrTblsRow.sCm1Cmd;
        cp.sCm2Cmd = cpUsrTblsRow.sCm2Cmd;
        cp.sCm1Lbl = cpUsrTblsRow.sCm1Lbl;
        cp.sCm2Lbl = cpUsrTblsRow.sCm2Lbl;
        cp.bGetPanic = cpUsrTblsRow.bGetPanic;
        cp.bGetActvt = cpUsrTblsRow.bGetActvt;
        cp.bGetSmoke = cpUsrTblsRow.bGetSmoke;
        cp.bGetWtLkge = cpUsrTblsRow.bGetWtLkge;
        cp.bGetFall = cpUsrTblsRow.bGetFall;
        cp.bGetDoor = cpUsrTblsRow.bGetDoor;
        cp.bGetNtAtHm = cpUsrTblsRow.bGetNtAtHm;
        cp.bBypass = cpUsrTblsRow.bBypass;
        cp.iScenCnfigId = cpUsrTblsRow.iScenCnfigId;
        cp.iSnstvt = cpUsrTblsRow.iSnstvt;
        cp.FirstPatternLockDate = cpUsrTblsRow.FirstPatternLockDate;
        cp.LastPatternLockDate = cpUsrTblsRow.LastPatternLockDate;
        cp.ActvtLogicTbl_iSetId = cpUsrTblsRow.ActvtLogicTbl_iSetId;
        cp.InstallationNotes = cpUsrTblsRow.InstallationNotes;
        cp.GetExcessiveActivityAlert = cpUsrTblsRow.GetExcessiveActivityAlert;
        cp.GetUnexpectedEntryExit = cpUsrTblsRow.GetUnexpectedEntryExit;
        cp.GetExtremeTemperature = cpUsrTblsRow.GetExtremeTemperature;
        cp.bGetTech = cpUsrTblsRow.bGetTech;
        cp.GetLowActivityAlert = cpUsrTblsRow.GetLowActivityAlert;
        cp.GetPresenceAlert = cpUsrTblsRow.GetPresenceAlert;
        cp.TimeZoneId = cpUsrTblsRow.TimeZoneId;
        cp.AbnormalActivitySensitivity = cpUsrTblsRow.AbnormalActivitySensitivity;
        cp.FirstStepCountTime = cpUsrTblsRow.FirstStepCountTime;
        cp.GetGasAlert = cpUsrTblsRow.GetGasAlert;
        // archive
        ctxArchive.CpUsrTblArchive.Add(cp);

        // remove from the table
        ctx.CpUsrTbl.Remove(cpUsrTblsRow);
    }
}
