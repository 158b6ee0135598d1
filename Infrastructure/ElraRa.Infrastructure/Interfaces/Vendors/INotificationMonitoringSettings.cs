/*
 * Mail settings for notification monitoring: recipient, body template, subject and sender, all
 * held as strings.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public interface INotificationMonitoringSettings
{
    string NotificationMonitoringSendMailTo { get; set; }
    string NotificationMonitoringMailBodyTemplate { get; set; }
    string NotificationMonitoringMailSubject { get; set; }
    string NotificationMonitoringMailSender { get; set; }
}
