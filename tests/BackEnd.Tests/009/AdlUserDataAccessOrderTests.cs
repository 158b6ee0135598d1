using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ElraRa.DataAccess.ADLApiDA;
using ElraRa.DataAccess.User;
using ElraRa.Infrastructure.Enums.Sort;
using ElraRa.Infrastructure.Enums.User;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Users;
using Xunit;

namespace BackEnd.Tests.DataAccess
{
    /// <summary>
    /// The user list's sort keys: each later key only orders users that tie on the earlier ones.
    /// </summary>
    public class AdlUserDataAccessOrderTests
    {
        [Fact]
        public void LaterSortKeyBreaksTiesOfTheEarlierOne()
        {
            if (!IocManager.Instance.Container.Kernel.HasComponent(typeof(IUserItemsFilter)))
            {
                IocManager.Instance.RegisterType(typeof(IUserItemsFilter), typeof(UserItemsFilter));
            }

            var filter = new UserFilter();
            filter.OrderObj.Add(new Order { OrderBy = GetUserOrderByEnum.LastName, Direction = SortDirectionTypes.ASC });
            filter.OrderObj.Add(new Order { OrderBy = GetUserOrderByEnum.FirstName, Direction = SortDirectionTypes.ASC });
            var users = new List<UnionUsers>
            {
                new UnionUsers { CmsUserId = 1, FirstName = "Ann", LastName = "Zed" },
                new UnionUsers { CmsUserId = 2, FirstName = "Bob", LastName = "Abe" },
                new UnionUsers { CmsUserId = 3, FirstName = "Al", LastName = "Abe" },
            };

            var order = typeof(AdlUserDataAccess).GetMethod("GetUserResponsesOrder", BindingFlags.NonPublic | BindingFlags.Instance);
            var sorted = (IEnumerable<UnionUsers>)order.Invoke(new AdlUserDataAccess(null, null, null, null, null, null, null, null), new object[] { filter, users });

            Assert.Equal(new[] { 3, 2, 1 }, sorted.Select(u => u.CmsUserId));
        }
    }
}
