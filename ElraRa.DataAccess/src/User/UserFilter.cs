/*
 * Holds the search, paging and sorting criteria for user queries. The constructor resolves its
 * paging object from IocManager, so the container must be able to resolve IUserItemsFilter before
 * any instance is created. The role, caregiver and order lists start empty, while
 * ServicePackagesFilter and panelTypeFilter start null.
 */
namespace ElraRa.DataAccess.User
{
    using System.Collections.Generic;
    using ElraRa.Infrastructure.Infrastructure.Ioc;
    using ElraRa.Infrastructure.Enums;
    using ElraRa.Infrastructure.Interfaces.Users;

    public class UserFilter : IUserFilter
    {
        public UserFilter()
        {

            // Resolve throws or misbehaves here if IUserItemsFilter has not been registered.
            this.Filter = IocManager.Instance.Resolve<IUserItemsFilter>();
            this.OrderObj = new List<IOrder>();

            this.UserTypesFilter = new List<AdlUserRolesEnum>();
            this.CareGiverTypeFilter = new List<CareGiverType>();
        }

        public string Email { get; set; }

        public IList<AdlUserRolesEnum> UserTypesFilter { get; set; }

        public IList<CareGiverType> CareGiverTypeFilter { get; set; }

        public int? UserId { get; set; }

        public string Name { get; set; }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string IdentificationNumber { get; set; }

        public string PhoneNumber { get; set; }

        public string MobileNumber { get; set; }

        public string AccountNumber { get; set; }

        public string ServiceProviderAccountNumber { get; set; }

        public bool EnableActiveService { get; set; }

        /// <summary>
        /// Null by default, unlike the lists set up in the constructor.
        /// </summary>
        public List<string> ServicePackagesFilter { get; set; }

        public IUserItemsFilter Filter { get; set; }

        public List<IOrder> OrderObj { get; set; }

        public int Vendor { get; set; }

        public int? ServiceType { get; set; }
        /// <summary>
        /// Also null by default, so callers must check it before reading.
        /// </summary>
        public List<PanelDeviceTypes> panelTypeFilter { get; set; }
    }
}
