namespace ElraRa.Infrastructure.Caching
{
    public interface IEndPointPersistor
    {
    }
}
