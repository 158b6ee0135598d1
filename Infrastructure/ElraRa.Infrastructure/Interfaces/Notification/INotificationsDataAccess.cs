/*
 * Push notification storage and lookup. It stores a user's push token with device details, removes
 * tokens and sets per-token delays. It reads the destinations and languages for a panel's message,
 * a user's notification data by account, and a panel's last location, family or pro, for a given
 * CultureInfo.
 */
using ElraRa.Infrastructure.Enums;
using System.Globalization;

namespace ElraRa.Infrastructure.Interfaces.Notification;

public interface INotificationsDataAccess
{
    void SetPushToken(int userId, PushNotificationDataDto pushNotificationData, ContextMetaDataDto deviceMetaData);
    void RemoveTokens(List<string> tokensToRemove);
    void SetTokensDelay(Dictionary<string, int> tokensDelay);
    Dictionary<string, List<string>> GetDestinationAndLanguagesForNotification(int panelId, MessageTypesEnum messageType, int alertPreferencesType);
    UserNotificationDbDataDto GetUserNotificationDbDataDto(string account);
    string GetLastLocationFamily(int panelId, CultureInfo cultureInfo);
    string GetLastLocationPro(int panelId, CultureInfo cultureInfo);
}
