namespace ServiceBroker.Infrastructure.Interfaces
{
    /// <summary>
    /// Makes a new, empty payload of the asked payload interface.
    /// </summary>
    public interface IServerMessagePayloadFactory
    {
        TPayload Build<TPayload>() where TPayload : IServerMessagePayload;
    }
}
