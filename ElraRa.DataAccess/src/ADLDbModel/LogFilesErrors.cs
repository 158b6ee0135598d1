/*
 * Entity row for one log entry: a long id, timestamp, level, filename and message text.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class LogFilesErrors
    {
        public long logId { get; set; }
        public DateTime logDateTime { get; set; }
        public string logLevel { get; set; }
        public string logFilename { get; set; }
        public string logMessage { get; set; }
    }
}
