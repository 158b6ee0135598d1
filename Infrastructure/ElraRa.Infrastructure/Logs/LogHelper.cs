using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.Infrastructure.Logs
{
    public static class LogHelper
    {
        private static readonly Logger Logger = new Logger(typeof(LogHelper), ElraRaLogicalUnit.Infrastructure);

        /// <summary>
        /// Logs the exception with its context lines (the first is the failing method).
        /// </summary>
        public static void LogError(List<string> context, Exception exception)
        {
            Logger.Error(exception, string.Join("; ", context));
        }
    }
}
