using System.Collections.Concurrent;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using Timer = System.Timers.Timer;

namespace ElraRa.Infrastructure.Utilities.Collections
{
    /// <summary>
    /// Queues items and hands everything queued to the bulk action every interval (milliseconds), and once more on Dispose.
    /// </summary>
    public class DataQueueBulkCollection<T> : IDisposable
    {
        private static readonly Logger Logger = new Logger(typeof(DataQueueBulkCollection<T>), ElraRaLogicalUnit.Infrastructure);
        private readonly ConcurrentQueue<T> _queue = new ConcurrentQueue<T>();
        private readonly Action<List<T>> _bulkAction;
        private readonly Timer _timer;
        private readonly object _flushLock = new object();

        public DataQueueBulkCollection(Action<List<T>> bulkAction, int intervalMilliseconds)
        {
            _bulkAction = bulkAction;
            _timer = new Timer(intervalMilliseconds) { AutoReset = true };
            _timer.Elapsed += (_, _) => Flush();
            _timer.Start();
        }

        public void Add(T item)
        {
            _queue.Enqueue(item);
        }

        public void Flush()
        {
            lock (_flushLock)
            {
                var items = new List<T>();
                while (_queue.TryDequeue(out var item))
                {
                    items.Add(item);
                }

                if (items.Count == 0)
                {
                    return;
                }

                try
                {
                    _bulkAction(items);
                }
                catch (Exception e)
                {
                    Logger.Error(e, nameof(Flush), items.Count);
                }
            }
        }

        public void Dispose()
        {
            _timer.Stop();
            _timer.Dispose();
            Flush();
        }
    }
}
