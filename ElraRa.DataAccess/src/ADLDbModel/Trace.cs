/*
 * Stores one trace log entry: its source by class, method, phase and thread, the panel, user and
 * message ids involved, the message and any exception text, and the machine and process that wrote
 * it.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class trace
    {
        public int ID { get; set; }
        public byte LogicalUnit { get; set; }
        public string ClassType { get; set; }
        public string MethodName { get; set; }
        public string LoggingType { get; set; }
        public Nullable<int> PanelId { get; set; }
        public Nullable<System.Guid> MessageId { get; set; }
        public Nullable<System.Guid> CorrelatedMessageId { get; set; }
        public Nullable<int> UserId { get; set; }
        public string Message { get; set; }
        public string MethodParams { get; set; }
        public Nullable<int> ThreadId { get; set; }
        public string MethodPhase { get; set; }
        public string ExceptionMessage { get; set; }
        public string ExceptionDetails { get; set; }
        public string EcopData { get; set; }
        public string AdditionalData { get; set; }
        /// <summary>
        /// LogTime is a DateTimeOffset, so it keeps the UTC offset the entry was written with.
        /// </summary>
        public System.DateTimeOffset LogTime { get; set; }
        public string MachineName { get; set; }
        public string ProcessName { get; set; }
    }
}
