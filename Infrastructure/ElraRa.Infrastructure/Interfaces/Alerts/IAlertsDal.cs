/*
 * Data-access contract for alerts. It saves manual alerts, adds new alerts with optional
 * attributes, closes events, reads and updates attributes by raw id or by alert id, and sets user
 * notification status.
 */
using ElraRa.Infrastructure.Entites.Alerts;
using ElraRa.Infrastructure.Entites.TimeZone;
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Alerts;

public interface IAlertsDal
{
    void SaveManualAlert(int panelId, ManualAlertType alertType, string alertText, AlertStates alertState, string param1, string param2, int installId, IAlertMsg alertMsg);
    CloseEventsFilterValidatorResults CloseEvents(int accountNumber, CloseEventsFilterParametersDto parametersDto, string closingUser, string overrideUser, TimeInfo panelTimeInfo);
    /// <summary>
    /// Returns one attribute collection per alert message id, keyed by that id.
    /// </summary>
    Dictionary<int, IAlertAttributeCollection> AlertGetAttributes(int[] alertMesssageIds);
    string GetAlertInfoStringFromActvtAlrtStsTbl(int alertId);
    /// <summary>
    /// Returns an int. The trailing ruleId, attribute collection and base device type are optional
    /// and default to 0, null and null. Panel and server times are passed in both local and UTC
    /// form.
    /// </summary>
    int AddNewAlert(int iCpId, eAlertGroupType eAlrtGroupType, int alertState, DateTime alerttDateTime, string sAlrtInfo, string alertMessage, int alertId, int subStsId, string sPrm1, string sPrm2, string sPrm3, EHCP_EVENT? ehcpEvent, DateTime panelUtcTime, DateTime panelTime, DateTime serverTime, DateTime serverUtcTime, Guid alertRawId, E_AlertType eAlrtSubType, int ruleId = 0, IAlertAttributeCollection alertAttributeCollection = null, DEVICE_TYPE? baseDeviceType = null);
    void SetNotificationsStatus(int userId, List<UserNotificationStatus> userNotifications);
    void SetAllNotificationsStatus(int userId, DateTime? timestampOlderThan, int? notificationIdOlderThan, UserNotificationStatusTypes status);
    IUserNotification GetLastNotification(int userId);
    /// <summary>
    /// Both lookups return the same shape: this one searches by the alert raw Guid, the next one by
    /// an alert status id.
    /// </summary>
    IExistingAlertAttributes GetExistingAlertMsgByRawId(Guid eventId);
    IExistingAlertAttributes GetExistingAlertMsgByAlertId(int alertStatusId);
    bool UpdateLocationAttributes(Guid alertRawId, IAlertAttributeCollection alertAttributes);
    int GetIdFromActvtAlrtStsTblWithAlrtHndlrIdHasValue(int panelId, int alertStstus);
}
