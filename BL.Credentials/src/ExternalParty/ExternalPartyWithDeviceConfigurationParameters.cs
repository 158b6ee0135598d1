using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty;
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.WithDevice;

namespace BL.Credentials.ExternalParty
{
    /// <summary>
    /// This class implement external party configuration parameters with device interface
    /// </summary>
    public class ExternalPartyWithDeviceConfigurationParameters : IExternalPartyWithDeviceConfigurationParameters
    {

    }
}
