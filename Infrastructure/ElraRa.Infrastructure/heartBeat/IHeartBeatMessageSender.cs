namespace ElraRa.Infrastructure.heartBeat
{
    public interface IHeartBeatMessageSender
    {
        void Send(DateTime timeStamp, string instanceId);
    }
}
