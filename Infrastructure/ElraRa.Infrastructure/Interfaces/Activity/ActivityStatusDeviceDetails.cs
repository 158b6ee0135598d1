/*
 * Settable record of one device's identifier, id, label, activity type and ADL device type;
 * DeviceFamily is an optional int.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Activity
{
    public class ActivityStatusDeviceDetails : IActivityStatusDeviceDetails
    {
        public string DeviceIdentifier { get; set; }
        public int DeviceId { get; set; }
        public ActivityType ActivityTyp { get; set; }
        public string Lable { get; set; }
        public AdlDeviceTypeEnum DeviceTyp { get; set; }
        /// <summary>
        /// Nullable, so a device may carry no family value.
        /// </summary>
        public int? DeviceFamily { get; set; }
    }
}
