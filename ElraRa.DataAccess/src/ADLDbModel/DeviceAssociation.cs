using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents an association between a parent device and an associated device.
    /// </summary>
    public class DeviceAssociation
    {
        /// <summary>
        /// A Guid key, so ids can be generated before the row is inserted.
        /// </summary>
        public Guid Id { get; set; }
        /// <summary>
        /// Both ends point at InstallationTbl rows, so a device may be a parent in one association
        /// and the associated device in another.
        /// </summary>
        public int ParentDeviceId { get; set; }
        public int AssociatedDeviceId { get; set; }
        public int AssociationType { get; set; }
        public DateTime UpdatedUtc { get; set; }

        public virtual InstallationTbl AssociatedDevice { get; set; }
        public virtual InstallationTbl ParentDevice { get; set; }
    }
}
