/*
 * Holds one device status event for a panel installation: tamper and battery state, and optional
 * power, RF, battery and temperature readings. It also carries the event's UTC time, an optional
 * creation time and two strings with full and current event data.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Device Status Information
    /// </summary>
    public class DevicesStatusInformation
    {
        public int Id { get; set; }
        public int CpId { get; set; }
        public int DevRoomId { get; set; }
        public int FamilyId { get; set; }
        public int InstallationId { get; set; }
        public byte LogType { get; set; }
        public bool IsTampered { get; set; }
        /// <summary>
        /// IsBatteryLow is an int despite its name, unlike the bool IsTampered.
        /// </summary>
        public int IsBatteryLow { get; set; }
        public Nullable<int> ExternalPowerStatus { get; set; }
        public Nullable<int> RFLevel { get; set; }
        public Nullable<int> BatteryLevel { get; set; }
        public Nullable<int> BatteryLevelWithoutLoad { get; set; }
        public Nullable<int> DeviceTemperature { get; set; }
        public string FullEventData { get; set; }
        public string CurrentDeviceEventData { get; set; }
        public System.DateTime EventUTCTime { get; set; }
        public Nullable<System.DateTime> CreatedUtc { get; set; }
    }
}
