/*
 * Replaces a panel's default installation rows, splits panels and caregivers into bulk id ranges
 * taken from stored procedures, and reports which panels are online. Each bulk group is resolved
 * from the IoC container per result row and filled from that row's fields. Both public
 * online-state methods open their own HC_DBEntities context and share one private query. Every
 * method catches exceptions only to rethrow them unchanged.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using LORRITOR.Bumblebee.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore;
using ElraRa.DataAccess.ADLDbModel;
using System.Transactions;
using ElraRa.DataAccess.StoredProcedures;
using Microsoft.Extensions.Logging;
using ElraRa.Infrastructure.Interfaces;
using LORRITOR.Bumblebee.Events;
using ElraRa.DataAccess.NH.StoredProcedures;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Infrastructure.Ioc;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        #region Panel Default Installation

        /// <summary>
        /// Replaces every installation row of the panel with the given list in one SaveChanges
        /// call; a null or empty list returns early and leaves the existing rows in place.
        /// </summary>
        public void SetPanelDefaultInstallationData(int panelId,
           List<IPanelDefaultInstallationData> panelDefaultInstallationList)
        {
            try
            {
                if (panelDefaultInstallationList != null && panelDefaultInstallationList.Any())
                {
                    using (HC_DBEntities hc_ADLEntities = new HC_DBEntities())
                    {
                        // A single database UTC time is read once, so every new row gets identical
                        // CreatedUtc and UpdatedUtc values.
                        var utcTime = _dateTimeProviderDataAccess.GetDbUtcTime();
                        var installationOfPanel = hc_ADLEntities.InstallationTbl.Where(o => o.iCpId == panelId);
                        // Notification state rows hanging off the panel's installation rows are
                        // marked for removal together with those rows; nothing is deleted until
                        // SaveChanges below.
                        hc_ADLEntities.PanelDeviceNotificationState.RemoveRange(installationOfPanel.SelectMany(o => o.PanelDeviceNotificationState));
                        hc_ADLEntities.InstallationTbl.RemoveRange(installationOfPanel);
                        foreach (var item in panelDefaultInstallationList)
                        {
                            // Each entry becomes a new row with a fresh GUID string as RowId,
                            // iErrorHndlerId fixed at 0 and no related device.
                            hc_ADLEntities.InstallationTbl.Add(new InstallationTbl
                            {
                                iCpId = panelId,
                                iActivityDevId = item.ActivityDeviceId,
                                iDevRoomId = item.DeviceRoomId,
                                sLabel = item.Label,
                                bIsIpd = item.IsIpd,
                                iErrorHndlerId = 0,
                                iDevRelated = null,
                                iDeviceFamily = item.DeviceFamily,
                                RowId = Guid.NewGuid().ToString(),
                                UpdatedUtc=utcTime,
                                CreatedUtc=utcTime
                            });
                        }
                        // The queued deletes and inserts are sent together here, so a failure in
                        // this call leaves the old rows unchanged in the database.
                        hc_ADLEntities.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
        #endregion

        #region Panels Groups
        /// <summary>
        /// Each row returned by the stored procedure for the given bulk size becomes one group
        /// holding its panel count and start and end panel ids.
        /// </summary>
        public List<IPanelListBulkGroup> GetPanelsGroups(int panelBulkSize)
        {
            try
            {
                var panelGroups = new List<IPanelListBulkGroup>();
                foreach (var panelGroup in StoredProcedureHelper.UspPanelGetPanelIdsGroup(panelBulkSize))
                {
                    var panelListBulkGroup = IocManager.Instance.Resolve<IPanelListBulkGroup>();
                    // The .Value reads throw InvalidOperationException if the procedure returns a
                    // null count or bound, and that exception is rethrown.
                    panelListBulkGroup.PanelsCount = panelGroup.PanelsCount.Value;
                    panelListBulkGroup.StartPanelId = panelGroup.StartPanelId.Value;
                    panelListBulkGroup.EndPanelId = panelGroup.EndPanelId.Value;
                    panelGroups.Add(panelListBulkGroup);
                }
                return panelGroups;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion

        #region Panels Online State
        /// <summary>
        /// Get panel current online state
        /// </summary>
        public bool GetPanelCurrentOnlineState(string account)
        {
            try
            {
                // An account that resolves to no panel id yields false instead of an exception.
                var panelId = this.GetPanelIdByAccountIdentifier(account);
                if (panelId == null)
                {
                    return false;
                }

                using (var ctx = new HC_DBEntities())
                {
                    // The query is limited to this one id, so the result contains it only when the
                    // panel is online.
                    return this.GetPanelsInOnlineState(ctx, new List<int> { (int)panelId }).Contains((int)panelId);
                }
            }
            catch (Exception ex)
            {
                throw;
            }

        }

        /// <summary>
        /// Gets all panel ids of panelIds which are online
        /// </summary>
        public List<int> GetPanelsInOnlineState(List<int> panelIds)
        {
            try
            {
                using (var ctx = new HC_DBEntities())
                {
                    return this.GetPanelsInOnlineState(ctx, panelIds);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }



        /// <summary>
        /// Gets all panel ids of panelIds which are online
        /// </summary>
        private List<int> GetPanelsInOnlineState(HC_DBEntities ctx, List<int> panelIds)
        {

            // A panel counts as online when it has a PanelOnlineState row joined to CpTbl and
            // OfflineAlertSentUtc on that row is null; panels with no state row are left out. For
            // example, ids [5, 7] where panel 5 has a null alert time and panel 7 has an alert
            // timestamp give [5].
            return ctx.PanelOnlineState
                    .Join(ctx.CpTbl, os => os.PanelId, cp => cp.CpId, (os, cp) => new { os, cp })
                    .Where(y => panelIds.Contains(y.cp.CpId))
                    .Select(o => new
                    {
                        OnlineRow = o.os,
                        PanelRow = o.cp
                    })
                    .Where(o => o.PanelRow != null && o.OnlineRow != null && o.OnlineRow.OfflineAlertSentUtc == null)
                    .Select(
                    o => o.PanelRow.CpId)
                    .ToList();
        }
        #endregion 
        #region Caregivers Groups

        /// <summary>
        /// Get caregivers groups for job process by bulk
        /// </summary>
        public List<IPushConfigurationTaskCaregiverListBulkGroup> GetCaregiversGroupsForJobProcess(string processName, int bulk)
        {
            try
            {
                var caregiversGroups = new List<IPushConfigurationTaskCaregiverListBulkGroup>();
                // processName must parse as an int; a non-numeric name throws FormatException,
                // which is rethrown.
                foreach (var caregiversGroup in StoredProcedureHelper.CaregiverGetCaregiverIdsGroupForJobProcess(int.Parse(processName), bulk))
                {
                    var pushConfigurationTaskCaregiverListBulkGroup = IocManager.Instance
                        .Resolve<IPushConfigurationTaskCaregiverListBulkGroup>();
                    pushConfigurationTaskCaregiverListBulkGroup.TaskId = caregiversGroup.Id;
                    // The caregiver range is read from the result's StartPanelId and EndPanelId
                    // fields, and the task id comes from Id.
                    pushConfigurationTaskCaregiverListBulkGroup.StartCaregiverId = caregiversGroup.StartPanelId;
                    pushConfigurationTaskCaregiverListBulkGroup.EndCaregiverId = caregiversGroup.EndPanelId;
                    pushConfigurationTaskCaregiverListBulkGroup.ProcessId = caregiversGroup.ActivityProcessId;
                    caregiversGroups.Add(pushConfigurationTaskCaregiverListBulkGroup);
                }
                return caregiversGroups;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion
    }
}
