namespace ElraRa.Infrastructure.Enums
{
    /// <summary>
    /// The state column of a panel's push-configuration task; values as the data access reads them: below 4 still
    /// to run, 4 done, 5 closed (superseded), below InProgress a failed push.
    /// </summary>
    public enum PanelPushConfigState
    {
        Failed = 0,
        AlertedFailed = 1,
        InProgress = 2,
        New = 3,
        NewIgnore = 5
    }
}
