/*
 * Each Logger carries a class name and a logical unit, and every public call goes through Write.
 * Write formats one line with the UTC time, level, unit and class, adds the parameters and any
 * exception text, and prints it under a lock shared by all instances. When a sink is configured,
 * Write also builds a LogData and adds it to a static queue. The first queued record creates a
 * one-shot timer whose callback, Flush, drains the queue, hands the batch to the sinks and re-arms
 * the timer.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Logging.DataAccess;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.Infrastructure.Logging
{
    /// <summary>
    /// Writes log records of one class and logical unit to the console; when EVENT_HUB_CONNECTION_STRING_VAR_NAME or
    /// ApplicationConnectionString is set, the records also go, as one batch a second, to the event hub
    /// (IEventHubProducerHandler) or the log database (ILoggingDataAccess). What the sinks log goes to the console only.
    /// </summary>
    public class Logger
    {
        private const int FlushPeriodMilliseconds = 1000;

        /// <summary>
        /// Static, so lines from every instance and thread print whole instead of interleaving.
        /// </summary>
        private static readonly object WriteLock = new object();

        /// <summary>
        /// Shared by all instances: Write adds to it from any thread while Flush drains it, hence a
        /// concurrent queue.
        /// </summary>
        private static readonly ConcurrentQueue<LogData> Pending = new ConcurrentQueue<LogData>();

        /// <summary>
        /// AsyncLocal ties the flag to the flow Flush runs on, so other threads that write at the
        /// same moment still queue their records.
        /// </summary>
        private static readonly AsyncLocal<bool> Flushing = new AsyncLocal<bool>();

        /// <summary>
        /// Read once when the type initializes and stored in every queued record.
        /// </summary>
        private static readonly string ProcessName = Process.GetCurrentProcess().ProcessName;

        /// <summary>
        /// Null until the first record is queued; Write creates it once through EnsureInitialized,
        /// and Flush re-arms it.
        /// </summary>
        private static Timer _flushTimer;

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

        /// <summary>
        /// The panel-id and ecop-data variants only forward to the plain entrance and exit methods,
        /// so any panel id or data reaches the log only as one of the parameters.
        /// </summary>
        public void DebugMethodEntranceWithPanelId(string methodName, params object[] parameters) => DebugMethodEntrance(methodName, parameters);

        public void DebugMethodExitWithPanelId(string methodName, params object[] parameters) => DebugMethodExit(methodName, parameters);

        public void DebugMethodEntranceWithEcopData(string methodName, params object[] parameters) => DebugMethodEntrance(methodName, parameters);

        public void DebugMethodExitWithEcopData(string methodName, params object[] parameters) => DebugMethodExit(methodName, parameters);

        public void Info(string message, params object[] parameters) => Write("INFO", null, message, parameters);

        public void EventsInfo(string message, params object[] parameters) => Write("EVENT", null, message, parameters);

        /// <summary>
        /// success chooses the level and is also logged as the only parameter: false gives an ERROR
        /// line ending in " | False".
        /// </summary>
        public void LogSms(string message, bool success) => Write(success ? "INFO" : "ERROR", null, message, new object[] { success });

        public void Warn(string message, params object[] parameters) => Write("WARN", null, message, parameters);

        /// <summary>
        /// The methodName argument becomes the message text.
        /// </summary>
        public void ErrorWithoutException(string methodName, params object[] parameters) => Write("ERROR", null, methodName, parameters);

        public void Error(Exception exception, string methodName = null, params object[] parameters) => Write("ERROR", exception, methodName, parameters);

        /// <summary>
        /// Prefixes the message with the runtime type name of source; a null source gives ":
        /// message".
        /// </summary>
        public void Error(object source, Exception exception, string message) => Write("ERROR", exception, $"{source?.GetType().Name}: {message}", null);

        /// <summary>
        /// methodName becomes the message text, and the panel id and message become the two
        /// parameters.
        /// </summary>
        public void Error(string methodName, long panelId, string message) => Write("ERROR", null, methodName, new object[] { panelId, message });

        public void DbError(Exception exception, params object[] parameters) => Write("ERROR", exception, "Database", parameters);

        private void Write(string level, Exception exception, string message, object[] parameters)
        {
            // Example: level INFO, unit Core, class Worker and message "started" give "<UTC time
            // to the millisecond> INFO [Core] Worker: started".
            var line = $"{DateTime.UtcNow:yyyy-MM-dd HH:mm:ss.fff} {level} [{_logicalUnit}] {_source}: {message}";
            // A null or empty array adds nothing. Otherwise each parameter is converted with
            // ToString and null is shown as "null", so (5, null) appends " | 5, null".
            if (parameters != null && parameters.Length > 0)
            {
                line += " | " + string.Join(", ", parameters.Select(p => p?.ToString() ?? "null"));
            }
            if (exception != null)
            {
                // exception.ToString() puts the type, message and stack trace on the lines after
                // the entry.
                line += Environment.NewLine + exception;
            }
            lock (WriteLock)
            {
                Console.WriteLine(line);
            }

            // Both settings are read on every call. When neither is set, or when the call comes
            // from inside a flush, the record stops at the console.
            if (Flushing.Value || (EventHubConnectionString() == null && LogDatabaseConnectionString() == null))
            {
                return;
            }

            // MethodParams is null for a null array but an empty string for an empty one, whereas
            // the console line omits both.
            Pending.Enqueue(new LogData
            {
                LogicalUnit = (byte)_logicalUnit, ClassType = _source, LoggingType = level, Message = message,
                MethodParams = parameters == null ? null : string.Join(", ", parameters.Select(p => p?.ToString() ?? "null")),
                ThreadId = Environment.CurrentManagedThreadId, ExceptionMessage = exception?.Message, ExceptionDetails = exception?.ToString(),
                LogTime = DateTimeOffset.UtcNow, MachineName = Environment.MachineName, ProcessName = ProcessName
            });
            // The timer fires once, one second after creation, because its period is Infinite.
            // Flush re-arms it when it ends, so the next flush starts a second after the previous
            // one finishes.
            LazyInitializer.EnsureInitialized(ref _flushTimer, () => new Timer(_ => Flush(), null, FlushPeriodMilliseconds, Timeout.Infinite));
        }

        /// <summary>
        /// A null result means no event hub is configured; Flush checks both settings again before
        /// it sends.
        /// </summary>
        private static string EventHubConnectionString() => ConfigurationReaderHandler.Instance.GetValue<string>(EnvironmentVariableTypesEnum.EVENT_HUB_CONNECTION_STRING_VAR_NAME);

        private static string LogDatabaseConnectionString() => ConfigurationReaderHandler.Instance.GetValue<string>(EnvironmentVariableTypesEnum.ApplicationConnectionString);

        /// <summary>
        /// Hands the records queued since the last flush to the configured sinks as one batch, then waits for the next.
        /// </summary>
        private static void Flush()
        {
            var batch = new List<LogData>();
            // Takes everything queued so far; a record added while this loop runs may join this
            // batch or wait for the next one.
            while (Pending.TryDequeue(out var record))
            {
                batch.Add(record);
            }

            // Set after draining and before the sinks run, so only logging done during the sink
            // calls is kept to the console.
            Flushing.Value = true;
            try
            {
                // An empty batch skips both sinks, so nothing is sent in a second with no logging.
                if (batch.Count > 0 && EventHubConnectionString() != null)
                {
                    // The send is started and not awaited, so Flush moves on to the database sink
                    // without waiting for the event hub.
                    _ = IocManager.Instance.Resolve<IEventHubProducerHandler>().SendDataToEventHubAsync(batch);
                }

                if (batch.Count > 0 && LogDatabaseConnectionString() != null)
                {
                    // Gets the same batch as the event hub. If resolving the event hub handler
                    // throws, control jumps to the catch and this call is skipped.
                    IocManager.Instance.Resolve<ILoggingDataAccess>().BulkAddLogs(batch);
                }
            }
            catch (Exception e)
            {
                // Flushing is still set here, so this error is printed to the console and not
                // queued.
                new Logger(typeof(Logger), ElraRaLogicalUnit.Infrastructure).Error(e, nameof(Flush));
            }

            // Outside the try, so the timer is re-armed even after a sink failure; without this
            // call no later flush would run.
            _flushTimer.Change(FlushPeriodMilliseconds, Timeout.Infinite);
        }
    }
}
