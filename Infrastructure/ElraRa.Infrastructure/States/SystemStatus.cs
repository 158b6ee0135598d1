/*
 * Snapshot of a panel's state of the kind IStatesDataManager.GetCurrentSystemState returns: the
 * alarm with its device and time, the arming flags and type, partition, battery, power, SIM
 * readiness and communication link.
 */
using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.States
{
    public class SystemStatus
    {
        public AlarmState AlarmState { get; set; }
        public string DeviceName { get; set; }
        /// <summary>
        /// Every member is a plain settable property, so a new instance holds default values until
        /// it is filled.
        /// </summary>
        public DateTime AlarmStateTime { get; set; }
        public int ReceptionLevel { get; set; }
        public ArmForcedState ArmForcedState { get; set; }
        public ArmDelayedState ArmDelayedState { get; set; }
        public Partition Partition { get; set; }
        public ArmType ArmType { get; set; }
        public PanelBatteryLevel PanelBatteryLevel { get; set; }
        public bool IsMainPowerConnected { get; set; }
        public bool IsSimCardReady { get; set; }
        public CommunicationMethodEnum CommunicationLink { get; set; }
    }
}
