/*
 * Moves rows that belong to a dealer panel or an account from the dealers database into matching
 * archive tables, with one helper per table. Each helper builds an archive entity, copies the
 * source row's columns into it field by field, primary key included, and adds it to the archive
 * context. It then marks the source row for removal in the dealers context. No helper saves either
 * context, so the caller owns both contexts and decides when the staged inserts and deletes are
 * written. Two helpers look the account up by its number and move every child row for it; the
 * others take a row that is already loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.DataAccess.Archive;
namespace ElraRa.DataAccess
{
    public partial class PanelsDataManagerAdl : BaseDataAccess, IPanelsDataManagerAdl
    {

        /// <summary>
        /// A helper method to remove a dealer panel info from our databases
        /// </summary>
        /// <param name="panelInfoRow">The panel info row to remove.</param>
        /// <param name="ctx">The context that encapsulates operations on the dealers database.</param>
        /// <param name="archiveCtx">The context that encapsulates operations on the archive database.</param>
        private void RemoveFromFenvezaPanelInfo(Panel_Info panelInfoRow, HC_DBEntities ctx, ElraRa.DataAccess.Archive.ArchiveHC_DBEntities archiveCtx)
        {
           
            // The catch block only rethrows with a bare throw, so any exception from copying or
            // staging reaches the caller unchanged, with its original stack trace, and nothing is
            // logged or swallowed here.
            try
            {
                // The archive entity is a new, separate object, and every column is copied by
                // hand. A column added to Panel_Info and Panel_InfoArchive is not archived unless
                // an assignment for it is added to this list.
                var oldItem = new Panel_InfoArchive();
                
                // The archive row keeps the same Panel_ID as the live row rather than getting a
                // new key, so the archived panel can still be found by its old identifier.
                oldItem.Panel_ID = panelInfoRow.Panel_ID;
                oldItem.GroupId = panelInfoRow.GroupId;
                oldItem.Installation_Id = panelInfoRow.Installation_Id;
                oldItem.Panel_Type_Code = panelInfoRow.Panel_Type_Code;
                oldItem.Panel_Status = panelInfoRow.Panel_Status;
                oldItem.Serial_Number = panelInfoRow.Serial_Number;
                oldItem.CPU_A_Version = panelInfoRow.CPU_A_Version;
                oldItem.CPU_A_Version_Date = panelInfoRow.CPU_A_Version_Date;
                oldItem.CPU_C_Version = panelInfoRow.CPU_C_Version;
                oldItem.CPU_C_Version_Date = panelInfoRow.CPU_C_Version_Date;
                oldItem.CPLD_Version = panelInfoRow.CPLD_Version;
                oldItem.CPLD_Version_Date = panelInfoRow.CPLD_Version_Date;
                oldItem.Manufacturer_Code = panelInfoRow.Manufacturer_Code;
                oldItem.Manufacturing_Year = panelInfoRow.Manufacturing_Year;
                oldItem.Manufacturing_Week = panelInfoRow.Manufacturing_Week;
                oldItem.Enable_PSTN_Module = panelInfoRow.Enable_PSTN_Module;
                oldItem.Enable_GSM_Module = panelInfoRow.Enable_GSM_Module;
                oldItem.Enable_Silent_Panic = panelInfoRow.Enable_Silent_Panic;
                oldItem.Enable_SIM_Pin_Code = panelInfoRow.Enable_SIM_Pin_Code;
                oldItem.Enable_SIM_Center = panelInfoRow.Enable_SIM_Center;
                oldItem.Beep_Level = panelInfoRow.Beep_Level;
                oldItem.Internal_Siren_sound_Level = panelInfoRow.Internal_Siren_sound_Level;
                oldItem.Internal_Siren_Duration = panelInfoRow.Internal_Siren_Duration;
                oldItem.PSTN_Answering_Policy = panelInfoRow.PSTN_Answering_Policy;
                oldItem.Number_of_Rings_for_PSTN_answer = panelInfoRow.Number_of_Rings_for_PSTN_answer;
                oldItem.X10_House_Code = panelInfoRow.X10_House_Code;
                oldItem.Flash_Mode = panelInfoRow.Flash_Mode;
                oldItem.Flash_Threshold_Low = panelInfoRow.Flash_Threshold_Low;
                oldItem.Flash_Threshold_High = panelInfoRow.Flash_Threshold_High;
                oldItem.OTA_Enabled = panelInfoRow.OTA_Enabled;
                oldItem.OTA_Crop_Enabled = panelInfoRow.OTA_Crop_Enabled;
                oldItem.PET_Detection = panelInfoRow.PET_Detection;
                oldItem.Full_Entry_Timer = panelInfoRow.Full_Entry_Timer;
                oldItem.Full_Exit_Timer = panelInfoRow.Full_Exit_Timer;
                oldItem.Part_Arm1_Entry_timer = panelInfoRow.Part_Arm1_Entry_timer;
                oldItem.Part_Arm1_Exit_Timer = panelInfoRow.Part_Arm1_Exit_Timer;
                oldItem.Part_Arm2_Entry_timer = panelInfoRow.Part_Arm2_Entry_timer;
                oldItem.Part_Arm2_Exit_Timer = panelInfoRow.Part_Arm2_Exit_Timer;
                oldItem.Part_Arm3_Entry_timer = panelInfoRow.Part_Arm3_Entry_timer;
                oldItem.Part_Arm3_Exit_Timer = panelInfoRow.Part_Arm3_Exit_Timer;
                oldItem.Perimetral_Entry_Timer = panelInfoRow.Perimetral_Entry_Timer;
                oldItem.Perimetral_Exit_Timer = panelInfoRow.Perimetral_Exit_Timer;
                oldItem.Delay220_Rand = panelInfoRow.Delay220_Rand;
                oldItem.Delay220_timeout = panelInfoRow.Delay220_timeout;
                oldItem.Delay220_Range = panelInfoRow.Delay220_Range;
                oldItem.SMS_ACK_Timeout = panelInfoRow.SMS_ACK_Timeout;
                oldItem.SMS_Number_of_Retries = panelInfoRow.SMS_Number_of_Retries;
                oldItem.SMS_Retry_Timeout = panelInfoRow.SMS_Retry_Timeout;
                oldItem.SMS_Min_GSM_Level = panelInfoRow.SMS_Min_GSM_Level;
                oldItem.GPRS_ACK_Timeout = panelInfoRow.GPRS_ACK_Timeout;
                oldItem.GPRS_Number_of_Retries = panelInfoRow.GPRS_Number_of_Retries;
                oldItem.GPRS_Retry_Timeout = panelInfoRow.GPRS_Retry_Timeout;
                oldItem.GPRS_Min_GSM_Level = panelInfoRow.GPRS_Min_GSM_Level;
                oldItem.GSM_Data_ACK_Timeout = panelInfoRow.GSM_Data_ACK_Timeout;
                oldItem.GSM_Data_Number_of_Retries = panelInfoRow.GSM_Data_Number_of_Retries;
                oldItem.GSM_Data_Retry_Timeout = panelInfoRow.GSM_Data_Retry_Timeout;
                oldItem.GSM_Data_Min_GSM_Level = panelInfoRow.GSM_Data_Min_GSM_Level;
                oldItem.GSM_Voice_Min_Level = panelInfoRow.GSM_Voice_Min_Level;
                oldItem.GSM_Voice_Min_Level = panelInfoRow.GSM_Voice_Min_Level;
                oldItem.PSTN_ACK_Timeout = panelInfoRow.PSTN_ACK_Timeout;
                oldItem.PSTN_Number_of_Retries = panelInfoRow.PSTN_Number_of_Retries;
                oldItem.PSTN_Retry_Timeout = panelInfoRow.PSTN_Retry_Timeout;
                oldItem.PSTN_Min_Line_Level = panelInfoRow.PSTN_Min_Line_Level;
                oldItem.PSTN_Protocol_Code = panelInfoRow.PSTN_Protocol_Code;
                oldItem.PSTN_Number = panelInfoRow.PSTN_Number;
                oldItem.Cycle_SMS = panelInfoRow.Cycle_SMS;
                oldItem.Cycle_GSM_Data = panelInfoRow.Cycle_GSM_Data;
                oldItem.Cycle_GPRS = panelInfoRow.Cycle_GPRS;
                oldItem.Cycle_PSTN = panelInfoRow.Cycle_PSTN;
                oldItem.GSM_SIM_Center_Phone_Number = panelInfoRow.GSM_SIM_Center_Phone_Number;
                oldItem.GSM_SIM_Pin_Code = panelInfoRow.GSM_SIM_Pin_Code;
                oldItem.GSM_SIM_Number_Data = panelInfoRow.GSM_SIM_Number_Data;
                oldItem.GSM_SIM_Number_Voice = panelInfoRow.GSM_SIM_Number_Voice;
                oldItem.Tcp_IPAddress = panelInfoRow.Tcp_IPAddress;
                oldItem.Tcp_Port = panelInfoRow.Tcp_Port;
                oldItem.CMS_DTMF_Code = panelInfoRow.CMS_DTMF_Code;
                oldItem.CMS_DTMF_Code = panelInfoRow.CMS_DTMF_Code;
                oldItem.CMS_DTMF_Code = panelInfoRow.CMS_DTMF_Code;
                oldItem.Periodic_Test_period = panelInfoRow.Periodic_Test_period;
                oldItem.GPRS_User_APN = panelInfoRow.GPRS_User_APN;
                oldItem.GPRS_UserName = panelInfoRow.GPRS_UserName;
                oldItem.GPRS_User_Password = panelInfoRow.GPRS_User_Password;
                oldItem.Test_CFG_APN = panelInfoRow.Test_CFG_APN;
                oldItem.Test_CFG_UserName = panelInfoRow.Test_CFG_UserName;
                oldItem.Test_CFG_Password = panelInfoRow.Test_CFG_Password;
                oldItem.Comfort_CFG_APN = panelInfoRow.Comfort_CFG_APN;
                oldItem.Comfort_CFG_UserName = panelInfoRow.Comfort_CFG_UserName;
                oldItem.Comfort_CFG_Password = panelInfoRow.Comfort_CFG_Password;
                oldItem.Security_CFG_APN = panelInfoRow.Security_CFG_APN;
                oldItem.Security_CFG_UserName = panelInfoRow.Security_CFG_UserName;
                oldItem.Security_CFG_Password = panelInfoRow.Security_CFG_Password;
                oldItem.Last_Connect_Date = panelInfoRow.Last_Connect_Date;
                oldItem.Last_Update_Date = panelInfoRow.Last_Update_Date;
                oldItem.Panel_Internal_Status = panelInfoRow.Panel_Internal_Status;
                oldItem.Panel_Internal_Status_Update_Date = panelInfoRow.Panel_Internal_Status_Update_Date;
                oldItem.Operative_Code = panelInfoRow.Operative_Code;
                oldItem.Last_Communication = panelInfoRow.Last_Communication;
                oldItem.RealTimeSite_Id = panelInfoRow.RealTimeSite_Id;
                oldItem.RealTimeSiteServer_Id = panelInfoRow.RealTimeSiteServer_Id;
                oldItem.FirmwareUpdateTime = panelInfoRow.FirmwareUpdateTime;
                oldItem.FirmwareUpdateStatus = panelInfoRow.FirmwareUpdateStatus;
                oldItem.FirmwareUpdateStatusTime = panelInfoRow.FirmwareUpdateStatusTime;
                oldItem.FirmwareVersion = panelInfoRow.FirmwareVersion;
                oldItem.PanelProtocolId = panelInfoRow.PanelProtocolId;
                oldItem.PanelRegisterationDate = panelInfoRow.PanelRegisterationDate;
                oldItem.NotificationTimeZone = panelInfoRow.NotificationTimeZone;
                oldItem.IsStunEnabled = panelInfoRow.IsStunEnabled;
                oldItem.PlugUnitPrice = panelInfoRow.PlugUnitPrice;
                oldItem.Name = panelInfoRow.Name;
                oldItem.PlanId = panelInfoRow.PlanId;
                oldItem.TimeZoneId = panelInfoRow.TimeZoneId;
                oldItem.TemperatureUnit = panelInfoRow.TemperatureUnit;
                oldItem.DefaultTemperatureDeviceType = panelInfoRow.DefaultTemperatureDeviceType;
                oldItem.DefaultTemperatureDeviceId = panelInfoRow.DefaultTemperatureDeviceId;
                oldItem.InstalledModules = panelInfoRow.InstalledModules;
                oldItem.PrimaryCommunicationMethod = panelInfoRow.PrimaryCommunicationMethod;
                // DeletedDate is copied as it stands on the live row. This helper does not stamp a
                // removal time of its own, so the archive shows whatever value the row already
                // carried.
                oldItem.DeletedDate = panelInfoRow.DeletedDate;
                oldItem.OriginalSerialNumber = panelInfoRow.OriginalSerialNumber;
                oldItem.SerialNumberReusageCounter = panelInfoRow.SerialNumberReusageCounter;
                // Adding to the archive set only starts tracking the new row in archiveCtx; the
                // row is inserted when that context is saved.
                archiveCtx.Panel_InfoArchive.Add(oldItem);

                // Remove marks the panel row as deleted in ctx, and the delete is issued when ctx
                // is saved. The row must be tracked by ctx, because Entity Framework throws when
                // asked to remove an entity that the context does not track. The copy persists
                // only when archiveCtx is saved, and the delete only when ctx is saved; the two
                // saves are independent of each other.
                ctx.Panel_Info.Remove(panelInfoRow);
            }
            catch (Exception)
            {
                // The bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }
        /// <summary>
        /// A helper method to remove a service package settings row 
        /// associated with a specified account.
        /// </summary>
        /// <param name="account">The account number.</param>
        /// <param name="ctx">The context that encapsulates operations on the dealers database.</param>
        /// <param name="ctxArchive">The context that encapsulates operations on the archive database.</param>
        private void RemoveFromServicePackageSettingsTb(string account, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
        {
            // The try and catch follow the same pattern as the panel helper: any failure is passed
            // on to the caller unchanged.
            try
            {
                // The account number is resolved to the account's Id because settings rows refer
                // to the account by Id, not by number. If no account has that number, the method
                // does nothing; if several match, only the first one returned is used.
                var accountRow = ctx.Accounts.FirstOrDefault(ac => ac.AccountNumber == account);
                // With no matching account there is nothing to archive, and neither context is
                // touched.
                if (accountRow != null)
                {
                    // Every settings row found for the account is moved.
                    foreach (var servicePackageSettings in ctx.ServicePackageSettings.Where(x => x.AccountId == accountRow.Id).ToList())
                    {
                        // Worked example: for an account whose Id is 7 and that has three settings
                        // rows, the loop builds three archive rows with the same Ids, adds all
                        // three to ctxArchive and marks all three deleted in ctx. ToList in the
                        // loop header runs the query once, up front, so removing rows inside the
                        // loop does not change the sequence being iterated.
                        var oldItem = new ServicePackageSettingsArchive();
                        // The archive row reuses the source Id, so an archived setting keeps the
                        // key it had while live.
                        oldItem.Id = servicePackageSettings.Id;
                        oldItem.ServicePackageId = servicePackageSettings.ServicePackageId;
                        oldItem.SettingTypeId = servicePackageSettings.SettingTypeId;
                        oldItem.AccountId = servicePackageSettings.AccountId;
                        oldItem.Value = servicePackageSettings.Value;
                        oldItem.CreatedUtc = servicePackageSettings.CreatedUtc;
                        oldItem.UpdatedUtc = servicePackageSettings.UpdatedUtc;
                        // The new row is only staged; it is inserted when ctxArchive is saved.
                        ctxArchive.ServicePackageSettingsArchive.Add(oldItem);

                        // The row is removed from the same set it was read from, so it is tracked
                        // by ctx and can be marked deleted.
                        ctx.ServicePackageSettings.Remove(servicePackageSettings);
                    }
                }

            }
            catch (Exception)
            {
                // The bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }
        /// <summary>
        /// A helper method to remove an account's states history row from our the database. 
        /// The row is associated with a specified account.
        /// </summary>
        /// <param name="account">The account number.</param>
        /// <param name="ctx">The context that encapsulates operations on the dealers database.</param>
        /// <param name="ctxArchive">The context that encapsulates operations on the archive database.</param>
        private void RemoveFromAccountStatesHistoryTb(string account, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
        {
            try
            {
                // The lookup works as in the settings helper: the account number is turned into an
                // Id, and a missing account makes the whole method a no-op.
                var accountRow = ctx.Accounts.FirstOrDefault(ac => ac.AccountNumber == account);
                if (accountRow != null)
                {
                    // Every history row found for the account is moved in one call.
                    foreach (var accountStatesHistory in ctx.AccountStatesHistory.Where(x => x.AccountId == accountRow.Id).ToList())
                    {
                        // History rows carry only a creation time, so unlike the other helpers no
                        // UpdatedUtc is copied.
                        var oldItem = new AccountStatesHistoryArchive();
                        oldItem.Id = accountStatesHistory.Id;
                        oldItem.AccountId = accountStatesHistory.AccountId;
                        oldItem.ExternalSystemName = accountStatesHistory.ExternalSystemName;
                        oldItem.StateType = accountStatesHistory.StateType;
                        oldItem.StateValue = accountStatesHistory.StateValue;                        
                        oldItem.CreatedUtc = accountStatesHistory.CreatedUtc;
                        ctxArchive.AccountStatesHistoryArchive.Add(oldItem);

                        // Each history row is marked deleted only after its archive copy has been
                        // staged, so the archive and delete steps stay in step for every row in
                        // the list.
                        ctx.AccountStatesHistory.Remove(accountStatesHistory);
                    }
                }
            }
            catch (Exception)
            {
                // The bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }
        /// <summary>
        /// A helper method to remove account's state and all it's corresponding event state rows 
        /// form our database.
        /// </summary>
        /// <param name="accountStateRow">The account state row to remove.</param>
        /// <param name="ctx">The context that encapsulates operations on the dealers database.</param>
        /// <param name="ctxArchive">The context that encapsulates operations on the archive database.</param>

        private void RemoveFromAccountStatesTb(AccountStates accountStateRow, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
        {
            try
            {

                // Unlike the two lookup helpers, this one takes a row that is already loaded and
                // does not check it for null. A null argument makes the first property read throw,
                // and the catch rethrows that exception.
                var oldStateItem = new AccountStatesArchive();
                // The archive state keeps the same Id, so archived event states that point at it
                // through AccountStateId still refer to the right state in the archive.
                oldStateItem.Id = accountStateRow.Id;
                oldStateItem.AccountId = accountStateRow.AccountId;
                oldStateItem.ExternalSystemName = accountStateRow.ExternalSystemName;
                oldStateItem.StateType = accountStateRow.StateType;
                oldStateItem.StateValue = accountStateRow.StateValue;                
                oldStateItem.CreatedUtc = accountStateRow.CreatedUtc;
                oldStateItem.UpdatedUtc = accountStateRow.UpdatedUtc;
                // The state's archive copy is staged before its event states, which are handled in
                // the loop below.
                ctxArchive.AccountStatesArchive.Add(oldStateItem);

                // The state is marked for deletion before its event states are queried. Its Id can
                // still be read after Remove, and the query below uses it to find the child rows.
                ctx.AccountStates.Remove(accountStateRow);

                // Every event state with the same AccountStateId is moved.
                foreach (var accountEventState in ctx.AccountEventStates.Where(x => x.AccountStateId == accountStateRow.Id).ToList())
                {
                    // Worked example: for a state with Id 12 and two event states, the loop stages
                    // two archive rows, both with AccountStateId 12, and marks both live rows
                    // deleted. ToList fixes the list before the loop starts, so the removals do
                    // not disturb it.
                    var oldEventItem = new AccountEventStatesArchive();
                    oldEventItem.Id = accountEventState.Id;
                    oldEventItem.AccountStateId = accountEventState.AccountStateId;
                    oldEventItem.EventType = accountEventState.EventType;
                    oldEventItem.NotificationSent = accountEventState.NotificationSent;
                    oldEventItem.CreatedUtc = accountEventState.CreatedUtc;
                    oldEventItem.UpdatedUtc = accountEventState.UpdatedUtc;
                    ctxArchive.AccountEventStatesArchive.Add(oldEventItem);
                    // Each event state is removed from the set it was read from, so ctx tracks it
                    // and can delete it on save.
                    ctx.AccountEventStates.Remove(accountEventState);
                }

            }
            catch (Exception)
            {
                // The bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }
        /// <summary>
        /// A helper method to remove account's history row from our database
        /// </summary>
        /// <param name="accountHistoryRow">The account history row to remove.</param>
        /// <param name="ctx">The context that encapsulates operations on the dealers database.</param>
        private void RemoveFromAccountHistoryTb(AccountHistory accountHistoryRow, HC_DBEntities ctx, ArchiveHC_DBEntities ctxArchive)
        {
            try
            {
                // The helper receives a row that is already loaded, so it does no account lookup.
                // The archive copy keeps the account number string as stored, together with the
                // same Id.
                var oldItem = new AccountHistoryArchive();
                oldItem.Id = accountHistoryRow.Id;
                oldItem.AccountNumber = accountHistoryRow.AccountNumber;
                oldItem.VendorId = accountHistoryRow.VendorId;
                oldItem.Status  = accountHistoryRow.Status;
                oldItem.ServicePackageId  = accountHistoryRow.ServicePackageId;
                oldItem.HasPets = accountHistoryRow.HasPets;
                oldItem.Notes = accountHistoryRow.Notes;
                oldItem.ServiceProviderAccountNumber = accountHistoryRow.ServiceProviderAccountNumber;
                oldItem.CreatedUtc = accountHistoryRow.CreatedUtc;
                oldItem.UpdatedUtc = accountHistoryRow.UpdatedUtc;
                // The copy is only staged in ctxArchive; it is written when that context is saved.
                ctxArchive.AccountHistoryArchive.Add(oldItem);

                // The history row must be tracked by ctx for Remove to succeed. The delete is
                // issued only when the caller saves ctx.
                ctx.AccountHistory.Remove(accountHistoryRow);
            }
            catch (Exception)
            {
                // The bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }
    }
}
