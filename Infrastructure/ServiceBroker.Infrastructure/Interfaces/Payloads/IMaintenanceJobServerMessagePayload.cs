/*
 * Maintenance job payload with no members beyond the inherited header.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface IMaintenanceJobServerMessagePayload : IServerMessagePayload
    {
    }
}
