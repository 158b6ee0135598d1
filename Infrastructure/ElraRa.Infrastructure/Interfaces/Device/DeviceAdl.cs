/*
 * Mutable IDeviceAdl record of one device: ids, family, activity type, label, identifiers,
 * timestamps, hardware and base types, attributes, associated devices and one related device.
 * RegistrationProcessHasValue is its only logic.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.PanelInformation;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public class DeviceAdl : IDeviceAdl
    {
        public int Id { get; set; }
        public int DeviceId { get; set; }
        public int DeviceFamily { get; set; }
        public ActvtTypes ActivityType { get; set; }
        public string Label { get; set; }
        public string DeviceIdentifier { get; set; }
        public string Serial { get; set; }
        public bool IsCamera { get; set; }
        public DateTime CreatedUtc { get; set; }
        public DateTime UpdatedUtc { get; set; }
        /// <summary>
        /// Nullable, so null means the type is unset; RegistrationProcessStartUtc has no such null
        /// and marks unset with its default value instead.
        /// </summary>
        public AdlHardwareDeviceTypeEnum? HardwareType { get; set; }
        public DEVICE_TYPE? BaseDeviceType { get; set; }
        public DateTime RegistrationProcessStartUtc { get; set; }
        public IPanelInformationRecordAttributeCollection DeviceAttributes { get; set; }
        /// <summary>
        /// Getter-only and created empty, so it is never null and each instance owns its own list;
        /// callers add associations to it rather than replacing it.
        /// </summary>
        public List<IDeviceAssociation> DeviceAssociations { get; } = new List<IDeviceAssociation>();
        public IDeviceAdl RelatedDevice { get; set; }

        /// <summary>
        /// True once a registration (pairing) start time has been set.
        /// </summary>
        public bool RegistrationProcessHasValue() => RegistrationProcessStartUtc != default;
    }
}
