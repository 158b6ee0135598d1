/*
 * Panel operations. One checks permissions for a device with registration data and returns
 * nothing. The other sets a panel's time zone from its account, id, a change interval and a
 * user-request flag, and returns a ResponseCode.
 */
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.JsonEntities;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IAdlPanelHandler
    {
        void ValidateHasPermissions(IDeviceWithRegistrationData deviceWithRegistrationData);

        ResponseCode TimeZoneCommandSet(PanelTimeZoneData timeZone, string panelAccount, int panelTimeZoneChangeInterval, int panelId, bool isUserRequest);
    }
}
