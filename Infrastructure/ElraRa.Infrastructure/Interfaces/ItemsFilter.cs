/*
 * A plain settable implementation of IItemsFilter's Skip and Take counts.
 */
namespace ElraRa.Infrastructure.Interfaces
{
    public class ItemsFilter : IItemsFilter
    {
        public int Skip { get; set; }
        public int Take { get; set; }
    }
}
