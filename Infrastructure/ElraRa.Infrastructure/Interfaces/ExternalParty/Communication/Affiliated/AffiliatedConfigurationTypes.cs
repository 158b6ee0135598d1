/*
 * Names the affiliated configuration entries; AffiliatedConfigurationTypesExt.ParseFromString maps
 * text to them and ignores case.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;

public enum AffiliatedConfigurationTypes
{
    AlarmEvent,
    SetAccount,
    GetAccount,
    DeleteAccount,
    DeactivateAccount,
    ActivateAccount,
    CreateAccount,
    AlarmToken,
    CustomerToken,
}
