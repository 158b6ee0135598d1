/*
 * Stores and reads alert-handler data through HC_DBEntities. It queues incoming items, regroups
 * alert status rows under the highest group id, sets a bypass flag, adds handler rows, and runs
 * SELECT text into a DataTable. Each method opens and disposes its own context and saves before it
 * returns, so calls share no state but the logger and need no set order.
 */
using ADLResources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Data;
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Logging;

namespace ElraRa.DataAccess.ADLExpressDA
{
    public class AlertHandlerDataAccess : IAlertHadlerDataManagerAdl
    {

        #region Logger
        /// <summary>
        /// Written to only by GetDataTableForSelect, when it fails.
        /// </summary>
        readonly Logger _logger = new Logger(typeof(AlertHandlerDataAccess), ElraRa.Infrastructure.Logging.Entites.ElraRaLogicalUnit.PANEL_ALERTS_HANDLER);


        public void AddAlertRtProc(int iCpId, int iDevId, DateTime dTime, DateTime dLogTime, string iType, int? iParam1, int? iParam2, int? iParam3, int? iParam4, int? iParam5, int iState, string originalMsg, DateTime panelUtcTime, DateTime serverUtcTime)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                context.ActvtRtProcQueueTbl.Add(new ActvtRtProcQueueTbl
                {
                    iCpId = iCpId,
                    iDevId = iDevId,
                    dTime = dTime,
                    dLogTime = dLogTime,
                    iType = iType,
                    iParam1 = iParam1,
                    iParam2 = iParam2,
                    iParam3 = iParam3,
                    iParam4 = iParam4,
                    iParam5 = iParam5,
                    iState = iState,
                    originalMsg = originalMsg,
                    PanelUtcTime = panelUtcTime,
                    ServerUtcTime = serverUtcTime,
                    CreatedUtc = DateTimeService.Get(DateTimeProviderTypeEnum.Utc).Value
                });

                context.SaveChanges();
            }
        }

        /// <summary>
        /// Get the Max subsesionGroupId from actvtAlrtStsTbl
        /// </summary>
        public int UpdateActvtAlrtStsTblAndGetMaxSubStsGrpId(int panelId, int alrtHndlrId)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                // Read first and over every panel and handler, so this is the table-wide maximum
                // from before this call's updates. On an empty table it is null, and the method
                // returns 0.
                var maxCurrentSubSesId = context.ActvtAlrtStsTbl.Max(o => o.iSubStsGrpId);

                // Find last group id in ActvtAlrtStsTbl
                var maxSubStsGrpIdCurrentResult = context.ActvtAlrtStsTbl
                  .Where(o => o.iCpId == panelId && o.iAlrtHndlrId == alrtHndlrId)
                  .OrderByDescending(o => o.iSubStsGrpId)
                  .ThenByDescending(o => o.dStatusDateTime)
                  .FirstOrDefault();

                // With no row yet for this panel and handler, the method returns 0 and changes
                // nothing, even if other rows hold higher group ids.
                if (maxSubStsGrpIdCurrentResult == null)
                {
                    return 0; // first iteration
                }

                var actSubSesId = maxSubStsGrpIdCurrentResult.iSubStsGrpId.HasValue ? maxSubStsGrpIdCurrentResult.iSubStsGrpId.Value : 0;

                // A null or 0 group on the latest row skips the rewrite but still returns the
                // maximum. For example, with a maximum of 12 and the latest row for panel 5 and
                // handler 3 in group 7, every row with handler 3 and group 7 becomes 12, and 12 is
                // returned.
                if (actSubSesId != 0)
                {
                    // Update all records in ActvtAlrtStsTbl that were saved in iteration of the session to the new session id.
                    var recordsToUpdate = context.ActvtAlrtStsTbl.Where(o => o.iAlrtHndlrId == alrtHndlrId && o.iSubStsGrpId == actSubSesId);
                    // The filter matches on handler and group only, so rows of other panels with
                    // both values move too. The tracked changes are saved together by the single
                    // SaveChanges below.
                    foreach (ActvtAlrtStsTbl actvtAlrtStsTbl in recordsToUpdate)
                    {
                        actvtAlrtStsTbl.iSubStsGrpId = maxCurrentSubSesId;
                    }

                    context.SaveChanges();
                }

                return maxCurrentSubSesId.HasValue ? maxCurrentSubSesId.Value : 0;
            }
        }

        public DataTable GetDataTableForSelect(string selectStatement)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                try
                {
                    // Runs the caller's text as given on the context's own connection. The
                    // connection is opened explicitly because the reader needs it open.
                    using (var command = context.Database.GetDbConnection().CreateCommand())
                    {
                        command.CommandText = selectStatement;
                        command.CommandType = CommandType.Text;
                        context.Database.OpenConnection();

                        using (var result = command.ExecuteReader())
                        {
                            var resultTable = new DataTable();
                            // Load reads every row before the reader is disposed, so the table
                            // stays usable after the context closes.
                            resultTable.Load(result);
                            return resultTable;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including bad SQL, is logged with the statement and becomes an
                    // empty table, so callers see no rows instead of an exception.
                    _logger.Error(ex, nameof(GetDataTableForSelect), selectStatement);
                    return new DataTable();
                }
            }
        }

        public void SetBypassForCpUsrTbl(int panelId, bool bypassValue)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                // With no ordering, if several rows share the panel id only one of them changes;
                // with no match the method returns without saving.
                var cpUser = context.CpUsrTbl.FirstOrDefault(o => o.iCpId == panelId);

                if (cpUser == null)
                {
                    return;
                }

                cpUser.bBypass = bypassValue;
                context.SaveChanges();
            }
        }

        public int AddToAlrtHndlrTbl(DateTime alertTime, string sessionLabel)
        {
            using (HC_DBEntities context = new HC_DBEntities())
            {
                var rec = new AlrtHndlrTbl()
                { HndlrDt = alertTime, sSessionLabel = sessionLabel };

                context.AlrtHndlrTbl.Add(rec);

                context.SaveChanges();

                // Read after SaveChanges, by which point a store-generated key has been written
                // back to rec.
                return rec.iAlrtHndlrId;
            }
        }



        #endregion
    }
}
