/*
 * Reads panel update tasks, group-1 installation devices and the latest push-config task state
 * from the database, and maps rows onto interface objects resolved from the IoC container. Each
 * method opens and disposes its own HC_DBEntities context, so calls share no state and need no
 * particular order. Tasks are linked to panels by comparing the panel's numeric id, turned into a
 * string, with the task's string panel id.
 */
using System;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using LORRITOR.Zeus.Core.Model.Enums;
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using Microsoft.EntityFrameworkCore;
using PostSharp.Aspects;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        [LogAspect]
        public List<IUpdatePanelTask> GetPanelTasks(int minId, int maxId, PanelServicePackages panelServicePackage)
        {
            // Captured once so every task in the query is compared against the same moment.
            var now = DateTime.UtcNow;
            using (var ctx = new HC_DBEntities())
            {
                // Range and package filters sit on the panel lookup, and tasks whose panel
                // falls outside them are dropped.
                var panelsTasks = ctx.PushConfigUpdatePanelTaskTable
                    .Select(x => new
                    {
                        task = x,
                        panel = ctx.CpTbl.FirstOrDefault(o => o.CpId >= minId && o.CpId <= maxId && o.CpId.ToString() == x.iCpId && o.ControlPanelServicePackageId == (int)panelServicePackage && o.Deleted == null)
                    })
                    .Where(x => x.panel != null && x.task.StartTime < now && x.task.ByPass == false && x.task.State < 4)
                    .OrderBy(x => x.task.StartTime)
                    .Select(x => new { task = x.task, Account = x.panel.Account })
                    .ToArray();

                var lstNewPanelTask = new List<IUpdatePanelTask>();


                // Rows arrive already sorted by StartTime, so the returned list keeps
                // earliest-first order.
                foreach (var x in panelsTasks)
                {
                    var panelTask = IocManager.Instance.Resolve<IUpdatePanelTask>();
                    panelTask.ControlPanel = x.Account;
                    panelTask.ControlPanelID = x.task.iCpId;
                    // StartTime, State and ByPass are cast without a null check because the
                    // query's comparisons on those columns do not match null values.
                    panelTask.StartTime = (DateTime)x.task.StartTime;
                    panelTask.State = (int)x.task.State;
                    panelTask.UpdatePanelTaskTableID = x.task.UpdatePanelTaskTableID;
                    panelTask.Retry = (int)x.task.Retry;
                    panelTask.ByPass = (bool)x.task.ByPass;
                    panelTask.ConfigSetID = (int)x.task.ConfigSetID;

                    lstNewPanelTask.Add(panelTask);
                }

                return lstNewPanelTask;
            } 
        }

        [LogAspect]
        public List<IDefaultSecurityZone> GetDefaultSecurityZone(string panelId)
        {
            var devGroupCommKeypRequired = 4;
            var devGroupCommKeypPdSenPanel = 20;
            using (var ctx = new HC_DBEntities())
            {
                // Convert.ToInt32 throws FormatException for non-numeric text, while a null
                // panelId becomes 0.
                var intPanekId = Convert.ToInt32(panelId);

                // Only installation rows of device family 1 for this panel are read, which is why
                // Group is set to "1" for every result.
                var defaultGrp1DevicesAssociatedWithPanel = ctx.InstallationTbl.Where(x => 
                       x.iDeviceFamily == 1
                    && x.iCpId == intPanekId).ToList();

                var lstDataToReturn = new List<IDefaultSecurityZone>();

                foreach (var dev in defaultGrp1DevicesAssociatedWithPanel)
                {
                    var newDataToAdd = IocManager.Instance.Resolve<IDefaultSecurityZone>();
                    newDataToAdd.DbRowId = dev.iInstallationId;
                    newDataToAdd.AssociatedDeviceGroup = dev.iAssociatedDevGroup;
                    newDataToAdd.RelatedDbRowId = dev.iDevRelated;
                    newDataToAdd.ActivityDevcieID = dev.iDevRoomId.ToString();
                    newDataToAdd.Functionality = dev.iActivityDevId.ToString();
                    newDataToAdd.Group = "1";
                    // True only when both values match: for example, group 20 with activity id 4
                    // gives true, while group 20 with activity id 3 gives false.
                    newDataToAdd.ClearPossibleFall =
                        dev.iAssociatedDevGroup == devGroupCommKeypPdSenPanel &&
                        dev.iActivityDevId == devGroupCommKeypRequired;

                    lstDataToReturn.Add(newDataToAdd);
                }

                return lstDataToReturn;
            }
        }

        [LogAspect]
        public int? GetPanelPushConfigLatestSet(string accountIdentifier)
        {
            using (var ctx = new HC_DBEntities())
            {
                // If several panels share the account, the first one the database returns is used.
                var panelData = ctx.CpTbl.FirstOrDefault(o => o.Account == accountIdentifier);
                if (panelData != null)
                {
                    var cpId = panelData.CpId.ToString();

                    // The task with the highest ConfigSetID is chosen. For example, with sets 3
                    // and 7, the State of the set-7 row is returned, not the set id itself.
                    var data = ctx.PushConfigUpdatePanelTaskTable.Where(o => o.iCpId == cpId)
                        .OrderByDescending(o => o.ConfigSetID)
                        .FirstOrDefault();

                    if (data != null)
                    {
                        return data.State;
                    }
                }

                // Reached when no panel has this account or the panel has no tasks, so callers
                // cannot tell these two cases apart.
                return null;

            }
        }

    }
}
