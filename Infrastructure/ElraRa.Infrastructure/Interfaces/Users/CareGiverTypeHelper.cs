/*
 * Lists every CareGiverType value, None included, in ascending numeric order.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public static class CareGiverTypeHelper
    {
        public static IEnumerable<CareGiverType> GetAllValues() => Enum.GetValues<CareGiverType>();
    }
}
