/*
 * Sort direction enum; ASC is the only member, valued 0.
 */
namespace ElraRa.Infrastructure.Enums.Sort
{
    public enum SortDirectionTypes
    {
        ASC
    }
}
