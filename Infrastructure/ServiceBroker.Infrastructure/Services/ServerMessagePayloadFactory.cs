using ElraRa.Infrastructure.Infrastructure.Ioc;
using ServiceBroker.Infrastructure.Interfaces;

namespace ServiceBroker.Infrastructure.Services
{
    /// <summary>
    /// A new payload of the class registered (transient) for the payload interface.
    /// </summary>
    public class ServerMessagePayloadFactory : IServerMessagePayloadFactory
    {
        public TPayload Build<TPayload>() where TPayload : IServerMessagePayload
        {
            return IocManager.Instance.Resolve<TPayload>();
        }
    }
}
