/*
 * Additional acceptance data that carries a settable mobile application identifier.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public interface IPolicyAcceptanceDataAdditionalDataMobileApplication : IPolicyAcceptanceDataAdditionalData
    {
        string MobileApplicationIdentifier { get; set; }
    }
}
