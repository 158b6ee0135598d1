/*
 * Pairs a ResponseCode with a list of DeviceWithStatuses; the list starts null.
 */
using ElraRa.Infrastructure.Devices;

namespace ElraRa.Infrastructure.JsonEntities
{
    public class DeviceWithStatusesResult
    {
        public ResponseCode Response { get; set; }
        public List<DeviceWithStatuses> Value { get; set; }
    }
}
