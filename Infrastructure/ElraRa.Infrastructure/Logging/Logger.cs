using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.Infrastructure.Logging
{
    /// <summary>
    /// Writes log records of one class and logical unit to the console.
    /// </summary>
    public class Logger
    {
        private static readonly object WriteLock = new object();

        private readonly string _source;

        private readonly ElraRaLogicalUnit _logicalUnit;

        public Logger(Type type, ElraRaLogicalUnit logicalUnit)
        {
            _source = type.Name;
            _logicalUnit = logicalUnit;
        }

        /// <summary>Debug records are always written.</summary>
        public bool DefaultLoggerDebugMode => true;

        public void Debug(string message, params object[] parameters) => Write("DEBUG", null, message, parameters);

        public void DebugMethodEntrance(string methodName, params object[] parameters) => Write("DEBUG", null, $"{methodName} entered", parameters);

        public void DebugMethodExit(string methodName, params object[] parameters) => Write("DEBUG", null, $"{methodName} exited", parameters);

        public void DebugMethodEntranceWithPanelId(string methodName, params object[] parameters) => DebugMethodEntrance(methodName, parameters);

        public void DebugMethodExitWithPanelId(string methodName, params object[] parameters) => DebugMethodExit(methodName, parameters);

        public void DebugMethodEntranceWithEcopData(string methodName, params object[] parameters) => DebugMethodEntrance(methodName, parameters);

        public void DebugMethodExitWithEcopData(string methodName, params object[] parameters) => DebugMethodExit(methodName, parameters);

        public void Info(string message, params object[] parameters) => Write("INFO", null, message, parameters);

        public void EventsInfo(string message, params object[] parameters) => Write("EVENT", null, message, parameters);

        public void LogSms(string message, bool success) => Write(success ? "INFO" : "ERROR", null, message, new object[] { success });

        public void Warn(string message, params object[] parameters) => Write("WARN", null, message, parameters);

        public void ErrorWithoutException(string methodName, params object[] parameters) => Write("ERROR", null, methodName, parameters);

        public void Error(Exception exception, string methodName = null, params object[] parameters) => Write("ERROR", exception, methodName, parameters);

        public void Error(object source, Exception exception, string message) => Write("ERROR", exception, $"{source?.GetType().Name}: {message}", null);

        public void Error(string methodName, long panelId, string message) => Write("ERROR", null, methodName, new object[] { panelId, message });

        public void DbError(Exception exception, params object[] parameters) => Write("ERROR", exception, "Database", parameters);

        private void Write(string level, Exception exception, string message, object[] parameters)
        {
            var line = $"{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss.fff} {level} [{_logicalUnit}] {_source}: {message}";
            if (parameters != null && parameters.Length > 0)
            {
                line += " | " + string.Join(", ", parameters.Select(p => p?.ToString() ?? "null"));
            }
            if (exception != null)
            {
                line += Environment.NewLine + exception;
            }
            lock (WriteLock)
            {
                Console.WriteLine(line);
            }
        }
    }
}
