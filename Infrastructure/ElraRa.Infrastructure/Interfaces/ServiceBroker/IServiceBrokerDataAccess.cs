namespace ElraRa.Infrastructure.Interfaces.ServiceBroker
{
    public interface IServiceBrokerDataAccess
    {
    }
}
