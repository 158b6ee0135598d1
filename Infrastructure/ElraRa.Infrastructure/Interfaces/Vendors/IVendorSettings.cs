/*
 * Settings for one vendor: password policy, server and EULA links, panel session limits, and
 * nested groups for Twilio, phone registration, notifications, affiliation and notification
 * monitoring. VendorSettings implements it.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public interface IVendorSettings
{
    string PasswordPolicy { get; set; }
    string ServerUrl { get; set; }
    string ResetPasswordLink { get; set; }
    string EulaLink { get; set; }
    string EulaVersion { get; set; }
    string EulaUpdateDate { get; set; }
    /// <summary>
    /// Read-only, unlike the other members: VendorSettings computes it from EulaLink and ServerUrl
    /// on each read instead of storing it.
    /// </summary>
    string EulaFullLink { get; }
    int DefualtLanguageId { get; set; }
    string MonitoringStationPendingStatus { get; set; }
    int PanelTimeZoneChangeInterval { get; set; }
    int MaximumCommandTransmissionsPerPanelSession { get; set; }
    int MaximumPanelSessionsPerCommand { get; set; }
    ITwilioSettings TwilioSettings { get; set; }
    IPhoneRegistrationSettings PhoneRegistrationSettings { get; set; }
    IVendorSettingsNotificationsSettings NotificationsSettings { get; set; }
    IAffiliatedSettings AffiliatedSettings { get; set; }
    INotificationMonitoringSettings NotificationMonitoringSettings { get; set; }
}
