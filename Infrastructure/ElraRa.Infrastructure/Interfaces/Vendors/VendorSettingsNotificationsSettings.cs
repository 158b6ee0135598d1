/*
 * Settable implementation of IVendorSettingsNotificationsSettings; the value starts at zero.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public class VendorSettingsNotificationsSettings : IVendorSettingsNotificationsSettings
{
    public int GetNotificationsQuantity { get; set; }
}
