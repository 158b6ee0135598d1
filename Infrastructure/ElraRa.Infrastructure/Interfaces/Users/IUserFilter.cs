/*
 * Search criteria for listing users: text fields to match, an optional user id, a role list and a
 * vendor id. It also holds paging through Filter and a list of IOrder sort instructions in
 * OrderObj.
 */
using System.Collections.Generic;

namespace ElraRa.Infrastructure.Interfaces.Users
{
    public interface IUserFilter
    {
        string Email { get; set; }
        IList<AdlUserRolesEnum> UserTypesFilter { get; set; }
        int? UserId { get; set; }
        string Name { get; set; }
        string UserName { get; set; }
        string FirstName { get; set; }
        string LastName { get; set; }
        string IdentificationNumber { get; set; }
        string PhoneNumber { get; set; }
        string MobileNumber { get; set; }
        string ServiceProviderAccountNumber { get; set; }
        IUserItemsFilter Filter { get; set; }
        List<IOrder> OrderObj { get; set; }
        int Vendor { get; set; }
    }
}
