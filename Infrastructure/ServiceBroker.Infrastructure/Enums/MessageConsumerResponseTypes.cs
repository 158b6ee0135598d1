/*
 * Consumer outcomes; Ok, Ack and NoError are the successful ones.
 */
namespace ServiceBroker.Infrastructure.Enums
{
    public enum MessageConsumerResponseTypes
    {
        Ok,
        Ack,
        NoError,
        Nack,
        Error,
        NotSupported,
        UnKnownType
    }
}
