/*
 * Carries one account identifier under the PushConfigFileGeneration type, which its constructor
 * passes to the base along with a new message id.
 */
using ServiceBroker.Infrastructure.Enums;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace ServiceBroker.Delivery.Common.Dto.Payloads
{
    public class PushConfigFileGenerationServerMessagePayload : ServerMessagePayload, IPushConfigFileGenerationServerMessagePayload
    {
        public PushConfigFileGenerationServerMessagePayload() : base(ServerMessageTypes.PushConfigFileGeneration)
        {
        }

        public string AccountIdentifier { get; set; }
    }
}
