using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents a key / value attribute of an installed device.
    /// </summary>
    public class DeviceAttributes
    {
        /// <summary>
        /// A Guid key. Nothing here stops the same key from repeating for one device.
        /// </summary>
        public Guid Id { get; set; }
        public int DeviceId { get; set; }
        public string AttributeKey { get; set; }
        /// <summary>
        /// The value is stored as a string whatever the attribute type, so callers must parse it.
        /// </summary>
        public string AttributeValue { get; set; }

        public virtual InstallationTbl InstallationTbl { get; set; }
    }
}
