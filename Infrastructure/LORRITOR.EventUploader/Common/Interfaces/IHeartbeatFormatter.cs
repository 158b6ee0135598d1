using System.Collections.Concurrent;

namespace LORRITOR.EventUploader.Common.Interfaces
{
    /// <summary>
    /// An event uploader plug-in that builds the subscriber's heartbeat message.
    /// </summary>
    public interface IHeartbeatFormatter<T>
    {
        int SubscriberId { get; set; }

        T GetMessage(ConcurrentDictionary<string, object> state);
    }
}
