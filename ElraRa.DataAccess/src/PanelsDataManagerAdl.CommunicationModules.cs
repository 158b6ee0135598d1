/*
 * Reads and updates panel data through HC_DBEntities: device-type and service-package checks,
 * device details, installation-account assembly and panel endpoint cleanup. Each public method
 * opens its own context, and the private CheckDeviceTypeMatchControlPanelServicePackageId overload
 * reuses one the caller already holds. BuildInstallationAccountFromDbData turns an already joined
 * UserDbAccountStatus row into an IInstallationAccount. The endpoint methods delete PanelsEndPoint
 * rows keyed by the numeric account, one module type at a time or for every module that is no
 * longer working.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LORRITOR.Zeus.Core.Model.Enums;
using LinqKit;
using Microsoft.EntityFrameworkCore;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Interfaces.TimeZone;


namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        public bool CheckDeviceTypeMatchControlPanelServicePackageId(int deviceType, int controlPanelServicePackageId)
        {
            using (var ctx = new HC_DBEntities())
            {
                // Opens a short-lived context and delegates to the overload that takes one.
                return CheckDeviceTypeMatchControlPanelServicePackageId(deviceType, controlPanelServicePackageId, ctx);
            }
        }
        
        private bool CheckDeviceTypeMatchControlPanelServicePackageId(int deviceType, int controlPanelServicePackageId, HC_DBEntities ctx)
        {
            // True when at least one ServicePackageHardwares row pairs this device type with this
            // package id; with no rows the result is false.
            return ctx.ServicePackageHardwares.Any(o => o.DeviceTypeId == deviceType && o.ControlPanelServicePackageId == controlPanelServicePackageId);
        }

        private static PanelServicePackages? ParsePanelServicePackagesFromDb(int? servicePackagesValue)
        {
            // Null stays null; any other integer is cast to the enum without a range check, so a
            // value such as 99 yields an undefined enum value rather than an error.
            return servicePackagesValue.HasValue ? (PanelServicePackages?) servicePackagesValue.Value : null;
        }

        private IInstallationAccount BuildInstallationAccountFromDbData(UserDbAccountStatus result)
        {
            var resultData = IocManager.Instance.Resolve<IInstallationAccount>();
            resultData.AccountNumber = result.CpTbl.Account;
            resultData.Address = result.CmsUserTbl.HomeAddress;
            resultData.HomePhone = result.CmsUserTbl.PhoneAtHome;
            resultData.InstallationNotes = result.CpUsrTbl.InstallationNotes;
            resultData.SimNumber = result.CpTbl.SimNum;
            resultData.LandlineNumber = result.CpTbl.LandlineNumber;
            // The lookup result may be null, so a freshly resolved module configuration stands in
            // to keep CommunicationModules non-null.
            resultData.CommunicationModules =
                GetPanelCommunicationModules(result.CpTbl) ??
                IocManager.Instance.Resolve<IPanelConfigurationCommunicationModule>();
            resultData.PanelId = result.CpTbl.CpId;
            resultData.HasPets = result.CpTbl.HasPets ?? false;
            resultData.ServiceProviderAccountNumber = result.CmsUserTbl.ResidentCode;
            resultData.ServiceProviderSerialNumber = result.CpTbl.SerialNumberCustomer;
            resultData.DTMFCode = result.CpTbl.iDtmfCode;
            resultData.PanelSerialNumber = result.CpTbl.SerialNumber;
            // A null TimeZoneId gives an empty string, not null; otherwise the id is mapped to its
            // Olson id.
            resultData.TimeZone = result.CpUsrTbl.TimeZoneId != null
                ? _timeZoneServiceDataAccess.GetOlsonIdByTimeZoneId(result.CpUsrTbl.TimeZoneId.Value)
                : string.Empty;
            resultData.ServicePackageCode = result.AccountData.ServicePackage.CodeName;
            resultData.AllowEmergencyPhoneModifications = result.CpTbl.AllowEmergencyPhoneModifications;
            resultData.EnableActiveService = result.CpTbl.SupportEpa ?? false;
            // The raw column value is cast straight to the enum without validation.
            resultData.DeviceType = (PanelDeviceTypes)result.CpTbl.DeviceType;
            // The firmware version is set only when all three parts are non-blank, e.g. "4", "2",
            // "17" give "4.2.17"; if any part is missing, FirmwareVersion is left untouched.
            if (!string.IsNullOrWhiteSpace(result.CpTbl.MajorSoftwareVersion)
                && !string.IsNullOrWhiteSpace(result.CpTbl.MinorSoftwareVersion)
                && !string.IsNullOrWhiteSpace(result.CpTbl.MicroSoftwareVersion))
            {
                resultData.FirmwareVersion = $"{result.CpTbl.MajorSoftwareVersion}.{result.CpTbl.MinorSoftwareVersion}.{result.CpTbl.MicroSoftwareVersion}";
            }
            return resultData;
        }
		
		public IDeviceDetails GetDeviceDetails(int cpId, int deviceNumber, int deviceFamily, DEVICE_TYPE? deviceType = null)
        {
            var result = IocManager.Instance.Resolve<IDeviceDetails>();
            using (var ctx = new HC_DBEntities())
            {
                // A row matches on panel id, device number (stored as iDevRoomId) and device
                // family; the first match wins.
                var row = ctx.InstallationTbl.FirstOrDefault(row =>
                    row.iCpId == cpId && row.iDevRoomId == deviceNumber && row.iDeviceFamily == deviceFamily);

                if (row != null)
                {
                    result.DeviceLabel = row.sLabel;
                    result.DeviceRawId = row.RowId;
                    result.DeviceSerialNumber = row.Serial;
                    result.HardwareDeviceType =
                        row.HardwareType is null ? null : (AdlHardwareDeviceTypeEnum?) row.HardwareType;
                }
                else
                {
                    // With no stored row only the label is filled, from a default built from the
                    // device number and the optional device type; the other fields keep whatever
                    // values the resolved instance starts with.
                    result.DeviceLabel = GetDeviceLabelDefault(deviceNumber, deviceType);
                }
            }
            return result;
        }
        
		public void RemoveEndPointByPanelCommunicationModule(string account, PanelCommunicationModuleTypes communicationModuleTypeToRemove)
        {
            using (var ctx = new HC_DBEntities())
            {
                // A non-numeric account ends the call silently with nothing changed.
                if (!int.TryParse(account, out var iAccount)) return;

                // Only the first endpoint of this communication type is removed; any further rows
                // of the same type stay.
                var endpoints = ctx.PanelsEndPoint
                    .FirstOrDefault(o => o.PanelId == iAccount && o.CommunicationType == (int)communicationModuleTypeToRemove);

                if (endpoints == null) return;

                ctx.PanelsEndPoint.Remove(endpoints);
                ctx.SaveChanges();
            }
        }

        public void UpdateEndPointsByPanelCommunicationModule(string account, IPanelConfigurationCommunicationModule communicationModuleConfiguration)
        {
            using (var ctx = new HC_DBEntities())
            {
                if (!int.TryParse(account, out var iAccount)) return;

                var endpoints = ctx.PanelsEndPoint.Where(o => o.PanelId == iAccount).ToList();
                // Endpoints whose CommunicationType is not among the currently working modules are
                // treated as stale and deleted.
                var activeCommunicationModule = communicationModuleConfiguration.GetCurrentlyWorkingCommunicationModules();

                var endpointsToRemove = endpoints
                    .Where(o => !activeCommunicationModule.IsModuleDefined(o.CommunicationType))
                    .ToList();

                // SaveChanges runs only when something was removed.
                if (endpointsToRemove.Any())
                {
                    ctx.PanelsEndPoint.RemoveRange(endpointsToRemove);
                    ctx.SaveChanges();
                }
            }
        }
        
        public IPanelConfigurationCommunicationModule GetPanelCommunicationModules(string account)
        {
            using (var ctx = new HC_DBEntities())
            {
                // Result is null when no panel has this account; it is passed on unchanged to the
                // overload that takes the row.
                var result = ctx.CpTbl
                    .FirstOrDefault(o => o.Account == account);

                return GetPanelCommunicationModules(result);
            }
        }
    }
}
