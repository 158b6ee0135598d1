/*
 * Kinds of affiliated dispatcher; Unknown is the default value.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated
{
    public enum AffiliatedRequestDispatcherTypes
    {
        Unknown,
        DispatcherTypeAccount
    }
}
