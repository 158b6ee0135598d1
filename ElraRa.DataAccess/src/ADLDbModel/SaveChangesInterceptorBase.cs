/*
 * Logs failed SaveChanges calls through an Entity Framework Core SaveChangesInterceptor, writing
 * to a Logger bound to the Database logical unit. The sync and async hooks use different triggers:
 * the sync one logs whenever an exception is present, the async one only when the event's log
 * level is Error. Both pass the exception, a text summary from CommandToString and the context's
 * ToString output to DbError. A derived class that overrides either hook without calling it loses
 * that logging.
 */
using System.Data.Common;
using System.Text;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.Logging;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;

namespace ElraRa.DataAccess.ADLDbModel;

public class SaveChangesInterceptorBase : SaveChangesInterceptor
{
    /// <summary>
    /// Each interceptor instance creates its own logger, tagged with this type and the Database
    /// unit.
    /// </summary>
    private readonly Logger _logger = new Logger(typeof(SaveChangesInterceptorBase), ElraRaLogicalUnit.Database);
    public override void SaveChangesFailed(DbContextErrorEventData eventData)
    {
        // The base call runs before logging, so logging happens after the base handling.
        base.SaveChangesFailed(eventData);
        // Logs only when an exception is attached.
        if (eventData.Exception != null)
        {
            _logger.DbError(eventData.Exception, CommandToString(eventData), eventData.Context.ToString());
        }
    }
    
    public override Task SaveChangesFailedAsync(DbContextErrorEventData eventData, CancellationToken cancellationToken = new CancellationToken())
    {
        // Triggered by log level, not by exception presence, unlike the sync hook.
        if (eventData.LogLevel == LogLevel.Error)
        {
            _logger.DbError(eventData.Exception, CommandToString(eventData), eventData.Context.ToString());
        }
    
        // Returns the base task, so callers await the base behaviour after logging.
        return base.SaveChangesFailedAsync(eventData, cancellationToken);
    }
    /// <summary>
    /// Builds a four-line summary: the event data's runtime type, the exception text, the event id
    /// code and the event id, each on its own line.
    /// </summary>
    private static string CommandToString(DbContextErrorEventData eventData)
    {
        StringBuilder logBuilder = new StringBuilder();
        
        logBuilder.AppendLine($"CommandType: {eventData.GetType()}");
        logBuilder.AppendLine($"Exception: {eventData.Exception}");
        logBuilder.AppendLine($"EventIdCode: {eventData.EventIdCode} ");
        logBuilder.AppendLine($"EventId: {eventData.EventId} ");
        return logBuilder.ToString();
    }
}
