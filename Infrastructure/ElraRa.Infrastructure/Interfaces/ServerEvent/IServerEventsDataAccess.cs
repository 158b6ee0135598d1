namespace ElraRa.Infrastructure.Interfaces.ServerEvent;

public interface IServerEventsDataAccess
{
}
