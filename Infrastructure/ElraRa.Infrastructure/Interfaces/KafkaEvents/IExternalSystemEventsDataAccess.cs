namespace ElraRa.Infrastructure.Interfaces.KafkaEvents;

public interface IExternalSystemEventsDataAccess
{
}
