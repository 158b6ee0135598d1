/*
 * Read-only choices of SMS and email for reports and for alerts; each can be null.
 */
namespace ElraRa.Infrastructure.Interfaces.Settings.Adl
{
    public interface ICommunicationMethods
    {
        bool? sendReportsBySMS { get; }
        bool? sendReportsByEmail { get; }
        bool? sendAlertsBySMS { get; }
        bool? sendAlertsByEmail { get; }
    }
}
