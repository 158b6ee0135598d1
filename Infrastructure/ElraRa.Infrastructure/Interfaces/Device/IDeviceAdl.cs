/*
 * Contract for a device record, used by the sign-in, association and registration types in this
 * code. It covers identifiers, label, type data, timestamps and attributes, plus links to other
 * devices through DeviceAssociations and RelatedDevice.
 */
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.PanelInformation;

namespace ElraRa.Infrastructure.Interfaces.Device
{
    public interface IDeviceAdl
    {
        int Id { get; set; }
        int DeviceId { get; set; }
        int DeviceFamily { get; set; }
        ActvtTypes ActivityType { get; set; }
        string Label { get; set; }
        string DeviceIdentifier { get; set; }
        string Serial { get; set; }
        bool IsCamera { get; set; }
        DateTime CreatedUtc { get; set; }
        DateTime UpdatedUtc { get; set; }
        AdlHardwareDeviceTypeEnum? HardwareType { get; set; }
        DEVICE_TYPE? BaseDeviceType { get; set; }
        DateTime RegistrationProcessStartUtc { get; set; }
        IPanelInformationRecordAttributeCollection DeviceAttributes { get; set; }
        /// <summary>
        /// Has no setter, so callers change associations on the list itself; DeviceAdl creates it
        /// empty.
        /// </summary>
        List<IDeviceAssociation> DeviceAssociations { get; }
        IDeviceAdl RelatedDevice { get; set; }
        /// <summary>
        /// DeviceAdl answers this by comparing RegistrationProcessStartUtc with default(DateTime),
        /// so DateTime.MinValue reads as not started.
        /// </summary>
        bool RegistrationProcessHasValue();
    }
}
