/*
 * Names the keys stored with a policy acceptance; the only member is the mobile application
 * identifier.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public enum EulaAcceptanceParameterTypesEnum
    {
        MobileApplicationIdentifier
    }
}
