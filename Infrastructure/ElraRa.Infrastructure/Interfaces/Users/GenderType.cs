/*
 * Two genders, Male 0 and Female 1; a non-nullable default reads as Male.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public enum GenderType
    {
        Male,
        Female
    }
}
