namespace ElraRa.Infrastructure.Logging.DataAccess
{
    public interface ILoggingDataAccess
    {
    }
}
