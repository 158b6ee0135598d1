/*
 * Four character groups: numbers, lowercase, uppercase and special characters.
 */
namespace ElraRa.Infrastructure.Interfaces.PasswordPolicy
{
    public enum PasswordPolicyCharGroupsEnum
    {
        Number,
        Lowercase,
        Uppercase,
        SpecialChar
    }
}
