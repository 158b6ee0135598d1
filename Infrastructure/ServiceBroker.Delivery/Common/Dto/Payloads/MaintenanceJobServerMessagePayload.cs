/*
 * Carries nothing beyond its header: the MaintenanceJobQueueMessage type and a new message id from
 * the base constructor.
 */
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class MaintenanceJobServerMessagePayload : ServerMessagePayload, IMaintenanceJobServerMessagePayload
    {
        public MaintenanceJobServerMessagePayload() : base(ServerMessageTypes.MaintenanceJobQueueMessage)
        {
        }
    }
}
