/*
 * Gives the session token lifetime in days and a vendor's configuration settings.
 */
namespace ElraRa.Infrastructure.Interfaces.Settings.Adl
{
    public interface IAdlSettingsHandler
    {
        int GetSessionTokenExpirationDays();
        IAdlVendorConfigurationSettings GetVendorConfigurationSettings(int vendorId);
    }
}
