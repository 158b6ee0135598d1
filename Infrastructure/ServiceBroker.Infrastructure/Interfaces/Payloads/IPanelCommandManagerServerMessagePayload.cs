/*
 * Payload naming a process job, a batch and a list of panel ids.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IPanelCommandManagerServerMessagePayload : IServerMessagePayload
    {
        Guid ProcessJobId { get; set; }

        Guid BatchId { get; set; }

        List<int> PanelIds { get; set; }
    }
}
