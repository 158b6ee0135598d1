/*
 * Entity row for an installed device. It holds links to a CpTbl row and a room, label and type
 * fields, last-activity times kept both as local and as UTC values, and creation and update
 * stamps. The constructor fills every collection navigation with an empty HashSet, so related rows
 * can be added to a new instance without null checks before Entity Framework saves it.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class InstallationTbl
    {
        /// <summary>
        /// Without these seven assignments, adding to any collection on a freshly constructed
        /// instance would throw a null reference.
        /// </summary>
        public InstallationTbl()
        {
            DeviceAssociationAssociatedDevice = new HashSet<DeviceAssociation>();
            DeviceAssociationParentDevice = new HashSet<DeviceAssociation>();
            DeviceAttributes = new HashSet<DeviceAttributes>();
            DeviceStates = new HashSet<DeviceStates>();
            MobileApplicationDevices = new HashSet<MobileApplicationDevices>();
            PanelDeviceNotificationState = new HashSet<PanelDeviceNotificationState>();
            ResidentEpaComplianceRecords = new HashSet<ResidentEpaComplianceRecords>();
        }

        public int iInstallationId { get; set; }
        public int? iCpId { get; set; }
        public int? iActivityDevId { get; set; }
        public int? iDevRoomId { get; set; }
        public string sLabel { get; set; }
        public bool? bIsIpd { get; set; }
        public int? iErrorHndlerId { get; set; }
        public int? iDeviceFamily { get; set; }
        public int? iDevRelated { get; set; }
        public int? iAssociatedDevGroup { get; set; }
        /// <summary>
        /// Each Last* timestamp here has a UTC twin further down, so code updating one side usually
        /// has to update the other to keep both describing the same moment.
        /// </summary>
        public DateTime? LastStartPosa { get; set; }
        public DateTime? LastEndPosa { get; set; }
        public DateTime? LastActivity { get; set; }
        public DateTime? LastRawActivity { get; set; }
        public DateTime? LastStartPosaUTCTime { get; set; }
        public DateTime? LastEndPosaUTCTime { get; set; }
        public DateTime? LastActivityUTCTime { get; set; }
        public DateTime? LastRawActivityUTCTime { get; set; }
        public string RowId { get; set; }
        public string Serial { get; set; }
        /// <summary>
        /// CreatedUtc and UpdatedUtc are non-nullable, so a new row whose values are never assigned
        /// carries DateTime.MinValue rather than null.
        /// </summary>
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }
        public DateTime? OpenPairingUtc { get; set; }
        public int? HardwareType { get; set; }
        public int? BaseDeviceType { get; set; }
        public DateTime? FirstStepCountTime { get; set; }

        public virtual CpTbl CpTbl { get; set; }
        public virtual ICollection<DeviceAssociation> DeviceAssociationAssociatedDevice { get; set; }
        public virtual ICollection<DeviceAssociation> DeviceAssociationParentDevice { get; set; }
        public virtual ICollection<DeviceAttributes> DeviceAttributes { get; set; }
        public virtual ICollection<DeviceStates> DeviceStates { get; set; }
        public virtual ICollection<MobileApplicationDevices> MobileApplicationDevices { get; set; }
        public virtual ICollection<PanelDeviceNotificationState> PanelDeviceNotificationState { get; set; }
        public virtual ICollection<ResidentEpaComplianceRecords> ResidentEpaComplianceRecords { get; set; }
    }
}
