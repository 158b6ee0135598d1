/*
 * Reads a panel's history for a date range through one of two stored procedures, which differ in
 * name and in an extra comfort-video flag. Each call flattens its optional filters into
 * comma-joined strings or nulls and runs the procedure. It then maps every returned row to a
 * HistoryRecord. Entry and exit are logged around the work, and the finally block logs the exit
 * even when the query throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ElraRa.Infrastructure.Entites;

namespace ElraRa.DataAccess
{
    public class HistoryDataAccess : BaseDatabaseObject
    {
        public IList<HistoryRecord> GetHistoryFromDate(DateTime? startDate, DateTime? endDate, int panelId, int userRoleId , HistoryFilters historyFilters = null)
        {
            try
            {
                _logger.DebugMethodEntranceWithPanelId(nameof(GetHistoryFromDate), panelId, Guid.Empty, Guid.Empty, startDate, endDate, userRoleId);
                int? amount = null;
                string devicesIdsFilter = null;
                string eventTypeFilter = null;
                string userIdsIdsFilter = null;
                // Without filters, the amount and all three lists go to the procedure as null.
                if (historyFilters != null)
                {
                    amount = historyFilters.Amount;
                    devicesIdsFilter = GetCommaSeparatedList(historyFilters.DeviceIds);
                    eventTypeFilter = GetCommaSeparatedList(historyFilters.EventCodes);
                    userIdsIdsFilter = GetCommaSeparatedList(historyFilters.UserIds);
                }
                IList<HistoryRecord> stateList = new List<HistoryRecord>();
                // Arguments are passed positionally in this order.
                using (DataTable table = DatabaseConnector.ExecuteDataTable("uspHistory_GetHistoryEvents", panelId, startDate, endDate, userRoleId, amount, devicesIdsFilter, eventTypeFilter, userIdsIdsFilter))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        stateList.Add(HistoryRecord.GetStateDeviceFromDataRow(row));
                    }
                }

                return stateList;
            }
            finally
            {
                _logger.DebugMethodExit(nameof(GetHistoryFromDate));
            }
        }
        /// <summary>
        /// Matches GetHistoryFromDate apart from the procedure name and canViewComfortVideo, which
        /// is passed as the last argument.
        /// </summary>
        public IList<HistoryRecord> GetHistoryFromDateWithUtcTime(DateTime? startDate, DateTime? endDate, int panelId, int userRoleId, bool canViewComfortVideo , HistoryFilters historyFilters = null)
        {
            try
            {
                _logger.DebugMethodEntranceWithPanelId(nameof(GetHistoryFromDateWithUtcTime), panelId, Guid.Empty, Guid.Empty, startDate, endDate, userRoleId);
                int? amount = null;
                string devicesIdsFilter = null;
                string eventTypeFilter = null;
                string userIdsIdsFilter = null;
                if (historyFilters != null)
                {
                    amount = historyFilters.Amount;
                    devicesIdsFilter = GetCommaSeparatedList(historyFilters.DeviceIds);
                    eventTypeFilter = GetCommaSeparatedList(historyFilters.EventCodes);
                    userIdsIdsFilter = GetCommaSeparatedList(historyFilters.UserIds);
                }
                IList<HistoryRecord> stateList = new List<HistoryRecord>();
                using (DataTable table = DatabaseConnector.ExecuteDataTable("uspHistory_GetHistoryEventsUtcTime", panelId, startDate, endDate, userRoleId, amount, devicesIdsFilter, eventTypeFilter, userIdsIdsFilter, canViewComfortVideo))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        stateList.Add(HistoryRecord.GetStateDeviceFromDataRow(row));
                    }
                }

                return stateList;
            }
            finally
            {
                _logger.DebugMethodExit(nameof(GetHistoryFromDateWithUtcTime));
            }
        }
        
        /// <summary>
        /// The list must not be null, because string.Join throws on a null sequence. For example,
        /// "3" and "7" give "3,7", while an empty list gives "" and is turned into null. A null
        /// value reaches the procedure as no filter rather than an empty one.
        /// </summary>
        private static string GetCommaSeparatedList(IEnumerable<string> listFilters)
        {
            var commaSeparatedList = string.Join(",", listFilters);
            if (string.IsNullOrEmpty(commaSeparatedList))
                commaSeparatedList = null;
            return commaSeparatedList;
        }
    }
}
