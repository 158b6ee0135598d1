/*
 * Builds hourly step-count report data for one panel, and holds helpers that stage moves of
 * account and panel rows into archive tables. GetStepCount resolves the report objects from the
 * IoC container and fills in whichever of account or panel id is missing. It then checks the panel
 * version and device ownership, finds the latest recorded hour, and turns each requested time
 * range into a quoted start;end pair for SetTimeRanges. The archive helpers only add, remove or
 * rename entities on the contexts they are given. No method here calls SaveChanges, so the caller
 * must save both the main and the archive context.
 */
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.Archive;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Reports;
using System.Data.Common;
using static System.Net.Mime.MediaTypeNames;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        /// <summary>
        /// Copies the account's fields into a new AccountsArchive row, adds it to the archive
        /// context and marks the original for deletion in the main context. Nothing is written
        /// until each context is saved.
        /// </summary>
        private void RemoveFromAccountsTb(Accounts accountRow, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
        {
            {
                try
                {
                    var accountsArchive = new AccountsArchive
                    {
                        Id = accountRow.Id,
                        AccountNumber = accountRow.AccountNumber,
                        VendorId = accountRow.VendorId,
                        Status = accountRow.Status,
                        ServicePackageId = accountRow.ServicePackageId,
                        HasPets = accountRow.HasPets,
                        Notes = accountRow.Notes,
                        ServiceProviderAccountNumber = accountRow.ServiceProviderAccountNumber,
                        CreatedUtc = accountRow.CreatedUtc,
                        UpdatedUtc = accountRow.UpdatedUtc
                    };

                    ctxArchive.AccountsArchive.Add(accountsArchive);
                    ctx.Accounts.Remove(accountRow);
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// The account must have a CpTbl row: FirstOrDefault returns null when none matches, and
        /// the next assignment then throws.
        /// </summary>
        private void UpdateCpTbl(string account, HC_DBEntities ctx, string DEL)
        {
            {
                try
                {
                    var cpTblRow = ctx.CpTbl.FirstOrDefault(x => x.Account == account);
                    // The old account is kept in ArchivedAccount before the Account column is
                    // overwritten below, so this order must stay.
                    cpTblRow.ArchivedAccount = cpTblRow.Account;
                    cpTblRow.Deleted = _dateTimeProviderDataAccess.GetDbUtcTime();
                    // Replaces the account with the DEL prefix followed by a new GUID. The old
                    // account number is freed, and each call gives a distinct value.
                    cpTblRow.Account = DEL + Guid.NewGuid();
                    foreach (var installationTbl in cpTblRow.InstallationTbl)
                    {
                        // Each installation serial gets the DEL prefix and an underscore in front
                        // of it. For example, serial "A1" becomes DEL followed by "_A1".
                        installationTbl.Serial = DEL + "_" + installationTbl.Serial;
                    }
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Only adds an archive copy of the panel row; the source row itself is left unchanged. A
        /// null SupportEpa is stored as false.
        /// </summary>
        private void CopyCpTblToArchive(CpTbl cpTblRow, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
        {
            {
                try
                {
                    var cpTblToArchive = new CpTblArchive
                    {
                        CpId = cpTblRow.CpId,
                        Account = cpTblRow.Account,
                        Name = cpTblRow.Name,
                        SimNum = cpTblRow.SimNum,
                        iDtmfCode = cpTblRow.iDtmfCode,
                        SerialNumber = cpTblRow.SerialNumber,
                        MajorSoftwareVersion = cpTblRow.MajorSoftwareVersion,
                        MinorSoftwareVersion = cpTblRow.MinorSoftwareVersion,
                        MicroSoftwareVersion = cpTblRow.MicroSoftwareVersion,
                        SerialNumberCustomer = cpTblRow.SerialNumberCustomer,
                        HasPets = cpTblRow.HasPets,
                        SupportTimeZone = cpTblRow.SupportTimeZone,
                        PcbRevision = cpTblRow.PcbRevision,
                        BomRevision = cpTblRow.BomRevision,
                        ImprovedAudioCodec = cpTblRow.ImprovedAudioCodec,
                        SupportsNewRFPowerAmplifier = cpTblRow.SupportsNewRFPowerAmplifier,
                        SupportsNewBQPowerSupply = cpTblRow.SupportsNewBQPowerSupply,
                        RadioFrequency = cpTblRow.RadioFrequency,
                        ProductionLine = cpTblRow.ProductionLine,
                        ProductionWeek = cpTblRow.ProductionWeek,
                        ProductionYear = cpTblRow.ProductionYear,
                        SupportDeviceSync = cpTblRow.SupportDeviceSync,
                        SupportEpa = cpTblRow.SupportEpa ?? false,
                        AllowEmergencyPhoneModifications = cpTblRow.AllowEmergencyPhoneModifications,
                        HardwareA2DVersion = cpTblRow.HardwareA2DVersion,
                        HardwareDigitalRevision = cpTblRow.HardwareDigitalRevision
                    };

                    ctxArchive.CpTblArchive.Add(cpTblToArchive);
                }
                catch
                {
                    throw;
                }
            }
        }
        public IStepCountReportData GetStepCount(IStepCountReportFilter stepCountReportFilter)
        {
            {
                try
                {
                    // A fresh report container is resolved for each call, and its TimeResolution
                    // is taken from the filter.
                    var stepCountReportData = IocManager.Instance.Resolve<IStepCountReportData>();
                    stepCountReportData.StepCountReport = IocManager.Instance.Resolve<IStepCountReport>();
                    stepCountReportData.StepCountReport.TimeResolution = stepCountReportFilter.TimeResolution;

                    using var ctx = new HC_DBEntities();
                    // When only a positive panel id is given, the account is looked up from it,
                    // because the version check below needs an account.
                    if (string.IsNullOrWhiteSpace(stepCountReportFilter.Account) && stepCountReportFilter.PanelId > 0)
                    {
                        stepCountReportFilter.Account = GetPanelAccountByCpId(stepCountReportFilter.PanelId);
                    }

                    // If the panel version does not support step counts, an empty report is
                    // returned rather than an error.
                    if (!IsPanelVersionUpForStepCount(stepCountReportFilter.Account, ctx))
                        return stepCountReportData;

                    if (stepCountReportFilter.PanelId == 0)
                    {
                        // A panel id of 0 means "look it up by account". A CpTbl row must exist
                        // for the account, or reading CpId fails.
                        var cpTbl = ctx.CpTbl.FirstOrDefault(x => x.Account == stepCountReportFilter.Account);
                        stepCountReportFilter.PanelId = cpTbl.CpId;
                    }

                    // A null or empty device id means the report covers every device on the panel.
                    var isDeviceIdNull = string.IsNullOrEmpty(stepCountReportFilter.DeviceId);
                    if (!isDeviceIdNull
                        && !IsDeviceBelongsToPanel(stepCountReportFilter.PanelId, stepCountReportFilter.DeviceId, ctx))
                    {
                        var deviceNotFoundMessage = string.Format("Device:{0} not found for Account:{1}",
                            stepCountReportFilter.DeviceId, stepCountReportFilter.Account);
                        throw new BaseServerException()
                        {
                            Response = ResponseCode.NotFound_DeviceNotFound,
                            AdditionalDetails = deviceNotFoundMessage
                        };
                    }

                    // Finds the latest hourly record for the panel, limited to the device when one
                    // is given. This becomes the default end of open ranges.
                    DateTime? maxEndTime = ctx.ResidentHourlyStepRecords
                        .Where(o => o.PanelId == stepCountReportFilter.PanelId
                        && (isDeviceIdNull == true || o.DeviceRawId == stepCountReportFilter.DeviceId))
                        .OrderByDescending(r => r.DailyHour).Select(o => (DateTime?)o.DailyHour)
                        .FirstOrDefault();

                    // If the chosen device has no records, the latest hour of the whole panel is
                    // used instead. If the panel has none either, an empty report is returned.
                    if (!maxEndTime.HasValue && !isDeviceIdNull)
                    {
                        maxEndTime = ctx.ResidentHourlyStepRecords
                       .Where(o => o.PanelId == stepCountReportFilter.PanelId)
                       .OrderByDescending(r => r.DailyHour).Select(o => (DateTime?)o.DailyHour)
                       .FirstOrDefault();

                        if (!maxEndTime.HasValue)
                        {
                            return stepCountReportData;
                        }
                    }

                    // Covers the case with no device id and no records for the panel.
                    if (!maxEndTime.HasValue)
                    {
                        return stepCountReportData;
                    }

                    var times = new System.Text.StringBuilder();
                    foreach (var time in stepCountReportFilter.TimeRanges)
                    {
                        // A missing end time, or one equal to DateTime.MinValue, falls back to the
                        // latest recorded hour.
                        var endTime = time.EndTime.HasValue ? time.EndTime.GetValueOrDefault() : maxEndTime.Value;
                        if (endTime == DateTime.MinValue)
                        {
                            endTime = maxEndTime.Value;
                        }
                        // Dates are written without zero padding, so month 3 becomes "3". The end
                        // is set to 23:00:00.000 so the last hourly record of the end day is
                        // included. Each pair ends with a comma.
                        var expr = $"'{time.StartTime.Year}-{time.StartTime.Month}-{time.StartTime.Day}';" +
                            $"'{endTime.Year}-{endTime.Month}-{endTime.Day} 23:00:00.000',";
                        times.Append(expr);
                    }
                    // With no time ranges, SetTimeRanges is never called and the report stays
                    // empty.
                    if (times.Length > 0)
                    {
                        // Drops the trailing comma left by the last pair.
                        times.Length--;
                        SetTimeRanges(stepCountReportFilter, times, ctx, stepCountReportData, maxEndTime);
                    }
                    return stepCountReportData;
                }
                catch
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Returns true when any InstallationTbl row links this panel id (iCpId) to the device id
        /// (RowId).
        /// </summary>
        private bool IsDeviceBelongsToPanel(int panelId, string deviceId, HC_DBEntities ctx)
        {
            {
                try
                {
                    return ctx.InstallationTbl.Any(o => o.iCpId == panelId && o.RowId == deviceId);
                }
                catch
                {
                    throw;
                }
            }
        }
    }
}
