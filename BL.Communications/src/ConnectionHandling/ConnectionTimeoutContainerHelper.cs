/*
 * Keeps a last-seen UTC time per connection id and expires ids that have gone quiet. Init stores
 * the timeout in seconds and starts a repeating timer; on each tick, expired ids are removed and
 * passed to OnRemoveSessions. Add and Remove can run alongside the tick because the dictionary is
 * concurrent.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.TimerUtils;

namespace BL.Communications.ConnectionHandling
{
	public class ConnectionTimeoutContainerHelper : ConcurrentDictionary<Guid, DateTime>, IConnectionTimeoutContainerHelper, IDisposable
	{
		private readonly ITimerComponent _timer;

		public int TimeoutValue { get; private set; }

		public ConnectionTimeoutContainerHelper(ITimerComponent timer)
		{
			_timer = timer;
		}

		public void Add(Guid id)
		{
			var connectTime = GetTimestamp();
			// Re-adding an existing id overwrites its time, so Add also serves as a keep-alive.
			AddOrUpdate(id, connectTime, (oldKey, oldValue) => connectTime);
		}

		public void Remove(Guid id)
		{
			TryRemove(id, out var _);
		}

		private List<Guid> GetIdsExpired()
		{
			// Cutoff is now minus TimeoutValue seconds: with 30 at 12:00:30, entries stamped
			// before 12:00:00 expire.
			var timestamp = GetTimestampWithTimeout();
			var itemsToRemove = this
				.Where(o => o.Value < timestamp)
				.ToList();
			var result = itemsToRemove.Select(o => o.Key).ToList();
			foreach (var item in itemsToRemove)
				TryRemove(item);
			return result;
		}

		public void OnStop()
		{
			Clear();
		}

		public void Init(int timeoutValue)
		{
			TimeoutValue = timeoutValue;
			_timer.Elapsed += TimerElapsed;
			_timer.Init(1000, true);
		}

		private void TimerElapsed(object sender, ElapsedEventArgs e)
		{
			var ids = GetIdsExpired();
			// Raised on every tick, even with an empty list, whenever a handler is attached.
			OnRemoveSessions?.Invoke(ids);
		}

		private DateTime GetTimestamp()
		{
			return DateTime.UtcNow;
		}

		private DateTime GetTimestampWithTimeout()
		{
			var timestamp = GetTimestamp();
			return timestamp.AddSeconds(-TimeoutValue);
		}

		public event RemoveSessions OnRemoveSessions;
		public void Dispose()
		{
			OnStop();
			_timer?.ClearAndDispose();
		}
	}
}
