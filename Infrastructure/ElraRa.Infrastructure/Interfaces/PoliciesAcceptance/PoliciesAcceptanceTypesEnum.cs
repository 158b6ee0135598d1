/*
 * The two kinds of policy a user accepts. ToDataBaseString stores their member names as text, so
 * renaming a member changes the stored values.
 */
namespace ElraRa.Infrastructure.Interfaces.PoliciesAcceptance
{
    public enum PoliciesAcceptanceTypesEnum
    {
        Eula,
        UserCookie
    }
}
