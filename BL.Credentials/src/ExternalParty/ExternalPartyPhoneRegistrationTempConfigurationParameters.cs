/*
 * An implementation of the configuration-parameters interface that defines no members of its own.
 */
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartyPhoneRegistrationTempConfigurationParameters :
        IExternalPartyPhoneRegistrationTempConfigurationParameters
    {
        public ExternalPartyPhoneRegistrationTempConfigurationParameters()
        { }
    }
}
