/*
 * Records one device status entry for a panel, room, family and installation: tamper and battery
 * state, optional power, RF and battery levels, and a timestamp.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Device Status Log
    /// </summary>
    public class DeviceStatusLog
    {
        public int IdDevStatus { get; set; }
        public int CpId { get; set; }
        public int DevRoomId { get; set; }
        public int FamilyId { get; set; }
        public int iInstallationId { get; set; }
        public byte LogType { get; set; }
        public bool Tampered { get; set; }
        /// <summary>
        /// BatteryLow is an int, not a bool, unlike Tampered.
        /// </summary>
        public int BatteryLow { get; set; }
        public Nullable<int> ExternalPowerStatus { get; set; }
        public Nullable<int> RFLevel { get; set; }
        public Nullable<int> BatteryLevel { get; set; }
        public System.DateTime DateTime { get; set; }
    }
}
