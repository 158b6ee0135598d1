/*
 * Describes one sort key for user queries as a GetUserOrderByEnum field paired with a
 * SortDirectionTypes direction.
 */
namespace ElraRa.DataAccess.User
{
    using ElraRa.Infrastructure.Enums.Sort;
    using ElraRa.Infrastructure.Enums.User;
    using ElraRa.Infrastructure.Interfaces.Users;

    public class Order : IOrder
    {
        public GetUserOrderByEnum OrderBy { get; set; }

        public SortDirectionTypes Direction { get; set; }
    }
}
