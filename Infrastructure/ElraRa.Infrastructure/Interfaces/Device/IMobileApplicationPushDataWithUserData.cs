/*
 * Push registration data extended with the user and vendor objects it belongs to.
 */
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public interface IMobileApplicationPushDataWithUserData : IMobileApplicationPushData
    {
        IBaseAdlUser User { get; set; }
        IVendor Vendor { get; set; }
    }
}
