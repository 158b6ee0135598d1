/*
 * Sign-in providers; ADL aliases Adl, so both names parse to value 2, and AdlJpms continues at 3.
 */
namespace ElraRa.Infrastructure.Enums.ExternalParty
{
    public enum AuthenticationProviderTypesEnum
    {
        Unspecified,
        Default,
        Adl,
        ADL = Adl,
        AdlJpms,
        BralatraSfdc,
        IxbeNex,
        EvnoliaMoH,
        Device,
        Registration,
        PhoneRegistrationTemp
    }
}
