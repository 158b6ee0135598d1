/*
 * The kinds of client that can attach extra data to an acceptance; there is one.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public enum PolicyAcceptanceClientTypeEnum
    {
        MobileApplication
    }
}
