/*
 * Gender values; Undefined is 0, the default of an unset field.
 */
namespace ElraRa.Infrastructure.Enums.User
{
    public enum Gender
    {
        Undefined,
        Male,
        Female
    }
}
