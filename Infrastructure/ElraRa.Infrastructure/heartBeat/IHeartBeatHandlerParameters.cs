namespace ElraRa.Infrastructure.heartBeat
{
    public interface IHeartBeatHandlerParameters
    {
        /// <summary>
        /// Seconds between heartbeats of the copy that leads the election.
        /// </summary>
        double Interval { get; }

        double LongIntervalMultiplier { get; }
    }
}
