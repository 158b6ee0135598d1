/*
 * Writes trace records into the database Trace table with one bulk copy. HandleLogs builds an
 * empty in-memory table with BuildTable and lets each record add itself to it. It then sends the
 * rows through SqlBulkCopy over a connection built from the configured application connection
 * string. Errors never reach the caller; they are reported to the console and, on Windows, to the
 * Event Log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using ElraRa.Infrastructure;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.DataAccess;
using ElraRa.Infrastructure.Logging.DataAccess;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess.Logging
{
    public class LoggingDataAccess : ILoggingDataAccess
    {
        /// <summary>
        /// With no column mappings set, SqlBulkCopy matches columns by position, so this column
        /// order must match the server Trace table, whose name is taken from this table.
        /// </summary>
        protected DataTable BuildTable()
        {
            var table = new DataTable("Trace");
            // ID auto-increments inside the DataTable and is its primary key, so every row added
            // by a record gets a distinct local key.
            var column = new DataColumn
            {
                DataType = typeof(int),
                ColumnName = "ID",
                AutoIncrement = true
            };
            
            table.Columns.Add(column);

            table.PrimaryKey = new DataColumn[] { column };
            
            table.Columns.Add("LogicalUnit", typeof (byte));
            table.Columns.Add("ClassType",typeof (string));
            table.Columns.Add("MethodName", typeof(string));
            table.Columns.Add("LoggingType", typeof(string));
            table.Columns.Add("PanelId", typeof(int));
            table.Columns.Add("MessageId", typeof(Guid));
            table.Columns.Add("CorrelatedMessageId", typeof(Guid));
            table.Columns.Add("UserId", typeof(int));
            table.Columns.Add("Message", typeof(string));
            table.Columns.Add("MethodParams", typeof(string));
            table.Columns.Add("ThreadId", typeof(int));
            table.Columns.Add("MethodPhase", typeof(string));
            table.Columns.Add("ExceptionMessage", typeof(string));
            table.Columns.Add("ExceptionDetails", typeof(string));
            table.Columns.Add("EcopData", typeof(string));
            table.Columns.Add("AdditionalData", typeof(string));
            table.Columns.Add("LogTime", typeof(DateTimeOffset));
            table.Columns.Add("MachineName", typeof(string));
            table.Columns.Add("ProcessName", typeof(string));

            return table;
        }

        public void HandleLogs(IEnumerable<BulkInsertRecord> logs)
        {
            try
            {
                using (var con = (SqlConnection) new DatabaseConnector(
                    new SqlDatabase(
                        ConfigurationReaderHandler.Instance.GetValue<string>(Infrastructure.EnvironmentVariables.EnvironmentVariableTypesEnum.ApplicationConnectionString))).CreateConnection())
                {
                    con.Open();

                    using (var bulk = new SqlBulkCopy(con))
                    {
                        var dt = BuildTable();
                        // Rows go to the server in batches of 1000 within a 60-second timeout; for
                        // example, 2500 rows are sent as batches of 1000, 1000 and 500.
                        bulk.BatchSize = 1000;
                        bulk.DestinationTableName = dt.TableName;
                        bulk.BulkCopyTimeout = 60;

                        // Each record writes its own rows into dt, so the row count reflects what
                        // the records added, not how many records there were.
                        foreach (var item in logs)
                        {
                            item.AddRecordToTable(dt);
                        }

                        // An empty sequence, or records that add no rows, skip the server call
                        // entirely.
                        if (dt.Rows.Count > 0)
                        {
                            
                            bulk.WriteToServer(dt);
                            bulk.Close();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, from reading configuration to the bulk write, is swallowed here.
                // The Event Log entry is written only on Windows, but the console line is written
                // on every platform.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    EventLog.WriteEntry("BulkInsertMessageHandler", $"Error Message: {ex.Message}{Environment.NewLine}Stack Trace: {ex.StackTrace}",
                        EventLogEntryType.Error);
                }

                Console.WriteLine($"Error Message: {ex.Message}{Environment.NewLine}Stack Trace: {ex.StackTrace}");
            }
        }

        /// <summary>
        /// A List&lt;LogData&gt; is accepted as IEnumerable&lt;BulkInsertRecord&gt; through
        /// covariance, which requires LogData to be a reference type derived from BulkInsertRecord.
        /// </summary>
        public void BulkAddLogs(List<LogData> logRecords)
        {
            HandleLogs(logRecords);
        }
    }
}
