/*
 * Carries the inputs of a paired-device sign-in: the account, the hardware device's serial number,
 * type and identifier, and the client application type with its own device identifier.
 */
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.WithDevice
{
    public class ExternalPartyCredentialsHandlerInputParametersWithDeviceDto
    {
        public string Account { get; set; }
        public string SerialNumber { get; set; }
        public AdlHardwareDeviceTypeEnum DeviceType { get; set; }
        public string DeviceIdentifier { get; set; }
        public string ClientApplicationType { get; set; }
        public string ClientDeviceIdentifier { get; set; }
    }
}
