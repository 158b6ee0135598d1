namespace ServiceBroker.Infrastructure.Interfaces.Consumer
{
    /// <summary>
    /// Turns a received payload into the payload type a consumer handles; a payload of another type throws InvalidCastException.
    /// </summary>
    public class ServiceBrokerMessageConverter<TPayload>
    {
        public TPayload GetMessage(IServerMessagePayload message)
        {
            return (TPayload)message;
        }
    }
}
