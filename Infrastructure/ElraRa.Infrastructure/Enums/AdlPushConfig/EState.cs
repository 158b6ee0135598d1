namespace ElraRa.Infrastructure.Enums.AdlPushConfig
{
    /// <summary>
    /// A panel's push-configuration state as the push handlers write it, in the values of PanelPushConfigState
    /// (4, the panel's success reply, and 5, closed, are written as numbers).
    /// </summary>
    public enum EState
    {
        Error = 0,
        NoCommunication = 1,
        Inprogress = 2,
        New = 3,
        PendingInit = 6,
        Pushing = 7
    }
}
