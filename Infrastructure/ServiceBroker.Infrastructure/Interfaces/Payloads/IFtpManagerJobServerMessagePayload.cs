/*
 * FTP manager job payload: the batch id and the kind of job.
 */
using ElraRa.Infrastructure.Interfaces.Panel;

namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IFtpManagerJobServerMessagePayload : IServerMessagePayload
    {
        Guid BatchId { get; set; }

        FtpManagerJobTypesEnum JobType { get; set; }
    }
}
