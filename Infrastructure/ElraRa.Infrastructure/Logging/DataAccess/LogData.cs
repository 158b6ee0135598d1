/*
 * One log record: Logger fills it and queues it, AddRecordToTable turns it into a DataTable row
 * for bulk insertion, and ToJsonString serializes it with Newtonsoft.Json.
 */
using System.Data;
using Newtonsoft.Json;

namespace ElraRa.Infrastructure.Logging.DataAccess
{
    public class LogData : BulkInsertRecord
    {
        /// <summary>
        /// Logger stores the ElraRaLogicalUnit value here, cast to byte.
        /// </summary>
        public byte LogicalUnit { get; set; }

        public string ClassType { get; set; }

        public string MethodName { get; set; }

        public string LoggingType { get; set; }

        public int? PanelId { get; set; }

        public Guid? MessageId { get; set; }

        public Guid? CorrelatedMessageId { get; set; }

        public int? UserId { get; set; }

        public string Message { get; set; }

        public string MethodParams { get; set; }

        public int ThreadId { get; set; }

        public string MethodPhase { get; set; }

        public string ExceptionMessage { get; set; }

        public string ExceptionDetails { get; set; }

        public string EcopData { get; set; }

        public string AdditionalData { get; set; }

        public DateTimeOffset LogTime { get; set; }

        public string MachineName { get; set; }

        public string ProcessName { get; set; }

        public override void AddRecordToTable(DataTable table)
        {
            // Values are passed in the table's column order, after a leading null for its first
            // column. Boxing an empty Nullable gives null, so ?? replaces a missing panel id,
            // message id, correlated id or user id with DBNull.Value. Null strings are passed
            // through as null.
            table.Rows.Add(null, LogicalUnit, ClassType, MethodName, LoggingType, (object)PanelId ?? DBNull.Value, (object)MessageId ?? DBNull.Value,
                (object)CorrelatedMessageId ?? DBNull.Value, (object)UserId ?? DBNull.Value, Message, MethodParams, ThreadId, MethodPhase, ExceptionMessage,
                ExceptionDetails, EcopData, AdditionalData, LogTime, MachineName, ProcessName);
        }

        public string ToJsonString()
        {
            // Serializes every public property; with Newtonsoft's default settings, null members
            // are written as JSON null.
            return JsonConvert.SerializeObject(this);
        }
    }
}
