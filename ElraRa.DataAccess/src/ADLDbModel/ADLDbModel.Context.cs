/*
 * Holds one event filter row keyed by an integer Id: an event type, state type and state value as
 * strings, two notification flags and a UTC creation time.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents ExternalSystemEventFilterStateModes
    /// </summary>
    public class ExternalSystemEventFilterStateModes
    {
        public int Id { get; set; }
        public string EventType { get; set; }
        public string StateType { get; set; }
        public string StateValue { get; set; }

        public bool IsSendNotification { get; set; }

        public bool IsSendOncePerState { get; set; }
        
        public DateTime CreatedUtc { get; set; }
    }
}
