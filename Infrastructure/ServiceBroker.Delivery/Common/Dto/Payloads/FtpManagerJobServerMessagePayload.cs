/*
 * A batch id and a job type; with no constructor of its own it keeps the Queueable message type.
 */
using ElraRa.Infrastructure.Interfaces.Panel;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class FtpManagerJobServerMessagePayload : ServerMessagePayload, IFtpManagerJobServerMessagePayload
    {
        public Guid BatchId { get; set; }
        public FtpManagerJobTypesEnum JobType { get; set; }
    }
}
