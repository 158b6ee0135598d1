/*
 * The enum declares no named members, so a value is either the default 0 or a cast integer.
 */
namespace ElraRa.Infrastructure.Interfaces.Users;

public enum UserNotificationStatusTypes
{
}
