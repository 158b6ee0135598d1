/*
 * Contract for a device's activity status details, implemented by ActivityStatusDeviceDetails,
 * with the member spellings ActivityTyp, Lable and DeviceTyp.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Activity
{
    public interface IActivityStatusDeviceDetails
    {
        string DeviceIdentifier { get; set; }
        int DeviceId { get; set; }
        ActivityType ActivityTyp { get; set; }
        string Lable { get; set; }
        AdlDeviceTypeEnum DeviceTyp { get; set; }
        int? DeviceFamily { get; set; }
    }
}
