/*
 * A paging window given as Skip and Take counts for item lists.
 */
namespace ElraRa.Infrastructure.Interfaces;

public interface IItemsFilter
{
    int Skip { get; set; }
    int Take { get; set; }
}
