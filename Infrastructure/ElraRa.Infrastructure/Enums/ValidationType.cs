/*
 * Validation outcomes; NotAuthorized is 0, so an unset value means not authorized.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum ValidationType
    {
        NotAuthorized,
        Valid
    }
}
