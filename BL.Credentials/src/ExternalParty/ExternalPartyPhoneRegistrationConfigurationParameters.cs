/*
 * Implements the phone registration configuration parameters interface while declaring no members
 * itself.
 */
using ElraRa.Infrastructure.Interfaces.Credentials.ExternalParty.PhoneRegistration;

namespace BL.Credentials.ExternalParty
{
    public class ExternalPartyPhoneRegistrationConfigurationParameters :
        IExternalPartyPhoneRegistrationConfigurationParameters
    {
    }
}
