using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.Infrastructure.Interfaces.Exceptions
{
    public static class EventLogExceptionActivity
    {
        private static readonly Logger Logger = new Logger(typeof(EventLogExceptionActivity), ElraRaLogicalUnit.ADLDbModel);

        /// <summary>
        /// Logs a data-access failure and gives back the exception for the caller to throw.
        /// </summary>
        public static Exception DataAccessExceptionEventLogActivity(Exception exception)
        {
            Logger.Error(exception, nameof(DataAccessExceptionEventLogActivity));
            return exception;
        }
    }
}
