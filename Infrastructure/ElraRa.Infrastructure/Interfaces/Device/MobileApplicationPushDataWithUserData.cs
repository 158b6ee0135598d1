/*
 * Extends MobileApplicationPushData with the user and vendor objects and inherits every push field
 * from its base class.
 */
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public class MobileApplicationPushDataWithUserData : MobileApplicationPushData, IMobileApplicationPushDataWithUserData
    {
        public IBaseAdlUser User { get; set; }
        public IVendor Vendor { get; set; }
    }
}
