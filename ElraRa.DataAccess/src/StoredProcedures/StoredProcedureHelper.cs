/*
 * Runs stored procedures through NHibernate and returns their results as typed objects, lists or
 * scalars. Each method opens its own session and looks up a named query by a name from
 * StoredProcedureConstants. It binds parameters by name and runs the query inside the using block,
 * so results are read before the session is disposed. DateTime arguments are sent as strings built
 * by StoredProceduresParametersFormatHelper, and enum arguments are sent as ints.
 * InsertIntoUserSessionToken is the one method that skips named queries and builds an ADO.NET
 * SqlCommand on the session's connection to read an output parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using ElraRa.DataAccess.NH.Config;
using ElraRa.DataAccess.NH.StoredProcedures;
using ElraRa.DataAccess.NH.Tables;
using ElraRa.Infrastructure.Enums;
using PanelServicePackages = LORRITOR.Zeus.Core.Model.Enums.PanelServicePackages;

namespace ElraRa.DataAccess.StoredProcedures
{
    /// <summary>
    /// Holds no fields, and every method opens and disposes its own session, so no call depends on
    /// state left by another.
    /// </summary>
    public class StoredProcedureHelper
    {
        /// <summary>
        /// Returns true only when the single scalar the query returns equals 1; 0, 2 or any other
        /// value gives false.
        /// </summary>
        public static bool PanelProcessCheckAllJobsDone(int processId)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.PanelProcessCheckAllJobsDone);
                // The parameter name string must match the one declared in the named query, or
                // NHibernate cannot bind it.
                query.SetParameter("ActivityProcId", processId);
                return query.UniqueResult<int>() == 1;
            }
        }

        /// <summary>
        /// Same equals-1 rule as PanelProcessCheckAllJobsDone, but runs the query registered under
        /// the ByProcId name.
        /// </summary>
        public static bool PanelActivityProcessCheckAllJobsDoneByProcId(int processId)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.PanelActivityProcessCheckAllJobsDoneByProcId);
                query.SetParameter("ActivityProcId", processId);
                return query.UniqueResult<int>() == 1;
            }
        }

        /// <summary>
        /// Identifies the process by its name string instead of a numeric id; the result is still
        /// true only for a scalar of exactly 1.
        /// </summary>
        public static bool PanelActivityProcessCheckAllJobsDone(string processName)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.PanelActivityProcessCheckAllJobsDone);
                query.SetParameter("ActivityProcName", processName);
                return query.UniqueResult<int>() == 1;
            }
        }

        /// <summary>
        /// Returns one page of ActivityProcessJobsPoco rows for the process, with panelBulkSize
        /// bounding the page and dependentProcesses passed through as a single string.
        /// </summary>
        public static List<ActivityProcessJobsPoco> PanelGetPanelIdsGroupForActivityProcessByProcId(int processId, string dependentProcesses, int bulkSize)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.PanelGetPanelIdsGroupForActivityProcessByProcId);
                query.SetParameter("ActivityProcId", processId);
                query.SetParameter("panelBulkSize", bulkSize);
                // nameof yields "dependentProcesses", so the query parameter name is tied to this
                // C# parameter name, and renaming the argument also renames what is bound.
                query.SetParameter(nameof(dependentProcesses), dependentProcesses);
                // ToList turns the IList from NHibernate into the List<T> the signature promises,
                // and it does so while the session is still open.
                return query.List<ActivityProcessJobsPoco>().ToList();
            }
        }

        public static string VendorGetAvailableAccount(int vendorId)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.VendorGetAvailableAccount);
                query.SetParameter("vendorId", vendorId);
                // Returns null when the query yields no rows; when it yields several, only the
                // first is kept.
                return query.List<string>().FirstOrDefault();
            }
        }

        /// <summary>
        /// The account string is bound unchanged, and the result is the full row list, empty when
        /// nothing matches.
        /// </summary>
        public static List<UspAlertsSettingsGetAlertPreferencesForUsersInAccountResult> AlertsSettingsGetAlertPreferencesForUsersInAccount(string account)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.UspAlertsSettingsGetAlertPreferencesForUsersInAccount);
                query.SetParameter("account", account);
                return query.List<UspAlertsSettingsGetAlertPreferencesForUsersInAccountResult>().ToList();
            }
        }

        /// <summary>
        /// Inserts a session token through a raw SqlCommand and returns the new row id, which the
        /// procedure reports in an output parameter rather than a result set.
        /// </summary>
        public static long InsertIntoUserSessionToken(int ownerId, int? role, string token,
            string externalPartyAuthenticationProvider)
        {
            using (var session = NhHelper.GetSession())
            {
                // Typed as DbCommand but built as SqlCommand; the later cast of the parameter to
                // SqlParameter relies on this concrete type.
                DbCommand command = new SqlCommand();
                {
                    // Reuses the connection held by the NHibernate session, so the command is
                    // valid only inside the using block.
                    command.Connection = session.Connection;
                    command.CommandType = CommandType.StoredProcedure;
                    command.CommandText = StoredProcedureConstants.AddUserSessionToken;

                    // Parameter names carry the @ prefix and must match the procedure's declared
                    // parameter names.
                    var ownerIdParameter = new SqlParameter("@UserId", SqlDbType.Int)
                    {
                        Value = ownerId
                    };

                    command.Parameters.Add(ownerIdParameter);

                    var roleParameter = new SqlParameter("@UserRole", SqlDbType.Int);
                    // A missing role is sent as DBNull.Value, which ADO.NET passes as SQL NULL; a
                    // plain null Value would mean the parameter is not supplied at all.
                    if (role.HasValue)
                    {
                        roleParameter.Value = role;
                    }
                    else
                    {
                        roleParameter.Value = DBNull.Value;
                    }

                    command.Parameters.Add(roleParameter);

                    var tokenParameter = new SqlParameter("@token", SqlDbType.NVarChar)
                    {
                        Value = token
                    };
                    command.Parameters.Add(tokenParameter);

                    var issueTimeParameter = new SqlParameter("@IssueTime", SqlDbType.DateTime)
                    {
                        // Issue time is ignored for the moment.
                        Value = null
                    };

                    command.Parameters.Add(issueTimeParameter);

                    var externalAppAuthParameter = new SqlParameter("@AuthenticationProvider", SqlDbType.NVarChar)
                    {
                        Value = externalPartyAuthenticationProvider
                    };

                    command.Parameters.Add(externalAppAuthParameter);

                    // Marked as Output, so ADO.NET fills its Value from the procedure after
                    // execution instead of sending a value.
                    var createdSessionTokenIdParameter = new SqlParameter("@createdSessionTokenId", SqlDbType.BigInt) { Direction = ParameterDirection.Output };

                    command.Parameters.Add(createdSessionTokenIdParameter);

                    // Output parameters are populated only after execution, so this call must come
                    // before the id is read.
                    command.ExecuteNonQuery();

                    // Reads the output back by name; if the procedure leaves it NULL, the Value is
                    // DBNull and the cast to long throws InvalidCastException.
                    return (long)((SqlParameter)command.Parameters["@createdSessionTokenId"]).Value;
                }
            }
        }

        public static List<ActivityReportGetLatestActivityFromDateResult> ActivityReportGetLatestActivityFromDate(int panelId, DateTime fromDate)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.ActivityReportGetLatestActivityFromDate);
                query.SetParameter("PanelId", panelId);
                // The date goes in as an ISO string from the format helper, not as a DateTime, so
                // milliseconds are dropped: 08:15:30.900 is sent as ...T08:15:30.
                query.SetParameter("FromDate", fromDate.DateTimeToStoreProcedureParameterFormat());
                return query.List<ActivityReportGetLatestActivityFromDateResult>().ToList();
            }
        }

        public static List<ActivityReportGetLatestActivityTillDateResult> ActivityReportGetLatestActivityTillDate(int panelId, DateTime tillDate)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.ActivityReportGetLatestActivityTillDate);
                query.SetParameter("PanelId", panelId);
                query.SetParameter("TillDate", tillDate.DateTimeToStoreProcedureParameterFormat());
                return query.List<ActivityReportGetLatestActivityTillDateResult>().ToList();
            }
        }

        /// <summary>
        /// Reads a single bit-style scalar as bool; both dates are sent as second-precision ISO
        /// strings.
        /// </summary>
        public static bool ActivityReportCheckHasCombinedAction(int panelId, DateTime fromDate, DateTime toDate)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.ActivityReportCheckHasCombinedAction);
                query.SetParameter("PanelId", panelId);
                query.SetParameter("FromDate", fromDate.DateTimeToStoreProcedureParameterFormat());
                query.SetParameter("ToDate", toDate.DateTimeToStoreProcedureParameterFormat());
                return query.UniqueResult<bool>();
            }
        }

        public static List<ReportDeviceActivityIndexDataResult> ReportDeviceActivityIndexData(int userId, DateTime fromDate, DateTime endDate)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.ReportDeviceActivityIndexData);
                query.SetParameter("UserId", userId);
                // The C# names fromDate and endDate are bound to the query parameters StartDate
                // and EndDate.
                query.SetParameter("StartDate", fromDate.DateTimeToStoreProcedureParameterFormat());
                query.SetParameter("EndDate", endDate.DateTimeToStoreProcedureParameterFormat());
                return query.List<ReportDeviceActivityIndexDataResult>().ToList();
            }
        }

        public static List<ReportFamilyActivityIndexDataResult> ReportFamilyActivityIndexData(int userId, DateTime fromDate, DateTime endDate, int? deviceId)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.ReportFamilyActivityIndexData);
                query.SetParameter("UserId", userId);
                query.SetParameter("StartDate", fromDate.DateTimeToStoreProcedureParameterFormat());
                query.SetParameter("EndDate", endDate.DateTimeToStoreProcedureParameterFormat());
                // deviceId may be null and is bound as-is, so the query gets a null DeviceId when
                // no device is given.
                query.SetParameter("DeviceId", deviceId);
                return query.List<ReportFamilyActivityIndexDataResult>().ToList();
            }
        }

        /// <summary>
        /// Returns one group of panel ids for the activity process, with panelBulkSize limiting how
        /// many come back in one call.
        /// </summary>
        public static List<PanelGetPanelIdsGroupForActivityProcessResult> PanelGetPanelIdsGroupForActivityProcess(int activityProcId, int panelBulkSize)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.PanelGetPanelIdsGroupForActivityProcess);
                query.SetParameter("ActivityProcId", activityProcId);
                query.SetParameter("panelBulkSize", panelBulkSize);
                return query.List<PanelGetPanelIdsGroupForActivityProcessResult>().ToList();
            }
        }

        /// <summary>
        /// Returns null in two cases that the caller cannot tell apart: the query yields no rows,
        /// or its first row holds NULL.
        /// </summary>
        public static int? PanelActivityProcessFinished(int processId, Guid taskId)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.PanelActivityProcessFinished);
                query.SetParameter("ActivityProcId", processId);
                query.SetParameter("TaskId", taskId);
                return query.List<int?>().FirstOrDefault();
            }
        }

        /// <summary>
        /// Takes the same inputs as PanelGetPanelIdsGroupForActivityProcess but runs the
        /// job-process query and maps to its own result type.
        /// </summary>
        public static List<PanelGetPanelIdsGroupForJobProcessResult> PanelGetPanelIdsGroupForJobProcess(int activityProcId, int panelBulkSize)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.PanelGetPanelIdsGroupForJobProcess);
                query.SetParameter("ActivityProcId", activityProcId);
                query.SetParameter("panelBulkSize", panelBulkSize);
                return query.List<PanelGetPanelIdsGroupForJobProcessResult>().ToList();
            }
        }

        /// <summary>
        /// Every filter argument is bound unchanged; the caller builds the string filters and
        /// decides whether enableActiveService is null.
        /// </summary>
        public static List<GetMonitoringResult> GetMonitoring(int vendorId, int userId, string servicePackagesFilter, bool? enableActiveService, string panelTypeFilter)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.GetMonitoring);
                query.SetParameter("IdVendor", vendorId);
                // The user id is bound as a string, so 42 is sent as "42"; the named query has to
                // declare IdUser with a string type.
                query.SetParameter("IdUser", userId.ToString());
                query.SetParameter("servicePackageFilter", servicePackagesFilter);
                query.SetParameter("enableActiveServiceFilter", enableActiveService);
                query.SetParameter("panelTypeFilter", panelTypeFilter);
                return query.List<GetMonitoringResult>().ToList();
            }
        }

        public static List<ActivityReportGetActivitiesResult> ActivityReportGetActivities(int panelId, DateTime fromDate, DateTime tillDate)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.ActivityReportGetActivities);
                query.SetParameter("PanelId", panelId);
                query.SetParameter("FromDate", fromDate.DateTimeToStoreProcedureParameterFormat());
                query.SetParameter("TillDate", tillDate.DateTimeToStoreProcedureParameterFormat());
                return query.List<ActivityReportGetActivitiesResult>().ToList();
            }
        }

        /// <summary>
        /// Uses the constant named ActivityReportGetClustersResult as the query name; filterDevices
        /// is passed through as one string.
        /// </summary>
        public static List<ActivityReportGetClustersResult> ActivityReportGetClusters(int panelId, int patientId, DateTime fromDate, DateTime tillDate, string filterDevices)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.ActivityReportGetClustersResult);
                query.SetParameter("PanelId", panelId);
                query.SetParameter("patientId", patientId);
                query.SetParameter("FromDate", fromDate.DateTimeToStoreProcedureParameterFormat());
                query.SetParameter("TillDate", tillDate.DateTimeToStoreProcedureParameterFormat());
                query.SetParameter("FilterDevices", filterDevices);
                return query.List<ActivityReportGetClustersResult>().ToList();
            }
        }

        /// <summary>
        /// Same parameters as ActivityReportGetClusters except the device filter, mapped to the
        /// unknown-clusters result type.
        /// </summary>
        public static List<ActivityReportGetUnknownClustersResult> ActivityReportGetUnknownClusters(int panelId, int patientId, DateTime fromDate, DateTime tillDate)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.ActivityReportGetUnknownClusters);
                query.SetParameter("PanelId", panelId);
                query.SetParameter("patientId", patientId);
                query.SetParameter("FromDate", fromDate.DateTimeToStoreProcedureParameterFormat());
                query.SetParameter("TillDate", tillDate.DateTimeToStoreProcedureParameterFormat());
                return query.List<ActivityReportGetUnknownClustersResult>().ToList();
            }
        }

        /// <summary>
        /// Sends the period bounds as second-precision ISO strings and returns one row per result
        /// record.
        /// </summary>
        public static List<ActivityReportGetDataLostPeriodsResult> ActivityReportGetDataLostPeriods(int panelId, DateTime fromDate, DateTime tillDate)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.ActivityReportGetDataLostPeriods);
                query.SetParameter("PanelId", panelId);
                query.SetParameter("FromDate", fromDate.DateTimeToStoreProcedureParameterFormat());
                query.SetParameter("TillDate", tillDate.DateTimeToStoreProcedureParameterFormat());
                return query.List<ActivityReportGetDataLostPeriodsResult>().ToList();
            }
        }

        /// <summary>
        /// Runs the procedure only for its effect; the scalar it returns is read and discarded.
        /// </summary>
        public static void PanelSaveOnlineState(int panelId, bool isOnline)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.PanelSaveOnlineState);
                query.SetParameter("PanelId", panelId);
                query.SetParameter("isOnline", isOnline);

                // UniqueResult is called only to run the query, and its int result is not used.
                query.UniqueResult<int>();
            }
        }

        public static void SetExpiredPanelsPushConfigState(int minPanelId, int maxPanelId, PanelServicePackages panelServicePackage)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.SetExpiredPanelsPushConfigState);
                query.SetParameter("minPanelId", minPanelId);
                query.SetParameter("maxPanelId", maxPanelId);
                // The enum is converted to its underlying int by the format helper before binding.
                query.SetParameter("ControlPanelServicePackageId", panelServicePackage.ToSpPanelServicePackagesIntValue());
                // List runs the procedure; the returned rows are ignored, so the method reports
                // nothing to the caller.
                query.List<SetExpiredPanelsPushConfigStateResult>();
            }
        }

        public static void RecoverPanelsExpiredPushConfigState(int minPanelId, int maxPanelId, PanelServicePackages panelServicePackage)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.RecoverPanelsExpiredPushConfigState);
                query.SetParameter("minPanelId", minPanelId);
                query.SetParameter("maxPanelId", maxPanelId);
                query.SetParameter("ControlPanelServicePackageId", panelServicePackage.ToSpPanelServicePackagesIntValue());
                // Same as SetExpiredPanelsPushConfigState: it runs only for its effect, over the
                // same panel-id range and package arguments.
                query.List<RecoverPanelsExpiredPushConfigStateResult>();
            }
        }

        /// <summary>
        /// The only panel-group query with no process id; it is limited by panelBulkSize alone.
        /// </summary>
        public static List<UspPanelGetPanelIdsGroupResult> UspPanelGetPanelIdsGroup(int panelBulkSize)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.UspPanelGetPanelIdsGroup);
                query.SetParameter("panelBulkSize", panelBulkSize);
                return query.List<UspPanelGetPanelIdsGroupResult>().ToList();
            }
        }

        public static PanelGetPanelNotifiedStateResult PanelGetPanelNotifiedState(string account)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.PanelGetPanelNotifiedState);
                // The account argument is bound as PanelSerial; FirstOrDefault gives null when no
                // panel matches.
                query.SetParameter("PanelSerial", account);
                return query.List<PanelGetPanelNotifiedStateResult>().FirstOrDefault();
            }
        }

        public static List<GetStepCountByTimeRangesResult> GetStepCountByTimeRanges(string deviceRawId, int panelId, string timeRanges)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.GetStepCountByTimeRanges);
                query.SetParameter("deviceRawId", deviceRawId);
                query.SetParameter("panelId", panelId);
                // timeRanges is a single string passed through unchanged, so the caller must
                // encode the ranges in whatever form the query expects.
                query.SetParameter("timeRanges", timeRanges);
                return query.List<GetStepCountByTimeRangesResult>().ToList();
            }
        }

        // CAREGIVER
        public static List<CaregiverGetCaregiverIdsGroupForJobProcessResult> CaregiverGetCaregiverIdsGroupForJobProcess(int activityProcId, int caregiverBulkSize)
        {
            // Mirrors the panel job-process grouping, with CaregiverBulkSize limiting the group
            // size.
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.CaregiverGetCaregiverIdsGroupForJobProcess);
                query.SetParameter("ActivityProcId", activityProcId);
                query.SetParameter("CaregiverBulkSize", caregiverBulkSize);
                return query.List<CaregiverGetCaregiverIdsGroupForJobProcessResult>().ToList();
            }
        }

        public static List<GetCommunicationListByTypeResult> GetCommunicationListByType(int panelId, MessageTypesEnum messageType, int alertPreferencesType)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.GetCommunicationListByType);
                // The panel id is bound under the query parameter name cpId.
                query.SetParameter("cpId", panelId);
                // The message type enum is sent as its int value.
                query.SetParameter("messageType", (int)messageType);
                query.SetParameter("alertPreferencesType", alertPreferencesType);

                return query.List<GetCommunicationListByTypeResult>().ToList();
            }
        }

        public static UspExpressGetLastLocationResult UspExpressGetLastLocation(int panelId)
        {
            using (var session = NhHelper.GetSession())
            {
                var query = session.GetNamedQuery(StoredProcedureConstants.UspExpressGetLastLocation);
                query.SetParameter("cpId", panelId);

                // Returns null when the panel has no location row; otherwise it returns the first
                // row.
                return query.List<UspExpressGetLastLocationResult>().FirstOrDefault();
            }
        }
    }
}
