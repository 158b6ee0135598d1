/*
 * An alarm state stamped with its update time and source device, ordered by time so that the
 * latest alarm can be picked.
 */
using ElraRa.Infrastructure.Entites;

namespace ElraRa.Infrastructure.States
{
    public class AlarmStateComparable : IComparable<AlarmStateComparable>
    {
        /// <summary>
        /// Comparison ignores State, DeviceType and DeviceId: two alarms with the same UpdateTime
        /// compare equal even when their kinds differ, and any instance is greater than null.
        /// </summary>
        public AlarmStateComparable(AlarmState state, DateTime updateTime, DeviceType deviceType, int deviceId)
        {
            State = state;
            UpdateTime = updateTime;
            DeviceType = deviceType;
            DeviceId = deviceId;
        }

        public AlarmState State { get; }
        public DateTime UpdateTime { get; }
        public DeviceType DeviceType { get; }
        public int DeviceId { get; }

        /// <summary>
        /// The later alarm is the greater one.
        /// </summary>
        public int CompareTo(AlarmStateComparable other) => other == null ? 1 : UpdateTime.CompareTo(other.UpdateTime);
    }
}
