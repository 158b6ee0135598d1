/*
 * User list sort keys valued Id (0) to UserName (8) by declaration order.
 */
namespace ElraRa.Infrastructure.Enums.User
{
    public enum GetUserOrderByEnum
    {
        Id,
        FirstName,
        LastName,
        accountNumber,
        Email,
        GeneralId,
        MobileNum,
        PhoneAtHome,
        UserName
    }
}
