/*
 * Paging window; for example, Skip 20 with Take 10 gives items 21 to 30.
 */
namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IUserItemsFilter
    {
        int Take { get; set; }
        int Skip { get; set; }
    }
}
