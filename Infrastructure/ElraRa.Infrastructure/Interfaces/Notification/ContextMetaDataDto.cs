/*
 * Client and device details passed to SetPushToken along with a push token: user agent,
 * application version, and device platform, model and version.
 */
namespace ElraRa.Infrastructure.Interfaces.Notification;

public class ContextMetaDataDto
{
    public string UserAgent { get; set; }

    public string ApplicationVersion { get; set; }

    public string DevicePlatform { get; set; }

    public string DeviceModel { get; set; }

    public string DeviceVersion { get; set; }
}
