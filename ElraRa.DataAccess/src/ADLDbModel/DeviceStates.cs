using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Represents a state value of an installed device.
    /// </summary>
    public class DeviceStates
    {
        public int Id { get; set; }
        /// <summary>
        /// Required link to the device. The state is kept as key/value strings.
        /// </summary>
        public int DeviceId { get; set; }
        public string StateKey { get; set; }
        public string Value { get; set; }
        /// <summary>
        /// Both timestamps are non-nullable, so they hold DateTime.MinValue unless they are set.
        /// </summary>
        public DateTime UpdatedUtc { get; set; }
        public DateTime CreatedUtc { get; set; }

        public virtual InstallationTbl Device { get; set; }
    }
}
