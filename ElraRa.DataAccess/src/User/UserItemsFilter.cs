/*
 * Holds paging values; both Take and Skip default to 0.
 */
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.DataAccess.User
{
    public class UserItemsFilter : IUserItemsFilter
    {
        public int Take { get; set; }

        public int Skip { get; set; }
    }
}
