/*
 * The user data that GetUserNotificationDbDataDto returns for an account: the vendor, the resident
 * user and a list of languages.
 */
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;

namespace ElraRa.Infrastructure.Interfaces.Notification;


public class UserNotificationDbDataDto
{
    public IVendor Vendor { get; set; }

    public IResidentAdlUser Resident { get; set; }

    public List<ILanguage> Languages { get; set; }
}
