/*
 * Seeds a panel's alert thresholds from default tables and compares a panel's firmware version
 * with a system parameter. SetPanelDefaultAlertThresholds shares one context across its helpers:
 * it draws a config set id from a SQL sequence, copies the default scenarios and their data rows
 * under that id, hands the id to SetPanelConfigSet, and copies the default logic thresholds, all
 * saved by a single SaveChanges. ResetPanelAlertThresholds promotes a panel's New scenario-data
 * rows to Approved. The IsPanelVersionUpForStepCount overloads find a panel by account or id and
 * check whether its version exceeds the configured one.
 */
using System;
using System.Linq;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using Microsoft.EntityFrameworkCore;
using LinqKit;
using System.Transactions;
using Microsoft.Practices.EnterpriseLibrary.Data;
using LORRITOR.Bumblebee.Common;
using Microsoft.Data.SqlClient;
using LORRITOR.Bumblebee.Common.Logging;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure;
using Microsoft.Extensions.Logging;
using ElraRa.Infrastructure.SystemParameters;

namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {
        #region Set Default Panel Alert Thresholds

        /// <summary>
        /// Loads every scenario-data row of the panel still in New state, marks each Approved in
        /// memory and persists them with one SaveChanges; with no matching rows nothing is written.
        /// </summary>
        public void ResetPanelAlertThresholds(int panelId)
        {
            try{
                // Captured in a nullable local that the query lambda compares against iCpId.
                int? oPanelId = panelId;
                
                using (HC_DBEntities context = new HC_DBEntities())
                {
                    // ToList runs the query first so ForEach edits tracked entities, which the
                    // context then writes back.
                    context.ActvtSceDataTbl.Where(o => o.iCpId == oPanelId && o.iState == (int)ActvtSceDataState.New).ToList()
                        .ForEach(o => { o.iState = (short)ActvtSceDataState.Approved; });    

                    context.SaveChanges();
                }
            }catch(Exception ex){throw;}
        }

        /// <summary>
        /// Returns the config set id shared by the new scenario rows. Added rows are only written
        /// at the SaveChanges below, so an exception before it drops them all with the context,
        /// though the sequence value drawn by GetSequenceNextValue is already consumed.
        /// </summary>
        public int SetPanelDefaultAlertThresholds(int panelId)
        {
            try{
                using (HC_DBEntities context = new HC_DBEntities())
                {
                    // Must run before SetPanelConfigSet, which needs the id produced here.
                    int scenCnfigSetId = SetPanelDefaultScenarios(panelId, context);
                    SetPanelConfigSet(context, panelId, scenCnfigSetId, AdlRuleDefinitionTypeEnum.ChannelSettings, _dateTimeProviderDataAccess.GetDbUtcTime());

                    SetPanelDefaultActivityLogicThresholds(panelId, context);
                    context.SaveChanges();

                    return scenCnfigSetId;
                }
            }catch(Exception ex){throw;}        
        }

        #region Alert Thresholds - Sql Sequence

        /// <summary>
        /// Executes at once rather than at SaveChanges, reading the next SqActvtScenario value
        /// through an output parameter; each call yields a different value.
        /// </summary>
        private int GetSequenceNextValue(HC_DBEntities ctx)
        {
            try{
                SqlParameter parmOut = new SqlParameter("@result", System.Data.SqlDbType.Int) { Direction = System.Data.ParameterDirection.Output }; 
                ctx.Database.ExecuteSqlRaw("SELECT @result = (NEXT VALUE FOR SqActvtScenario)", parmOut);

                // The output parameter holds the value only after ExecuteSqlRaw has returned.
                return (int)parmOut.Value;
            }catch(Exception ex){throw;}                            
        }

        #endregion Alert Thresholds - Sql Sequence

        #region Alert Thresholds - Actvt Scenario Data

        /// <summary>
        /// Copies every default scenario into a new row stamped with one sequence id, so all
        /// scenarios from this call form one config set; each scenario's default data rows follow
        /// it for this panel.
        /// </summary>
        private int SetPanelDefaultScenarios(int panelId, HC_DBEntities ctx)
        {
            try{
                // Drawn once, outside the loop, so every scenario row of the set carries the same
                // id.
                int SceCnfigSetId = GetSequenceNextValue(ctx);
                foreach (var row in ctx.DefultActvtScenarioTable) //get default activity scenario data
                {
                    ActvtScenarioTbl actvtScenarioRow = new ActvtScenarioTbl()
                    {
                        iScenCnfigSetId = SceCnfigSetId,
                        iScenCnfigId = row.iScenCnfigId,
                        Text = row.Text.Trim(),
                        StartTime = row.StartTime,
                        EndTime = row.EndTime
                    };
                    // Added only to the change tracker; the caller's SaveChanges writes it.
                    ctx.ActvtScenarioTbl.Add(actvtScenarioRow);

                    // Only the default data rows whose iActvtScenarioId matches the current
                    // default scenario.
                    foreach (var item in ctx.DefultActvtSceDataTable.Where(o => o.iActvtScenarioId == row.iActvtScenarioId)) //get default activity scenario data rows
                    {
                        // Copied rows start unbypassed and already Approved, unlike rows reset by
                        // ResetPanelAlertThresholds, which start as New.
                        ActvtSceDataTbl actvtSceDataTblRow = new ActvtSceDataTbl()
                        {
                            iCpId = panelId,
                            iDevId = item.iDevId,
                            bBypass = 0,
                            iAlertType = item.iAlertType,
                            iParm1 = item.iParm1,
                            iParm2 = item.iParm2,
                            iParm3 = item.iParm3,
                            iParm4 = item.iParm4,
                            iState = (short)ActvtSceDataState.Approved,
                            ActvtScenarioTbl = actvtScenarioRow
                        };

                        // Linked to its scenario through the ActvtScenarioTbl navigation rather
                        // than a key, so EF fills the foreign key when both are saved together.
                        ctx.ActvtSceDataTbl.Add(actvtSceDataTblRow);
                    }
                }

                return SceCnfigSetId;
            }catch(Exception ex){throw;}            
        }


        #endregion Alert Thresholds - Actvt Scenario Data

        #region Alert Thresholds - Actvt Logic Threshold

        /// <summary>
        /// Copies each default logic threshold row to the panel unchanged apart from iCpId; it only
        /// adds rows and leaves saving to the caller.
        /// </summary>
        private void SetPanelDefaultActivityLogicThresholds(int panelId, HC_DBEntities ctx)
        {
            try{
                foreach (var row in ctx.DefaultActvtLogicThresholdTable) //get default activity logic thresholds
                {
                    ActvtLogicThresholdTbl actvtLogicThresholdTbl = new ActvtLogicThresholdTbl()
                    {
                        iCpId = panelId,
                        iReportSetId = row.iReportSetId,
                        dProbability = row.dProbability,
                        dAverage = row.dAverage,
                        dStdv = row.dStdv,
                        dMin = row.dMin,
                        dMax = row.dMax,
                        ThresholdLow = row.ThresholdLow,
                        ThresholdMid = row.ThresholdMid,
                        ThresholdHigh = row.ThresholdHigh
                    };

                    ctx.ActvtLogicThresholdTbl.Add(actvtLogicThresholdTbl);
                }
            }catch(Exception ex){throw;}
        }


        #endregion Alert Thresholds - Actvt Logic Threshold

        #endregion Set Default Panel Alert Thresholds

        #region Helper Methods

        private bool IsPanelVersionUpForStepCount(string panelAccount, HC_DBEntities ctx)
        {
            try{              
                string oPanelAccount = panelAccount;
                bool returnValue = false;

                // Takes the first panel with this account; with none, the method returns false.
                var panel = ctx.CpTbl.Where(o => o.Account == oPanelAccount).FirstOrDefault();
                if (panel != null)
                {
                    returnValue = IsPanelVersionUpForStepCount(panel, ctx);
                }

                return returnValue;

            }catch(Exception ex){throw;}            
        }

        private bool IsPanelVersionUpForStepCount(int panelId, HC_DBEntities ctx)
        {
            try{              
                int? oPanelId = panelId;
                bool returnValue = false;

                // Takes the first panel with this id; with none, the method returns false.
                var panel = ctx.CpTbl.Where(o => o.CpId == oPanelId).FirstOrDefault();
                if (panel != null)
                {
                    returnValue = IsPanelVersionUpForStepCount(panel, ctx);
                }

                return returnValue;

            }catch(Exception ex){throw;}            
        }

        private bool IsPanelVersionUpForStepCount(CpTbl panel, HC_DBEntities ctx)
        {
            try{             
                bool returnValue = false;

                // Blank or whitespace version parts count as 0; a non-numeric part makes int.Parse
                // throw.
                int panelVersion = CalculatedVersion(string.IsNullOrWhiteSpace(panel.MajorSoftwareVersion) ? 0 : int.Parse(panel.MajorSoftwareVersion), string.IsNullOrWhiteSpace(panel.MinorSoftwareVersion) ? 0 : int.Parse(panel.MinorSoftwareVersion), string.IsNullOrWhiteSpace(panel.MicroSoftwareVersion) ? 0 : int.Parse(panel.MicroSoftwareVersion));
                SystemParameterData parameterData = new SystemParameterData()
                {
                    SystemParameterKey = new SystemParameterKey()
                    {
                        CallerIdentifier = SystemParameterKey.CallerIdentifierDefault,
                        CallerName = "PanelVersionStepCountInitializer"
                    }
                };
                // If no loaded definition has the "PanelVersion" key, Find returns null and
                // reading Value throws; a non-numeric value makes int.Parse throw.
                int versionNumber = int.Parse(_systemParametersManager.LoadDefenition(parameterData).ToList().Find(x => x.SystemParameterKey.ParameterKey.Equals("PanelVersion")).Value);
                // Strictly greater: a panel whose calculated version equals the parameter value
                // gets false.
                returnValue = panelVersion > versionNumber;

                return returnValue;

            }catch(Exception ex){throw;}            
        }

        #endregion Helper Methods
    }
}
