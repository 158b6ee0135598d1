namespace ElraRa.Infrastructure.heartBeat
{
    /// <summary>
    /// Elects one active copy among the copies of a service that hear each other's heartbeats.
    /// </summary>
    public interface IHeartBeatHandler : IDisposable
    {
        event EventHandler<HeartBeatHandlerStateChangeEventArgs> StateChanged;

        void Init(IHeartBeatHandlerParameters parameters, IHeartBeatMessageSender messageSender);

        void OnHeartBeatMessageReceived(DateTime timeStamp, string instanceId);
    }
}
