/*
 * Reads and updates panel records: the offline notification state comes from a stored-procedure
 * helper, while caregiver privileges and time zone data are queried through short-lived
 * HC_DBEntities contexts. For time zones, GetPanelTimeZoneSettingConfiguration finds the panel,
 * then its resident row, and resolves the time zone string to an id with GetTimeZoneId. It then
 * reports whether the resident's stored id differs, and SetResidentTimeZone can apply the new id.
 * Every method wraps its body in a try/catch that rethrows the same exception, so callers see the
 * original error and stack trace.
 */
using Microsoft.EntityFrameworkCore;
using NHibernate;
using System;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.NH.StoredProcedures;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Aspects;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Infrastructure.Synchronization;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.TimeZone;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.TimeZone;


namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        [MeasurePerformanceAndLog]
        public IPanelNotifiedState GetPanelNotifiedState(string panelAccount)
        {
            try
            {
                var notifiedStateInfo = StoredProcedureHelper.PanelGetPanelNotifiedState(panelAccount);

                // A missing stored-procedure result yields null rather than an empty state object.
                if (notifiedStateInfo == null)
                    return null;

                // Convert from NH to EF here

                var panelNotifiedState = IocManager.Instance.Resolve<IPanelNotifiedState>();
                // Only the panel id and the time the offline alert was sent are copied onto the
                // container-resolved instance; the alert time becomes OfflineStateUtcTime.
                panelNotifiedState.PanelId = notifiedStateInfo.PanelId;
                panelNotifiedState.OfflineStateUtcTime = notifiedStateInfo.OfflineAlertSentUtc;

                return panelNotifiedState;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [MeasurePerformanceAndLog]
        public bool HasMasterCaregiverPrivileges(IAdlSessionUser user, string accountNumber)
        {
            try
            {
                using (var ctx = new HC_DBEntities())
                {
                    // The account must match exactly, and only the first matching panel is used.
                    var panel = ctx.CpTbl.FirstOrDefault(o => o.Account == accountNumber);

                    if (panel == null)
                    {
                        // No panel so no privileges
                        return false;
                    }

                    // Only the first resident row linked to the panel is checked, even if several
                    // exist.
                    var patient = ctx.CpUsrTbl.FirstOrDefault(o => o.iCpId == panel.CpId);

                    if (patient == null)
                    {
                        // No patient on the panel, so no privileges
                        return false;
                    }

                    // Privilege requires a share row tying this user to that patient whose
                    // caregiver type equals the enum name, for example "Master"; any other type
                    // gives false.
                    return ctx.ShareInfTbl.FirstOrDefault(
                            o => o.ShareUserId == user.UserId && o.PatientId == patient.iUsrId &&
                                 o.CareGiverType == CareGiverType.Master.ToString()) != null;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        #region Time Zone
        [MeasurePerformanceAndLog]
        public PanelTimeZoneSettingConfiguration GetPanelTimeZoneSettingConfiguration(string panelAccountNumber, int? panelId, string timeZone)
        {
            try
            {
                // These defaults mean no change: -1 marks no new id, and both flags stay false
                // unless set below.
                var result = new PanelTimeZoneSettingConfiguration()
                {
                    NewTimeZoneId = -1,
                    IsPanelSupprtTimeZone = false,
                    IsUpdateTimeZoneNeeded = false
                };
                // A null or empty time zone returns the defaults before any database access, so
                // IsPanelSupprtTimeZone stays false even for a panel that supports time zones.
                if (string.IsNullOrEmpty(timeZone))
                    return result;
                using (var ctx = new HC_DBEntities())
                {
                    // The panel id is used only when no panel matches the account number.
                    var panelItem = ctx.CpTbl.FirstOrDefault(ac => ac.Account == panelAccountNumber) ?? ctx.CpTbl.FirstOrDefault(ac => ac.CpId == panelId);
                    if (panelItem == null)
                        return result;
                    // Support is reported whether or not an update turns out to be needed.
                    if (panelItem.SupportTimeZone)
                        result.IsPanelSupprtTimeZone = true;

                    var cpUserItem = ctx.CpUsrTbl.FirstOrDefault(cpi => cpi.iCpId == panelItem.CpId);
                    // A panel without a resident row is an error here, whereas
                    // HasMasterCaregiverPrivileges returns false in the same case.
                    if (cpUserItem == null)
                    {
                        var error = $"{ResponseCode.PanelRecordIsNotExist}{Environment.NewLine}{panelAccountNumber}";
                        throw new BaseServerException(error) { Response = ResponseCode.PanelRecordIsNotExist, AdditionalDetails = error };
                    }
                    // An unknown time zone string throws TimeZoneIsNotExist instead of returning
                    // the defaults.
                    var tzId = GetTimeZoneId(timeZone);
                    // For example, stored id 5 and resolved id 7 give IsUpdateTimeZoneNeeded true
                    // with NewTimeZoneId 7; if both are 7, the result keeps -1 and false.
                    if (cpUserItem.TimeZoneId != tzId)
                    {
                        result.IsUpdateTimeZoneNeeded = true;
                        result.NewTimeZoneId = tzId;
                    }
                    return result;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [MeasurePerformanceAndLog]
        public int GetTimeZoneId(string timeZone)
        {
            try
            {
                var timeZoneId = _timeZoneServiceDataAccess.GetTimeZoneIdByOlsonId(timeZone);

                // A null id means the Olson identifier has no matching time zone record.
                if (timeZoneId == null)
                {
                    var error =
                        $"{ResponseCode.TimeZoneIsNotExist}{Environment.NewLine}{timeZone}";
                    throw new BaseServerException(error) { Response = ResponseCode.TimeZoneIsNotExist, AdditionalDetails = error };
                }
                return timeZoneId.Value;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [PanelUpdate]
        [HSpanSynchronizationAspect]
        public void SetResidentTimeZone(string accountNumber, int newTimeZoneId)
        {
            try
            {
                using (var ctx = new HC_DBEntities())
                {
                    // The panel lookup passes no panel id, so it depends on the account number
                    // alone.
                    var panelItem = GetCpTbl(accountNumber, null);
                    // The resident row is loaded through ctx, so the change below is tracked and
                    // saved by that context.
                    var residentItem = GetCpUsrTbl(accountNumber, panelItem.CpId, ctx);
                    residentItem.TimeZoneId = newTimeZoneId;

                    // The history change is added to the same context so that the single
                    // SaveChanges call commits it together with the resident's new id.
                    UpdateTimeZoneHistory(panelItem.CpId, newTimeZoneId, ctx);

                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [MeasurePerformanceAndLog]
        private CpUsrTbl GetCpUsrTbl(string accountNumber, int panelId)
        {
            try
            {
                // This overload opens and disposes its own context, so the row it returns is no
                // longer tracked once it returns.
                using (var ctx = new HC_DBEntities())
                    return GetCpUsrTbl(accountNumber, panelId, ctx);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        [MeasurePerformanceAndLog]
        private CpUsrTbl GetCpUsrTbl(string accountNumber, int panelId, HC_DBEntities ctx)
        {
            try
            {
                // The lookup uses only the panel id; the account number appears only in the error
                // text.
                var result = ctx.CpUsrTbl.FirstOrDefault(cpi => cpi.iCpId == panelId);
                // Fail if no record found
                if (result == null)
                {
                    // The error text is the response code, a newline, then the account number, and
                    // it is also set as AdditionalDetails.
                    var error =
                        $"{ResponseCode.PanelRecordIsNotExist}{Environment.NewLine}{accountNumber}";
                    throw new BaseServerException(error)
                    { Response = ResponseCode.PanelRecordIsNotExist, AdditionalDetails = error };
                }
                return result;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion
    }
}
