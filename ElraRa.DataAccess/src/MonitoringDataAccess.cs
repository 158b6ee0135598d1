/*
 * Builds the monitoring screen's resident list from one stored-procedure call. An optional
 * panel-type filter is first turned into a comma-separated string. Each result row is then copied
 * into a MonitoringResidentDTO. Along the way, nullable database columns become plain flags, enums
 * get cast, and a last-location text is built only for residents at home. Rows come back in
 * procedure order, and an empty result gives an empty list.
 */
using System;
using System.Collections.Generic;
using ElraRa.DataAccess.NH.StoredProcedures;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.StoredProcedures;
using ElraRa.Infrastructure.Interfaces.Monitoring;
using ElraRa.Infrastructure.Entites.Monitoring;
using LORRITOR.Zeus.Core.Model.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.User;

namespace ElraRa.DataAccess
{
    public class MonitoringDataAccess : IMonitoringDataAccess
    {
        public List<MonitoringResidentDTO> GetMonitoring(int userId, int vendorId, bool? enableActiveService = null, string servicePackagesFilter = null, List<PanelDeviceTypes> panelTypeFilter = null)
        {
            var result = new List<MonitoringResidentDTO>();

            string deviceTypeString = null;
            // A null or empty filter leaves deviceTypeString null, so no type list is sent.
            if (panelTypeFilter != null && panelTypeFilter.Count > 0)
            {
                // Each enum is written as its numeric value, so a filter of types with values 3
                // and 5 becomes "3,5".
                var panelTypeFilterNumbers = Array.ConvertAll(panelTypeFilter.ToArray(), value => ((int)value).ToString());
                deviceTypeString = string.Join(",", panelTypeFilterNumbers);
            }

            // Note the argument order: vendorId comes before userId, which is the reverse of this
            // method's own parameters.
            var res = StoredProcedureHelper.GetMonitoring(vendorId, userId, servicePackagesFilter, enableActiveService, deviceTypeString);

            foreach (var dbResult in res)
            {
                // iCpId, ControlPanelServicePackageId and DeviceType are read with .Value, so a
                // row with any of them null throws InvalidOperationException. Gender maps true to
                // Male, false to Female and null to Undefined. IsAtHome is true for any value of 1
                // or more.
                var currMonitorObj = new MonitoringResidentDTO
                {
                    OpenAlertsData = dbResult.OpenAlertsList,
                    PanelId = dbResult.iCpId.Value,
                    Account = dbResult.Account,
                    UserId = dbResult.CmsUserId,
                    VendorId = dbResult.VendorId,
                    FirstName = dbResult.FirstName,
                    LastName = dbResult.LastName,
                    IdentificationNumber = dbResult.GeneralId,
                    Gender = dbResult.Gender.HasValue ? (dbResult.Gender.Value ? Gender.Male : Gender.Female) : Gender.Undefined,
                    Address = dbResult.HomeAddress,
                    Phone = dbResult.PhoneAtHome,
                    Mobile = dbResult.MobileNum,
                    FirstStepCountTime = dbResult.FirstStepCountTime,
                    ResidentCode = dbResult.ResidentCode,
                    ServicePackageCode = dbResult.CodeName,
                    PanelServicePackage = (PanelServicePackages)dbResult.ControlPanelServicePackageId.Value,
                    EnableActiveService =  dbResult.SupportEpa.HasValue && dbResult.SupportEpa.Value, // IsPanelactiveService
                    IsAdl = dbResult.isAdl.HasValue && dbResult.isAdl.Value,
                    DeviceType = (PanelDeviceTypes)dbResult.DeviceType.Value,
                    IsAtHome = dbResult.IsAtHome.HasValue && dbResult.IsAtHome.Value >= 1
                };
                // handle Last Event
                if (currMonitorObj.IsAtHome)
                {
                    string activityDevType = string.Empty;
                    // support in enumerator to service package PosaOnly
                    if (currMonitorObj.PanelServicePackage == PanelServicePackages.PosaOnly)
                    {
                        activityDevType = dbResult.ActivityDevType;
                    }
                    else
                    {
                        activityDevType = (dbResult.PoSALastActivityType.HasValue) ? ((ActivityType)dbResult.PoSALastActivityType.Value).ToString() : string.Empty;
                    }

                    // LastLocation stays unset when the activity text is empty or whitespace, or
                    // when the resident is not at home. Otherwise it reads "<activity> -
                    // <sLabel>".
                    if (!string.IsNullOrWhiteSpace(activityDevType))
                    {
                        currMonitorObj.LastLocation = string.Format("{0} - {1}", activityDevType, dbResult.sLabel);
                    }
                }
                currMonitorObj.MovementLevelData = dbResult.MovementLevel;


                // A null ActCount counts as one device.
                currMonitorObj.PanelDevicesCount = dbResult.ActCount.GetValueOrDefault(1);
                // These integer flags are true only when the value is exactly 1; null or any other
                // number gives false.
                currMonitorObj.AnalyticSupported = dbResult.AnalyticSupported.HasValue ? dbResult.AnalyticSupported.Value == 1 : false;
                currMonitorObj.ExpressSupported = dbResult.ExpressSupported.HasValue ? dbResult.ExpressSupported.Value == 1 : false;

                // Events
                currMonitorObj.isWaterLeakageInstalled = dbResult.isWaterLeakageInstalled == 1;
                currMonitorObj.isSmokeDetectorInstalled = dbResult.isSmokeDetectorInstalled == 1;
                currMonitorObj.isGasAlarmInstalled = dbResult.IsGasAlarmInstalled == 1;

                // Nullable boolean alert settings default to false when the column is null.
                currMonitorObj.bGetPanic = dbResult.bGetPanic.HasValue ? dbResult.bGetPanic.Value : false;
                currMonitorObj.bGetDoor = dbResult.bGetDoor.HasValue ? dbResult.bGetDoor.Value : false;
                currMonitorObj.bGetNtAtHm = dbResult.bGetNtAtHm.HasValue ? dbResult.bGetNtAtHm.Value : false;

                currMonitorObj.bGetTech = dbResult.bGetTech.HasValue ? dbResult.bGetTech.Value : false;
                currMonitorObj.GetExtremeTemperature = dbResult.GetExtremeTemperature.HasValue ? dbResult.GetExtremeTemperature.Value : false;
                // Unlike its neighbours, this column is numeric and is true only when it equals 1;
                // the same holds for the presence and excessive-activity alerts.
                currMonitorObj.GetLowActivityAlert = dbResult.GetLowActivityAlert.HasValue ? dbResult.GetLowActivityAlert.Value == 1 : false;
                currMonitorObj.bGetFall = dbResult.bGetFall.HasValue ? dbResult.bGetFall.Value : false;


                currMonitorObj.GetPresenceAlert = dbResult.GetPresenceAlert.HasValue ? dbResult.GetPresenceAlert.Value == 1 : false;
                currMonitorObj.bGetSmoke = dbResult.bGetSmoke.HasValue ? dbResult.bGetSmoke.Value : false;
                currMonitorObj.GetGasAlert = dbResult.GetGasAlert.HasValue ? dbResult.GetGasAlert.Value : false;
                currMonitorObj.bGetWtLkge = dbResult.bGetWtLkge.HasValue ? dbResult.bGetWtLkge.Value : false;

                currMonitorObj.bGetActvt = dbResult.bGetActvt.HasValue ? dbResult.bGetActvt.Value : false;
                currMonitorObj.GetUnexpectedEntryExit = dbResult.GetUnexpectedEntryExit.HasValue ? dbResult.GetUnexpectedEntryExit.Value : false;
                currMonitorObj.GetExcessiveActivityAlert = dbResult.GetExcessiveActivityAlert.HasValue ? dbResult.GetExcessiveActivityAlert.Value == 1: false;


                currMonitorObj.GeneralId = dbResult.GeneralId;
                currMonitorObj.LocationTime = dbResult.LocationTime;
                result.Add(currMonitorObj);
            }

            return result;
        }
    }
}
