using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "DeviceHistory" represents all the devices and their changes / status used by all the activity control panels in the system.
    /// </summary>
    public class DeviceHistory 
    {
        /// <summary>
        /// Each row is a snapshot of one installation. Several rows can share the same
        /// iInstallationId.
        /// </summary>
        public int Id { get; set; }
        public int iInstallationId { get; set; }
        /// <summary>
        /// The panel id is nullable, so a history row can exist without a panel link.
        /// </summary>
        public Nullable<int> PanelId { get; set; }
        public Nullable<int> iActivityDevId { get; set; }
        public Nullable<int> iDevRoomId { get; set; }
        public string sLabel { get; set; }
        public Nullable<bool> bIsIpd { get; set; }
        public Nullable<int> iErrorHndlerId { get; set; }
        public Nullable<int> iDeviceFamily { get; set; }
        public Nullable<int> iDevRelated { get; set; }
        public Nullable<int> iAssociatedDevGroup { get; set; }
        public string Serial { get; set; }

        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }
        /// <summary>
        /// A null value means the device was not deleted at the time of this snapshot.
        /// </summary>
        public DateTime? DeletedUtc { get; set; }

        public virtual CpTbl Panel { get; set; }
    }
}
