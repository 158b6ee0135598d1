namespace ElraRa.Infrastructure.Interfaces.Monitoring
{
    public interface IMonitoringDataAccess
    {
    }
}
