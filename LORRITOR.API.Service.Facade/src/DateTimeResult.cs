/*
 * A date-time value paired with the facade's response code.
 */
using ElraRa.Infrastructure.JsonEntities;

namespace LORRITOR.API.Service.Facade
{
    public class DateTimeResult
    {
        public DateTime Value { get; set; }

        public ResponseCode Response { get; set; }
    }
}
