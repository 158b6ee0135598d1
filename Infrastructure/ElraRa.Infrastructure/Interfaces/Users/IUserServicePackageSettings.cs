/*
 * Emergency call settings at three levels, user, account and vendor, grouped into one object that
 * BaseAdlUser holds as Settings.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IUserServicePackageSettings
    {
        IActiveEmergencyCallUserSettings UserEmergencyCallSettings { get; set; }
        IActiveEmergencyCallAccountSettings AccountEmergencyCallSettings { get; set; }
        IActiveEmergencyCallVendorSettings VendorEmergencyCallSettings { get; set; }
    }
}
