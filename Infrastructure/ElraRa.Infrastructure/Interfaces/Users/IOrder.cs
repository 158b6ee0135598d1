/*
 * One sort instruction: the user field to order by and the direction.
 */
using ElraRa.Infrastructure.Enums.Sort;
using ElraRa.Infrastructure.Enums.User;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IOrder
    {
        GetUserOrderByEnum OrderBy { get; set; }
        SortDirectionTypes Direction { get; set; }
    }
}
