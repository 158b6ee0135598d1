/*
 * Timer job payload naming its job by a string identifier.
 */
namespace ServiceBroker.Infrastructure.Interfaces.Payloads
{
    public interface ITimerJobMessagePayload : IServerMessagePayload
    {
        string JobIdentifier { get; set; }
    }
}
