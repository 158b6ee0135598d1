namespace ElraRa.Infrastructure.EnvironmentVariables
{
    /// <summary>
    /// Setting names: each member is read from the environment variable (or settings-file key) of the same name.
    /// </summary>
    public enum EnvironmentVariableTypesEnum
    {
        Undefined,
        Application,
        ArchiveApplication,
        ApplicationConnectionString,
        DevDb,
        ProdDb,
        TimeScheduler,
        TcpListenerConfiguration,
        HttpListenerConfiguration,
        MaxNumberOfProcessingTasks,
        UseNewServerImp,
        ENV_NAMESPACE,
        EVENT_HUB_CONNECTION_STRING_VAR_NAME,
        HeartBeatInterval,
        HeartBeatLongIntervalMultiplier
    }
}
