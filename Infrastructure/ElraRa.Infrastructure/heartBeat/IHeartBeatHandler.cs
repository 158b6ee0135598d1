namespace ElraRa.Infrastructure.heartBeat
{
    /// <summary>
    /// Elects one active copy among the copies of a service that hear each other's heartbeats.
    /// </summary>
    public interface IHeartBeatHandler
    {
        void OnHeartBeatMessageReceived(DateTime timeStamp, string instanceId);
    }
}
