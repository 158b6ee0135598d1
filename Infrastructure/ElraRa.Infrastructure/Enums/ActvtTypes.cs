/*
 * Activity device types; NotDefined (0) is ToActvtTypes' fallback for unmatched names.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum ActvtTypes
    {
        NotDefined,
    }
}
