/*
 * Exposes one integer setting, GetNotificationsQuantity, which is a settable property, not a
 * method.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public interface IVendorSettingsNotificationsSettings
{
    int GetNotificationsQuantity { get; set; }
}
