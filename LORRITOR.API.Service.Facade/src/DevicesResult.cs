/*
 * A device list paired with the facade's response code.
 */
using ElraRa.Infrastructure.JsonEntities;

namespace LORRITOR.API.Service.Facade
{
    public class DevicesResult
    {
        public List<Device> Value { get; set; }

        public ResponseCode Response { get; set; }
    }
}
