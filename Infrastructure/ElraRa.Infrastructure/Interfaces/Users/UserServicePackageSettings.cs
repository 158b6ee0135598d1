/*
 * Plain settable holder for user, account and vendor emergency call settings. Each level stays
 * null until assigned, so readers must handle a missing level.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public class UserServicePackageSettings : IUserServicePackageSettings
    {
        public IActiveEmergencyCallUserSettings UserEmergencyCallSettings { get; set; }
        public IActiveEmergencyCallAccountSettings AccountEmergencyCallSettings { get; set; }
        public IActiveEmergencyCallVendorSettings VendorEmergencyCallSettings { get; set; }
    }
}
