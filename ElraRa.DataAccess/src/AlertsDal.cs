/*
 * Stores, closes and reads alert rows and their attributes, and records per-user notification
 * status. Every public method opens its own HC_DBEntities context and saves before returning, so
 * calls share no tracked state. Manual alerts are grouped under a handler session: a row in
 * AlrtHndlrTbl whose id is stamped on each ActvtAlrtStsTbl row as iAlrtHndlrId, with iSubStsGrpId
 * grouping rows inside the session. CloseEvents runs validation, then closing, then a cleanup of
 * device error sessions and user bypass flags, in that order. Notification status methods first
 * work out which panels a user may see, then upsert one UserNotifications row per alert.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.Infrastructure.Entites.Alerts;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Alerts;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.States;
using ElraRa.Infrastructure.Entites.TimeZone;
using ADLResources;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.DataAccess
{
    public partial class AlertsDal : IAlertsDal
    {
        /// <summary>
        /// Resolves a panel id from an account identifier, and the accounts a resident or caregiver
        /// may see.
        /// </summary>
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
        /// <summary>
        /// Supplies the database clock used for CreatedUtc and notification timestamps.
        /// </summary>
        private readonly IStatesDataManager _statesDataManager;
        private readonly IVendorsDal _vendorsDal;
        /// <summary>
        /// Supplies the database time stamped as AlertCloseTime when events are closed.
        /// </summary>
        private readonly IDateTimeProvider _dateTimeProvider;

        /// <summary>
        /// Collaborators are injected; each database call below creates its own context instead of
        /// sharing one.
        /// </summary>
        public AlertsDal(
            IPanelsDataManagerAdl panelsDataManagerAdl, 
            IStatesDataManager statesDataManager,
            IVendorsDal vendorsDal,
            IDateTimeProvider dateTimeProvider)
        {
            _panelsDataManagerAdl = panelsDataManagerAdl;
            _statesDataManager = statesDataManager;
            _vendorsDal = vendorsDal;
            _dateTimeProvider = dateTimeProvider;
        }
        /// <summary>
        /// Attaches a manual alert to the panel's open handler session for the mapped alert type,
        /// or opens a new session when none exists. It then moves the session's newest sub-group
        /// onto a fresh sub-group id and adds the new row to that same group. Other manual types
        /// throw before anything is written.
        /// </summary>
        public void SaveManualAlert(int panelId, ManualAlertType alertType, string alertText, AlertStates alertState, string param1, string param2, int installId, IAlertMsg alertMsg)
        {

            
            using (var db = new HC_DBEntities())
            {
                var messageAlertType = AlertTypes.EventRelatedMessages;
                // Local clock time used both as the session date and as the alert's
                // dStatusDateTime.
                var Id = DateTime.Now;
                switch (alertType)
                {
                    case ManualAlertType.ManualAlert:
                        // ManualAlert maps to EventRelatedMessages; Sos and AlarmingEvents both
                        // map to DeviceProblem.
                        messageAlertType = AlertTypes.EventRelatedMessages;
                        break;
                    case ManualAlertType.Sos:
                    case ManualAlertType.AlarmingEvents:
                        messageAlertType = AlertTypes.DeviceProblem;
                        break;
                    default:
                        throw new Exception("SaveManualAlert - ManualAlertType to AlertTypes exception");
                }
                // Looks for a row on this panel with the same alert type, a status below Closed
                // and a session; yields 0 when there is none.
                int alertSessionId = (from o in db.ActvtAlrtStsTbl
                                     join h in db.AlrtHndlrTbl on o.iAlrtHndlrId equals h.iAlrtHndlrId
                    where (o.iCpId == panelId && 
                           o.iAlertStstus < (int) AlertStates.Closed && 
                           o.iAlertTypeId == (int) messageAlertType && 
                           o.iAlrtHndlrId != null)
                    select h).FirstOrDefault()?.iAlrtHndlrId ?? 0;
                if (alertSessionId == 0)
                {
                    AlrtHndlrTbl alrtHndlrTblEntity = new AlrtHndlrTbl()
                    {
                        HndlrDt = Id
                    };

                    db.AlrtHndlrTbl.Add(alrtHndlrTblEntity);
                    // Saved at once so the database assigns iAlrtHndlrId, which the rows added
                    // below need.
                    db.SaveChanges();
                    alertSessionId = alrtHndlrTblEntity.iAlrtHndlrId;
                }

                // For device problems not in the Open state, the installation points at this
                // session through iErrorHndlerId. First throws when installId has no installation
                // row.
                if (messageAlertType == AlertTypes.DeviceProblem && alertState != AlertStates.Open)
                {
                    var installation = db.InstallationTbl.First(o => o.iInstallationId == installId);
                    installation.iErrorHndlerId = alertSessionId;
                }

                // The next sub-group id is one above the highest in the whole table, not only this
                // panel: a max of 41 gives 42, and an empty table gives 1.
                int? currentMaxSubStsGrpId = (from o in db.ActvtAlrtStsTbl select o.iSubStsGrpId).Max();
                int subStsIdToSet = currentMaxSubStsGrpId ?? 0;
                subStsIdToSet++;

                // Finds this panel's latest sub-group in the session for the same type; null when
                // the session has no such rows yet.
                var currentMaxSubStsGrpIdForPanelandSession = (from o in db.ActvtAlrtStsTbl
                                                               where (o.iCpId == panelId && o.iAlrtHndlrId == alertSessionId && o.iAlertTypeId == (int)messageAlertType)
                                                               orderby o.iSubStsGrpId descending
                                                               select o.iSubStsGrpId).FirstOrDefault();

                if(currentMaxSubStsGrpIdForPanelandSession != null)
                {
                    // Every row in the session that carries that latest sub-group id, of any panel
                    // or type, is renumbered to the new id, so the new alert joins that group.
                    foreach(var record in db.ActvtAlrtStsTbl.Where(o => o.iAlrtHndlrId == alertSessionId && o.iSubStsGrpId == currentMaxSubStsGrpIdForPanelandSession))
                    {
                        record.iSubStsGrpId = subStsIdToSet;
                    }
                }

                // Add manual alert to ActvtAlrtStsTbl
                db.ActvtAlrtStsTbl.Add(new ActvtAlrtStsTbl
                {
                    iAlertTypeId = (int)messageAlertType,
                    iAlertStstus = (int)alertState,
                    dStatusDateTime = Id,
                    sAlrt = GetAlertFullText(alertType, alertText),
                    iCpId = panelId,
                    iAlrtHndlrId = alertSessionId,
                    iSubStsGrpId = subStsIdToSet,
                    sPrm1 = param1,
                    sPrm2 = param2,
                    overrideClosingUser = "",
                    RawId = alertMsg.AlertRawId
                });

                // A single save commits the renumbering, the installation link and the new row
                // together.
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Builds the stored alert text by formatting the matching E_AlertType name with ToADLStr.
        /// The manual alert passes an empty string ahead of alertText, while Sos and AlarmingEvents
        /// pass alertText alone.
        /// </summary>
        private string GetAlertFullText(ManualAlertType alertType, string alertText)
        {
            var alertMessage = "";

            switch (alertType)
            {
                case ManualAlertType.Sos: // hub manual SOS
                    alertMessage = E_AlertType.SOS_BUTTON_PRESSED.ToString().ToADLStr(alertText);
                    break;
                case ManualAlertType.AlarmingEvents: // hub alarming event
                    alertMessage = E_AlertType.ALARMING_EVENTS.ToString().ToADLStr(alertText);
                    break;
                default: // manual alert
                    alertMessage = E_AlertType.MANUAL_ALERT.ToString().ToADLStr(new[] { "", alertText });
                    break;
            }

            return alertMessage;
        }

        /// <summary>
        /// Looks up the panel (throwing NoSuchAccount when the account is unknown), then validates
        /// the filters. It closes matching events even when validation reported problems. Returns
        /// null when validation found nothing to report.
        /// </summary>
        public CloseEventsFilterValidatorResults CloseEvents(int accountNumber, CloseEventsFilterParametersDto parametersDto, string closingUser, string overrideUser, TimeInfo panelTimeInfo)
        {
            var panelId = GetPanelId(accountNumber);

            var closeEventsFilterValidatorResults = ValidateFilters(accountNumber, panelId, parametersDto);
            HandleCloseEvents(panelId, parametersDto, closingUser, overrideUser, panelTimeInfo );

            // Runs after closing so it sees the statuses just written.
            HandleTechnicalAlerts(panelId);

            return closeEventsFilterValidatorResults;
        }

        /// <summary>
        /// Reports filter values that match no open event on the panel, ignoring keep-alive alerts.
        /// It yields NoOpenEvents when nothing open matches at all, and one entry per event id or
        /// raw id that is absent. Null means no problems were found.
        /// </summary>
        private CloseEventsFilterValidatorResults ValidateFilters(int accountNumber, int cpId, CloseEventsFilterParametersDto parametersDto)
        {
            // GetHashCode on these enum values yields their underlying integer, which is what
            // iAlertTypeId stores.
            var filterEventTypes = parametersDto.FilterEventTypes.Select(o => o.GetHashCode()).ToList();
            var alertTypeToSkip = (int)eAlertGroupType.KEEPALIVE_ALERT;
            var closedEventCode = (int) AlertStates.Closed;

            var closeEventsFilterValidatorResults = new CloseEventsFilterValidatorResults()
            {
                CloseEventsFilterValidatorResultList = new List<CloseEventsFilterValidatorResult>()
            };

            using (var db = new HC_DBEntities())
            {
                //validate that the parameters combination can produce close
                var existingEventList = (from events in db.ActvtAlrtStsTbl
                        where events.iCpId == cpId &&
                              events.iAlertStstus < closedEventCode &&
                              events.iAlertTypeId != alertTypeToSkip &&
                              (!filterEventTypes.Any() || filterEventTypes.Contains(events.iAlertTypeId)) &&
                              (
                                  !parametersDto.FilterEventIds.Any() ||
                                  parametersDto.FilterEventIds.Contains(events.iAlertStatusId) ||
                                  (!parametersDto.FilterRawIds.Any() ||(
                                   parametersDto.FilterRawIds.Contains(events.RawId)))
                              )
                        select events).ToList();


                // Only this one entry is added when the list is empty; the per-id checks run only
                // when something matched.
                if (existingEventList.Count == 0)
                {
                    var closeEventsFilterValidatorResult = new CloseEventsFilterValidatorResult();
                    closeEventsFilterValidatorResult.ValidationCategory = CloseEventValidationCategoryEnum.NoOpenEvents;
                    closeEventsFilterValidatorResult.Message = "No Open events";
                    closeEventsFilterValidatorResult.Parameters = new List<KeyValuePair<string, string>>();
                    closeEventsFilterValidatorResult.Parameters.Add(new KeyValuePair<string, string>("AccountNumber", accountNumber.ToString()));

                    closeEventsFilterValidatorResults.CloseEventsFilterValidatorResultList.Add(closeEventsFilterValidatorResult);
                }
                else//validate the values of the Ids
                {
                    if (parametersDto.FilterEventIds != null && parametersDto.FilterEventIds.Count > 0)
                    {
                        foreach (var filterEventId in parametersDto.FilterEventIds)
                        {
                            // Each requested id is checked against the open rows loaded above. For
                            // example, filter ids 5 and 9 with only 5 open adds one
                            // EventIdNotExist entry, for 9.
                            var found = existingEventList.Any(e => e.iAlertStatusId == filterEventId);
                            if (!found)
                            {
                                var closeEventsFilterValidatorResult = new CloseEventsFilterValidatorResult();
                                closeEventsFilterValidatorResult.ValidationCategory = CloseEventValidationCategoryEnum.EventIdNotExist;
                                closeEventsFilterValidatorResult.Message = "eventId doesn't exist";
                                closeEventsFilterValidatorResult.Parameters = new List<KeyValuePair<string, string>>();
                                closeEventsFilterValidatorResult.Parameters.Add(new KeyValuePair<string, string>("eventId", filterEventId.ToString()));

                                closeEventsFilterValidatorResults.CloseEventsFilterValidatorResultList.Add(closeEventsFilterValidatorResult);
                            }
                        }
                    }

                    if (parametersDto.FilterRawIds != null && parametersDto.FilterRawIds.Count > 0)
                    {
                        foreach (var rawId in parametersDto.FilterRawIds)
                        {
                            var Found = existingEventList.Any(e => e.RawId == rawId);
                            if (!Found)
                            {
                                var closeEventsFilterValidatorResult = new CloseEventsFilterValidatorResult();
                                closeEventsFilterValidatorResult.ValidationCategory = CloseEventValidationCategoryEnum.RawIdNotExist;
                                closeEventsFilterValidatorResult.Message = "id doesn't exist";
                                closeEventsFilterValidatorResult.Parameters = new List<KeyValuePair<string, string>>();
                                closeEventsFilterValidatorResult.Parameters.Add(new KeyValuePair<string, string>("id", rawId.ToString()));

                                closeEventsFilterValidatorResults.CloseEventsFilterValidatorResultList.Add(closeEventsFilterValidatorResult);
                            }
                        }

                    }
                }
            }

            // An empty result list is turned into null so callers can test for success with a null
            // check.
            return !closeEventsFilterValidatorResults.CloseEventsFilterValidatorResultList.Any() ? null : closeEventsFilterValidatorResults;
        }

        /// <summary>
        /// Marks every open, non-keep-alive event that passes all filters as Closed, with the
        /// database time and the reason code. It then appends one USER_COMMAND closing row per
        /// session involved. An empty filter list means no restriction on that field.
        /// </summary>
        private void HandleCloseEvents(int cpId, CloseEventsFilterParametersDto parametersDto, string closingUser, string overrideUser, TimeInfo panelTimeInfo)
        {
            var filterEventTypes = parametersDto.FilterEventTypes.Select(o => o.GetHashCode()).ToList();
            var alertTypeToSkip = (int)eAlertGroupType.KEEPALIVE_ALERT;
            var closedEventCode = (int)AlertStates.Closed;

            using (var db = new HC_DBEntities())
            {
                var existingEventList = db.ActvtAlrtStsTbl.Where(o => o.iCpId == cpId &&
                                                                      o.iAlertStstus < closedEventCode &&
                                                                      o.iAlertTypeId != alertTypeToSkip &&
                                                                      //filter by event type
                                                                      (!filterEventTypes.Any() || filterEventTypes.Contains(o.iAlertTypeId)) &&
                                                                      //filter by event Id
                                                                      (!parametersDto.FilterEventIds.Any() || parametersDto.FilterEventIds.Contains(o.iAlertStatusId)) &&
                                                                      //filter by event code
                                                                      (!parametersDto.FilterEventCodes.Any() || o.EventCode.HasValue && parametersDto.FilterEventCodes.Contains(o.EventCode.Value)) &&
                                                                      //filter by sub type
                                                                      (!parametersDto.FilterEAlertTypeIds.Any() || o.EAlertTypeId.HasValue && parametersDto.FilterEAlertTypeIds.Contains(o.EAlertTypeId.Value)) &&
                                                                      //filter by rawId
                                                                      (!parametersDto.FilterRawIds.Any() || parametersDto.FilterRawIds.Contains(o.RawId)) &&
                                                                      //sessionId
                                                                      (parametersDto.SessionId < 0 || (o.iAlrtHndlrId.HasValue && parametersDto.SessionId == o.iAlrtHndlrId.Value)) &&
                                                                      //From FromPeriod
                                                                      (parametersDto.MinimumTime == DateTime.MinValue || (o.dStatusDateTime.HasValue && parametersDto.MinimumTime <= o.dStatusDateTime)) &&
                                                                      //To ToPeriod
                                                                      (parametersDto.MaximumTime == DateTime.MinValue || (o.dStatusDateTime.HasValue && parametersDto.MaximumTime >= o.dStatusDateTime)))
                    .ToList()
                    .Where(z => !parametersDto.FilterAttirbutes.Any() || z.AlertAttributes.Any(t => parametersDto.FilterAttirbutes.Any(x => x.Type.ToString() == t.AttributeKey && x.Value == t.AttributeValue)));

                // Nothing is written, not even the message record, when no event matches.
                if (existingEventList.Any())
                {
                    var updateTime = _dateTimeProvider.Get(DateTimeProviderTypeEnum.DbDateTime).Value;

                    // A conclusion not listed below leaves this empty, and the stored message then
                    // starts with "#{c}|".
                    var handlingConclusionDescription = "";

                    switch (parametersDto.HandlingConclusion)
                    {
                        case CloseEventHandlingConclusionTypeEnum.ENDUSER_VALIDATED:
                            handlingConclusionDescription = "CLOSE_ALERT_VALIDATED";
                            break;
                        case CloseEventHandlingConclusionTypeEnum.ENDUSER_PROBLEM_HANDLED:
                            handlingConclusionDescription = "CLOSE_ALERT_HANDLED";
                            break;
                        case CloseEventHandlingConclusionTypeEnum.OPERATOR_VALIDATED:
                            handlingConclusionDescription = "CLOSE_ALERT_VALIDATED_OPERATOR";
                            break;
                        case CloseEventHandlingConclusionTypeEnum.OPERATOR_PROBLEM_HANDLED:
                            handlingConclusionDescription = "CLOSE_ALERT_HANDLED_OPERATOR";
                            break;
                        case CloseEventHandlingConclusionTypeEnum.SUBSEQUENT_EVENT:
                            handlingConclusionDescription = "AUTOMATICALLY_CLOSED_BY_SUBSEQUENT_EVENT";
                            break;
                    }
                    

                    var closeReason = db.AlertCloseReason.FirstOrDefault(o => o.Code == parametersDto.ReasonCode);
                    var closeReasonText = closeReason != null ? closeReason.Name : "";

                    // The doubled braces produce a literal "#{c}" prefix, so ENDUSER_VALIDATED
                    // with description "ok" and reason "Test" gives
                    // "#{c}CLOSE_ALERT_VALIDATED|ok|Test".
                    var messageText = $"#{{c}}{handlingConclusionDescription}|{parametersDto.HandlingDescription}|{closeReasonText}";

                    // Identical texts share one FreeTxtMsgTbl row; a new text is inserted and
                    // saved at once so its iMsgId is assigned before it is referenced.
                    var freeTxtMssageRecord = db.FreeTxtMsgTbl.FirstOrDefault(o => o.MsgTxt == messageText);

                    //create new record
                    if (freeTxtMssageRecord == null)
                    {
                        freeTxtMssageRecord = db.FreeTxtMsgTbl.Add(
                                new FreeTxtMsgTbl()
                                {
                                    MsgTxt = messageText
                                }).Entity;

                        db.SaveChanges();
                    }


                    // Reason codes of zero or below are stored as null.
                    int? overrideClosingReason = parametersDto.ReasonCode <= 0 ? (int?)null : parametersDto.ReasonCode;

                    //update current records
                    foreach (var sessionRow in existingEventList)
                    {
                        sessionRow.iAlertStstus = closedEventCode;
                        sessionRow.AlertCloseTime = updateTime;
                        sessionRow.AlertCloseCode = overrideClosingReason;
                    }

                    // Rows without a session collapse into one null key and get one closing row
                    // with no session.
                    var sessions = existingEventList.Select(o => o.iAlrtHndlrId).Distinct();
                    foreach (var sessionId in sessions)
                    {
                        // The closing row reuses the highest sub-group among the closed rows of
                        // that session, so it joins their group.
                        var maxSubGroup = existingEventList.Where(o => o.iAlrtHndlrId == sessionId).Max(o => o.iSubStsGrpId);

                        var closingStatusRecord = new ActvtAlrtStsTbl()
                        {
                            iAlertStstus = closedEventCode,
                            dStatusDateTime = panelTimeInfo.ServerTime,
                            AlertCloseTime = updateTime,
                            iAlertTypeId = (int) AlertTypes.ClosingEvent,// USER_COMMAND
                            sAlrt = "USER_COMMAND",
                            iCpId = cpId,
                            sPrm1 = closingUser,
                            sPrm2 = null,
                            sPrm3 = "27",
                            overrideClosingUser = overrideUser,
                            iAlrtHndlrId = sessionId,
                            AlertCloseCode = overrideClosingReason,
                            iGrpId = freeTxtMssageRecord.iMsgId,
                            iSubStsGrpId = maxSubGroup,
                            ServerUtcTime = panelTimeInfo.ServerUtcTime,
                            PanelTime = panelTimeInfo.PanelTime,
                            PanelUtcTime = panelTimeInfo.PanelUtcTime
                        };
                        db.ActvtAlrtStsTbl.Add(closingStatusRecord);
                    }

                    
                    // One save commits the closed statuses and all closing rows.
                    db.SaveChanges();
                }

            }
        }

        /// <summary>
        /// Clears device error sessions and user bypass flags for a panel once nothing open refers
        /// to them. Both steps only touch installations whose iDeviceFamily is 1.
        /// </summary>
        private void HandleTechnicalAlerts(int cpId)
        {
            using (var db = new HC_DBEntities())
            {
                // The join keeps only this panel's open alerts whose session is some
                // installation's iErrorHndlerId; device rows are not limited to the panel here.
                if (!(from devices in db.InstallationTbl
                        join alerts in db.ActvtAlrtStsTbl
                        on devices.iErrorHndlerId equals alerts.iAlrtHndlrId
                        where alerts.iAlertStstus < (int) AlertStates.Closed &&
                              alerts.iCpId == cpId
                        select new {devices, alerts}).Any(o => true))
                {//clear device alert id
                    // Reached only when no such open alert exists; each family-1 device on the
                    // panel with a session set is reset to 0.
                    var relevantDevices = db.InstallationTbl.Where(devices => devices.iCpId == cpId && devices.iErrorHndlerId > 0 && devices.iDeviceFamily == 1).ToList();

                    foreach (var device in relevantDevices)
                    {
                        device.iErrorHndlerId = 0;
                    }
                    db.SaveChanges();
                }

                //clear ByPass if there is no alerts 
                if (!db.InstallationTbl.Any(devices => devices.iDeviceFamily == 1 && devices.iErrorHndlerId > 0 && devices.iCpId == cpId))
                {
                    // Bypass is cleared for every user row of the panel that has it set.
                    var relevantCpUsrRecords = db.CpUsrTbl.Where(cpUserTbl => cpUserTbl.iCpId == cpId && cpUserTbl.bBypass == true).ToList();
                    
                    foreach (var cpUserTblRecord in relevantCpUsrRecords)
                    {
                        cpUserTblRecord.bBypass = false;
                    }

                    db.SaveChanges();
                }
            }
        }
        
        /// <summary>
        /// The account number is zero-padded to eight digits before lookup, so 1234 becomes
        /// "00001234". An unknown account throws BaseServerException with NoSuchAccount.
        /// </summary>
        private int GetPanelId(int accountNumber)
        {
            var panelId =_panelsDataManagerAdl.GetPanelIdByAccountIdentifier(accountNumber.ToString("D8"));

            if (!panelId.HasValue)
                throw new BaseServerException()
                {
                    Response = ResponseCode.NoSuchAccount
                };

            return panelId.Value;
        }

        /// <summary>
        /// Maps each requested alert id to a collection of its stored attributes. Ids without
        /// attributes are left out of the dictionary, and an id repeated in the input throws on the
        /// second Add.
        /// </summary>
        public Dictionary<int, IAlertAttributeCollection> AlertGetAttributes(int[] alertMesssageIds)
        {
            var alertAttributeListByMessageId = new Dictionary<int, IAlertAttributeCollection>();
            using (var db = new HC_DBEntities())
            {
                // This stays a query, so the Any and each per-id Where below run as separate
                // database queries.
                var alertAttributes = db.AlertAttributes.Where(o => alertMesssageIds.Contains(o.AlertId))
                    .OrderBy(o => o.AlertId);

                if (alertAttributes.Any())
                {
                    foreach (var alertid in alertMesssageIds)
                    {
                        var attributesForAlert = alertAttributes.Where(o => o.AlertId == alertid);
                        if (!attributesForAlert.Any())
                        {
                            continue;
                        }
                        
                        // A fresh collection is resolved from the container for each alert id.
                        var parameterCollection = IocManager.Instance.Resolve<IAlertAttributeCollection>();
                        AddAttributesToIAlertAttributeCollection(parameterCollection, attributesForAlert.ToList());
                        alertAttributeListByMessageId.Add(alertid, parameterCollection);
                    }
                }
            }

            return alertAttributeListByMessageId;
        }

        /// <summary>
        /// Returns the sAlertInfo of the row with that status id, or an empty string when no row
        /// matches.
        /// </summary>
        public string GetAlertInfoStringFromActvtAlrtStsTbl(int alertId)
        {
            using (var db = new HC_DBEntities())
            {
                var alert = db.ActvtAlrtStsTbl.FirstOrDefault(o => o.iAlertStatusId == alertId);

                return alert != null ? alert.sAlertInfo : String.Empty;
            }
        }
        
        /// <summary>
        /// Inserts one alert row and its optional attributes in one save and returns the
        /// database-assigned iAlertStatusId. Group type and sub-type are stored as integers, and
        /// nullable event code and device type stay null when not given.
        /// </summary>
        public int AddNewAlert(int iCpId, eAlertGroupType eAlrtGroupType, int alertState, DateTime alerttDateTime, string sAlrtInfo, string alertMessage, int alertId, int subStsId, string sPrm1, string sPrm2, string sPrm3, EHCP_EVENT? ehcpEvent, DateTime panelUtcTime, DateTime panelTime, DateTime serverTime, DateTime serverUtcTime, Guid alertRawId, E_AlertType eAlrtSubType, int ruleId = 0, IAlertAttributeCollection alertAttributeCollection = null, DEVICE_TYPE? baseDeviceType = null)
        {
            using (var db = new HC_DBEntities())
            {
                // CreatedUtc comes from the database clock, separate from the server and panel
                // times passed in.
                var echo = _statesDataManager.GetDbTime();

                var alertStatus = new ActvtAlrtStsTbl
                {
                    iAlertTypeId = eAlrtGroupType.GetHashCode(),
                    iAlertStstus = alertState,
                    dStatusDateTime = serverTime,
                    sAlrt = alertMessage,
                    iCpId = iCpId,
                    iAlrtHndlrId = alertId,
                    iSubStsGrpId = subStsId,
                    sPrm1 = sPrm1,
                    sPrm2 = sPrm2,
                    sPrm3 = sPrm3,
                    sAlertInfo = sAlrtInfo,
                    RuleId = ruleId,
                    EventCode = ehcpEvent == null ? (int?)null : (int?) ehcpEvent,
                    ServerUtcTime = serverUtcTime,
                    PanelTime = panelTime,
                    PanelUtcTime = panelUtcTime,
                    overrideClosingUser = String.Empty,
                    BaseDeviceType = baseDeviceType == null ? (int?) null : (int?)baseDeviceType,
                    RawId = alertRawId,
                    CreatedUtc = echo,
                    EAlertTypeId = (int)eAlrtSubType
                };
                db.ActvtAlrtStsTbl.Add(alertStatus);

                if (alertAttributeCollection != null)
                {
                    foreach (var attribute in alertAttributeCollection)
                    {
                        // Linking through the navigation property lets the attribute receive the
                        // new alert's key when both are saved; a null value is stored as an empty
                        // string.
                        var alertAttribute = new AlertAttributes()
                        {
                            Id = Guid.NewGuid(),
                            ActvtAlrtStsTbl = alertStatus,
                            AttributeKey = attribute.Key.ToString(),
                            AttributeValue = attribute.Value ?? String.Empty
                        };

                        db.AlertAttributes.Add(alertAttribute);
                    }
                }

                db.SaveChanges();

                // The id is read after SaveChanges, once the database has generated it.
                return alertStatus.iAlertStatusId;
            }
        }

        /// <summary>
        /// Sets the requested status on each listed notification that the user may see; ids outside
        /// the user's panels are skipped. Each item is saved in its own context, and for a repeated
        /// id the first entry's status is used.
        /// </summary>
        public void SetNotificationsStatus(int userId, List<UserNotificationStatus> userNotifications)
        {
            var alertsList = GetUserNotifications(userId, null, null, userNotifications.Select(o => o.NotificationId).ToList());
           
            foreach (var alertItem in alertsList)
            {
                SetNotificationsStatusByItem(userId, alertItem, userNotifications.First(o=> alertItem.iAlertStatusId == o.NotificationId).Status);
            }
        }

        /// <summary>
        /// Sets one status on all notifications the user may see, within the optional id and time
        /// bounds.
        /// </summary>
        public void SetAllNotificationsStatus(int userId, DateTime? timestampOlderThan, int? notificationIdOlderThan, UserNotificationStatusTypes status)
        {
            var alertsList = GetUserNotifications(userId, timestampOlderThan, notificationIdOlderThan, null);
            SetNotificationsStatusByList(userId, alertsList, status);
        }

        /// <summary>
        /// Upserts a UserNotifications row for each alert, keeping the original CreatedUtc when a
        /// row exists and using the database time otherwise. An Id of 0 marks a row that does not
        /// exist yet, and all rows are saved together.
        /// </summary>
        private void SetNotificationsStatusByList(int userId, IEnumerable<ActvtAlrtStsTbl> alertsList, UserNotificationStatusTypes status)
        {
            IEnumerable<int> existingAlertsIds;
            var updateTime = _statesDataManager.GetDbTime();
            using (var db = new HC_DBEntities())
            {
                existingAlertsIds = alertsList.Select(o => o.iAlertStatusId);
                // Read without tracking, so the entities passed to AddOrUpdate are not in conflict
                // with tracked copies; each FirstOrDefault below runs as its own query.
                var userNotifications = db.UserNotifications.AsNoTracking().Where(n => (n.UserId == userId) && (existingAlertsIds.Contains(n.NotificationId)));

                foreach (var alert in alertsList)
                {
                    var existingUserNotification = userNotifications.FirstOrDefault(c => ((c.NotificationId == alert.iAlertStatusId) && (c.UserId == userId)));
                    db.UserNotifications.AddOrUpdate(new UserNotifications()
                    {
                        Id = existingUserNotification?.Id ?? 0,
                        Status = (int)status,
                        UserId = userId,
                        NotificationId = alert.iAlertStatusId,
                        CreatedUtc = existingUserNotification?.CreatedUtc ?? updateTime,
                        UpdatedUtc = updateTime
                    });
                }
                db.SaveChanges();
            }
        }

        /// <summary>
        /// Same upsert as the list version, for a single alert, with its own database time and
        /// save.
        /// </summary>
        private void SetNotificationsStatusByItem(int userId, ActvtAlrtStsTbl alert, UserNotificationStatusTypes status)
        {
            var updateTime = _statesDataManager.GetDbTime();
            using (var db = new HC_DBEntities())
            {
                var existingUserNotification = db.UserNotifications.AsNoTracking().FirstOrDefault(n => (n.UserId == userId) && (alert.iAlertStatusId == n.NotificationId));
               
                db.UserNotifications.AddOrUpdate(new UserNotifications()
                {
                    Id = existingUserNotification?.Id ?? 0,
                    Status = (int)status,
                    UserId = userId,
                    NotificationId = alert.iAlertStatusId,
                    CreatedUtc = existingUserNotification?.CreatedUtc ?? updateTime,
                    UpdatedUtc = updateTime
                });

                db.SaveChanges();
            }
        }

        /// <summary>
        /// Returns the alerts on the panels the user can access, newest ServerUtcTime first. A
        /// resident sees its own account; a caregiver sees accounts where it is primary or
        /// secondary. Any other security level gets no panels and so an empty result. First throws
        /// when the user id is unknown.
        /// </summary>
        private IEnumerable<ActvtAlrtStsTbl> GetUserNotifications(int userId, DateTime? timestampOlderThan, int? notificationIdOlderThan, List<int> alertIdsFilter)
        {
            using (var db = new HC_DBEntities())
            {
                var user = db.CmsUserTbl.First(o => o.CmsUserId == userId);
                var userAccessibleAccounts = new List<IInstallationAccount>();

                //get accounts for user
                switch ((CmsUserSecurityLevelId)user.SecurityLevelId.GetValueOrDefault())
                {
                    case CmsUserSecurityLevelId.Resident://resident
                        userAccessibleAccounts.Add(_panelsDataManagerAdl.GetResidentAccount(userId));
                        break;
                    case CmsUserSecurityLevelId.Caregiver://care giver
                        var userAccounts = _panelsDataManagerAdl.GetUserAccounts(userId, new List<CareGiverType>() {CareGiverType.Secondary, CareGiverType.Primary});
                        userAccessibleAccounts.AddRange(userAccounts.SelectMany(o => o.Value));
                        break;
                }

                // get all panel Ids user should have access to
                var userPanels = userAccessibleAccounts.Select(o => o.PanelId).ToList();

                // filter ActvtAlrtStsTbl by user panels
                var aggregatedAlertList = db.ActvtAlrtStsTbl.Where(alerts =>
                        alerts.iCpId.HasValue
                        && userPanels.Contains(alerts.iCpId.Value)
                        && (!notificationIdOlderThan.HasValue || alerts.iAlertStatusId <= notificationIdOlderThan.Value)
                        && (!timestampOlderThan.HasValue || alerts.ServerUtcTime < timestampOlderThan.Value))
                    .OrderByDescending(alerts => alerts.ServerUtcTime);

                // filter to specific notificaiton Ids
                if (alertIdsFilter != null)
                {
                    aggregatedAlertList = aggregatedAlertList
                        .Where(o => alertIdsFilter.Contains(o.iAlertStatusId))
                        .OrderByDescending(o => o.ServerUtcTime);
                }

                // Materialized before the context is disposed, since the caller enumerates it
                // afterwards.
                return aggregatedAlertList.ToList();
            }
        }

        /// <summary>
        /// Asks GetNotifications for one item starting at offset 0 with the "Sos" filter, returning
        /// null when there is none.
        /// </summary>
        public IUserNotification GetLastNotification(int userId)
        {
            var itemFilter = IocManager.Instance.Resolve<IItemsFilter>();
            itemFilter.Skip = 0;
            itemFilter.Take = 1;

            return GetNotifications(userId, new List<string> { "Sos" }, itemFilter).FirstOrDefault();
        }

        /// <summary>
        /// Builds the attribute set and raw id for the alert with this RawId, or returns null when
        /// no row has it. Attributes are read while the context is still open.
        /// </summary>
        public IExistingAlertAttributes GetExistingAlertMsgByRawId(Guid eventId)
        {
            var alert = IocManager.Instance.Resolve<IExistingAlertAttributes>();
            using (var db = new HC_DBEntities())
            {
                var existingAlert = db.ActvtAlrtStsTbl.FirstOrDefault(o => o.RawId == eventId);
                if (existingAlert == null)
                    return null;

                AddAttributesToIAlertAttributeCollection(alert.AlertAttributes, existingAlert.AlertAttributes.ToList());
                alert.AlertRawId = eventId;
            }

            return alert;
        }

        /// <summary>
        /// Same as the raw-id lookup but keyed by iAlertStatusId, taking the raw id from the row;
        /// the result object is resolved only when a row exists.
        /// </summary>
        public IExistingAlertAttributes GetExistingAlertMsgByAlertId(int alertStatusId)
        {
            using (var db = new HC_DBEntities())
            {
                var existingAlert = db.ActvtAlrtStsTbl.FirstOrDefault(o => o.iAlertStatusId == alertStatusId);
                if (existingAlert == null)
                    return null;
                
                var alert = IocManager.Instance.Resolve<IExistingAlertAttributes>();

                AddAttributesToIAlertAttributeCollection(alert.AlertAttributes,
                    existingAlert.AlertAttributes.ToList());
                alert.AlertRawId = existingAlert.RawId;

                return alert;
            }
        }

        /// <summary>
        /// Turns stored rows back into parameters by parsing AttributeKey as an
        /// AlertAttributeTypeEnum name, the same text written by Key.ToString(). A key matching no
        /// enum member makes Enum.Parse throw. Duplicate keys go through AddOrUpdateAttribute on
        /// the collection.
        /// </summary>
        private void AddAttributesToIAlertAttributeCollection(IAlertAttributeCollection AlertAttributes, List<AlertAttributes> alertAlertAttributes)
        {
            foreach (var alertAttribute in alertAlertAttributes)
            {
                var attrib = IocManager.Instance.Resolve<INotificationParameter>();

                attrib.Key = (AlertAttributeTypeEnum) Enum.Parse(typeof (AlertAttributeTypeEnum), alertAttribute.AttributeKey);
                attrib.Value = alertAttribute.AttributeValue;

                AlertAttributes.AddOrUpdateAttribute(attrib);
            }
        }

        /// <summary>
        /// Adds or updates the given attributes on the alert with this RawId. It returns true also
        /// when no alert matches, and false only when an exception was caught; every exception is
        /// swallowed.
        /// </summary>
        public bool UpdateLocationAttributes(Guid alertRawId, IAlertAttributeCollection alertAttributes)
        {
            try
            {
                using (var db = new HC_DBEntities())
                {
                    var actvtAlrtStsTblEntity = db.ActvtAlrtStsTbl.FirstOrDefault(o => o.RawId == alertRawId);
                    if (actvtAlrtStsTblEntity != null)
                    {
                        foreach (var alertAttribute in alertAttributes)
                        {
                            AddOrUpdateAttribute(actvtAlrtStsTblEntity, alertAttribute);
                        }
                        db.SaveChanges();
                    }
                    return true;
                }
	        }
	        catch (Exception)
	        {
		        return false;
	        }
        }

        /// <summary>
        /// Matches an existing attribute by enum name with an exact string comparison, then updates
        /// its value or appends a new attribute through the tracked alert's collection, so the
        /// caller's SaveChanges stores it.
        /// </summary>
        private void AddOrUpdateAttribute(ActvtAlrtStsTbl alert, INotificationParameter alertAttribute)
        {
            var dbAttribute = alert.AlertAttributes.FirstOrDefault
                    (a => a.AttributeKey.Equals(alertAttribute.Key.ToString()));

            if (dbAttribute != null) // if attribute exists - only update
            {
                dbAttribute.AttributeValue = alertAttribute.Value;
            }
            else // else - add 
            {
                var attributeEntity = new AlertAttributes
                {
                    AttributeKey = alertAttribute.Key.ToString(),
                    AttributeValue = alertAttribute.Value,
                    ActvtAlrtStsTbl = alert,
                    Id = Guid.NewGuid()
                };

                alert.AlertAttributes.Add(attributeEntity);
            }
        }

        /// <summary>
        /// Returns the session id of some row on the panel with a status below alertStstus and a
        /// session set, or 0 when there is none. The query has no ordering, so with several matches
        /// the row picked is not fixed.
        /// </summary>
        public int GetIdFromActvtAlrtStsTblWithAlrtHndlrIdHasValue(int panelId, int alertStstus)
        {
            using (var db = new HC_DBEntities())
            {
                var alert =
                        db.ActvtAlrtStsTbl.FirstOrDefault(o => o.iCpId == panelId && o.iAlertStstus < alertStstus && o.iAlrtHndlrId != null);
                int iAlrtHndlrId = 0;
                iAlrtHndlrId = alert != null ? (int)alert.iAlrtHndlrId : 0;
                return iAlrtHndlrId;
            }
        }
    }
}
