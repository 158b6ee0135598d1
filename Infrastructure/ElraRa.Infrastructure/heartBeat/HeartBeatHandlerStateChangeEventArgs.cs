namespace ElraRa.Infrastructure.heartBeat
{
    public class HeartBeatHandlerStateChangeEventArgs : EventArgs
    {
        public bool Active { get; set; }

        public string InstanceId { get; set; }
    }
}
