/*
 * Carries a timer job's string identifier under the TimerJob type, which its constructor passes to
 * the base.
 */
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads.Timer
{
    public class TimerJobMessagePayload : ServerMessagePayload, ITimerJobMessagePayload
    {
        public TimerJobMessagePayload() : base(ServerMessageTypes.TimerJob)
        {
        }

        public string JobIdentifier { get; set; }
    }
}
