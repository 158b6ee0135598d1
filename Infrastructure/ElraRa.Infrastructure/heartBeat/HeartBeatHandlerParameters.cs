using ElraRa.Infrastructure.Configuration;
using ElraRa.Infrastructure.EnvironmentVariables;

namespace ElraRa.Infrastructure.heartBeat
{
    /// <summary>
    /// The election's intervals from the settings: HeartBeatInterval (seconds, default 5) and
    /// HeartBeatLongIntervalMultiplier (default 3).
    /// </summary>
    public class HeartBeatHandlerParameters : IHeartBeatHandlerParameters
    {
        public double Interval { get; } = ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.HeartBeatInterval, 5d);

        public double LongIntervalMultiplier { get; } = ConfigurationReaderHandler.Instance.GetValue(EnvironmentVariableTypesEnum.HeartBeatLongIntervalMultiplier, 3d);
    }
}
