namespace ElraRa.Infrastructure.Communication
{
    public delegate void RemoveSessions(List<Guid> sessionIds);

    /// <summary>
    /// Last-seen times of the listener sessions; raises OnRemoveSessions for those idle longer than the timeout.
    /// </summary>
    public interface IConnectionTimeoutContainerHelper
    {
        void Add(Guid id);
        void Remove(Guid id);
        void OnStop();
        void Init(int timeoutValue);
        event RemoveSessions OnRemoveSessions;
    }
}
