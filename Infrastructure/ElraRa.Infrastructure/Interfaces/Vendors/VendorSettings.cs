/*
 * Settable implementation of IVendorSettings whose only logic is EulaFullLink, computed on each
 * read. When EulaLink or ServerUrl is null or empty, or EulaLink is already absolute, EulaLink is
 * returned unchanged. Otherwise every trailing slash is stripped from ServerUrl and every leading
 * slash from EulaLink, and the two are joined with one slash: "S/" and "/e" give "S/e". The nested
 * settings objects start null.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public class VendorSettings : IVendorSettings
{
    public string PasswordPolicy { get; set; }
    public string ServerUrl { get; set; }
    public string ResetPasswordLink { get; set; }
    public string EulaLink { get; set; }
    public string EulaVersion { get; set; }
    public string EulaUpdateDate { get; set; }

    /// <summary>The EULA link as an absolute address: a relative link is joined to ServerUrl; an absolute or missing one is kept.</summary>
    public string EulaFullLink => string.IsNullOrEmpty(EulaLink) || string.IsNullOrEmpty(ServerUrl) || Uri.IsWellFormedUriString(EulaLink, UriKind.Absolute)
        ? EulaLink
        : $"{ServerUrl.TrimEnd('/')}/{EulaLink.TrimStart('/')}";

    public int DefualtLanguageId { get; set; }
    public string MonitoringStationPendingStatus { get; set; }
    public int PanelTimeZoneChangeInterval { get; set; }
    public int MaximumCommandTransmissionsPerPanelSession { get; set; }
    public int MaximumPanelSessionsPerCommand { get; set; }
    public ITwilioSettings TwilioSettings { get; set; }
    public IPhoneRegistrationSettings PhoneRegistrationSettings { get; set; }
    public IVendorSettingsNotificationsSettings NotificationsSettings { get; set; }
    public IAffiliatedSettings AffiliatedSettings { get; set; }
    public INotificationMonitoringSettings NotificationMonitoringSettings { get; set; }
}
