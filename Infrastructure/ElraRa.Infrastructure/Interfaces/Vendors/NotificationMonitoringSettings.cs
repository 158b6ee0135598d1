/*
 * Settable holder of the notification monitoring mail settings: recipient, body template, subject
 * and sender. All four are null until assigned.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public class NotificationMonitoringSettings : INotificationMonitoringSettings
{
    public string NotificationMonitoringSendMailTo { get; set; }
    public string NotificationMonitoringMailBodyTemplate { get; set; }
    public string NotificationMonitoringMailSubject { get; set; }
    public string NotificationMonitoringMailSender { get; set; }
}
