/*
 * Data access contract for Adl devices and the panels and mobile applications they are tied to. It
 * covers finding panels and devices by account, panel id, row id, serial number or mobile phone;
 * recording which notifications were sent for panel devices and mobile applications; storing
 * device status, production and panel information records; and managing mobile pairings, phone
 * numbers and tokens. Most members key on either an integer panel id or a panel account string.
 * Several are overloads that select the same kind of record by different keys, so a caller picks
 * the one matching the key it already holds.
 */
using ElraRa.Infrastructure.Enums.Adl;
using ElraRa.Infrastructure.Enums.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Device;
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.ExternalParties.Twilio;
using ElraRa.Infrastructure.Interfaces.AdlEventModel;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Interfaces.Users;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IDevicesDataManagerAdl
    {
        /// <summary>
        /// Takes the panel's account string; the overload further down takes the integer panel id
        /// instead.
        /// </summary>
        IDeviceNotifiedState GetDeviceNotifiedState(string panelAccount, int deviceId);
        void SetAlertSent(int panelId, int deviceNumber, EHCP_EVENT notificationEventType);
        /// <summary>
        /// Identifies the device by device number and panel id; the string overload below uses a
        /// device identifier instead. status defaults to an empty string and updatedTimeUtc to
        /// null.
        /// </summary>
        void SetPanelDeviceNotificationSent(int deviceNumber, int panelId, EHCP_EVENT notificationEventType, long sequence, string orignalMessage, string status = "", DateTime? updatedTimeUtc = null);
        /// <summary>
        /// Resolves a panel account string to the integer panel id that many other members take.
        /// </summary>
        int GetPanelId(string panelAccount);
        IDeviceWithRegistrationData GetDeviceWithRegistrationData(string serialNumber, AdlHardwareDeviceTypeEnum hardwareDeviceType);
        bool IsPanelSupportEpa(int panelId);
        string GetDeviceTypeFromActvtDevTbl(int deviceType);
        bool PanelHasCombinedBathRoom(int panelId);
        IMobileApplicationPushData GetMobileApplicationPushData(string applicationType, string deviceIdentifier);
        void SaveDeviceAssociations(string accountIdentifier, IDeviceAdl device);
        /// <summary>
        /// userId is optional and defaults to null, so the check can be run without a user.
        /// </summary>
        bool CheckDeviceSerialExists(string serialNumber, AdlHardwareDeviceTypeEnum hardwareDeviceType, int? userId = default);
        void SetPanelDeviceNotificationSent(string deviceIdentifier, EHCP_EVENT notificationEventType, long sequence, string orignalMessage, string status = "", DateTime? updatedTimeUtc = null);
        /// <summary>
        /// Mobile application counterpart of the identifier form of SetPanelDeviceNotificationSent,
        /// with the same defaulted status but no updated time parameter.
        /// </summary>
        void SetMobileApplicationNotificationSent(string deviceIdentifier, EHCP_EVENT notificationEventType, long sequence, string orignalMessage, string status = "");
        /// <summary>
        /// Unlike the setters, which take an EHCP_EVENT, the two last-row getters take the event
        /// type as an integer id.
        /// </summary>
        DeviceNotifiedStateEventData GetLastMobileApplicationNotifiedRow(string deviceIdentifier, int eventTypeId);
        DeviceNotifiedStateEventData GetLastPanelDeviceNotifiedRow(string deviceIdentifier, int eventTypeId);
        /// <summary>
        /// Takes a list of notification state row ids and a single nullable alert time.
        /// </summary>
        void SetPairedDeviceOnlineState(List<int> panelDeviceNotificationStateIds, DateTime? alertSentTime);
        void AddDeviceStatusListFromAlertMessage(IAlertMsg alert);
        /// <summary>
        /// devRoomId is optional and defaults to null.
        /// </summary>
        void UpdateDeviceErrorHndlerId(int panelId, int errorHndlerId, int? devRoomId = default);
        int GetPanelIdByErrorHandlerId(int errorHandlerId);
        int GetDeviceIdByDeviceIdentifier(string deviceIdentifier);
        IDeviceAdl GetDeviceByRowId(string rowId);
        /// <summary>
        /// Same row id lookup as the overload above, narrowed by a panel id.
        /// </summary>
        IDeviceAdl GetDeviceByRowId(string rowId, int panelId);
        string GetUserMobileAppByDeviceId(IDeviceAdl device);
        IDeviceAdl GetDeviceByUserMobileApp(int userId, string MobileId);
        IDeviceAdl GetDevicePairedByByMobilePhone(MobilePhoneNumberDto mobilePhone);
        IDeviceNotifiedState GetDeviceNotifiedState(int panelId, int deviceId);
        /// <summary>
        /// Selects push data by application type and push type across panels with ids from
        /// startPanelId to endPanelId.
        /// </summary>
        List<IMobileApplicationPushData> GetMobileApplicationsPushData(string applicationType, PushTypes pushType, int startPanelId, int endPanelId);
        List<IMobileApplicationPushDataWithUserData> GetMobileApplicationsPushDataWithUsersForPanel(int panelId);
        string GetMobileApplicationPhoneNumberByMobileId(string mobileDeviceId);
        List<IDeviceMobilePairing> GetMobilePairingsForAccount(string account);
        /// <summary>
        /// Overloaded by user id and, below, by account number.
        /// </summary>
        List<string> GetMobilePhoneNumbersInLocalFormat(int userId);
        List<string> GetMobilePhoneNumbersInLocalFormat(string accountNumber);
        /// <summary>
        /// Stores a device status list together with the raw message, the panel's UTC time and the
        /// panel account.
        /// </summary>
        void SaveDevicesStatusInformation(IEHCP_DEVICES_STATUS_INFO_IT3 statusList, string originalMessage, DateTime panelUtcTime, string panelAccount);
        List<IDeviceMobilePairing> GetMobilePairings(int panelId);
        /// <summary>
        /// Production details for a device found by panel account and serial number.
        /// </summary>
        void UpdateProductionInformation(string panelAccount, string serialNumber, int pcbRevision, string bomRevision, SupportIndicators supportIndicators, int radioFrequency, int productionLine, int productionWeek, int productionYear);
        void UnpairAndDeleteDevice(string account, IDeviceAdl device);
        void SavePanelInformationRecords(IPanelInformationRecords panelInformationRecords);
        /// <summary>
        /// Saves mobile application data together with an installation device id, a pairing to
        /// unpair and a phone number.
        /// </summary>
        void SaveMobileApplicationData(IMobileApplicationPushData mobileApplicationData, int installationDeviceId, IDeviceMobilePairing deviceToBeUnPaired, MobilePhoneNumberDto mobilePhoneNumber);
        IDeviceAdl GetDeviceByPanelDeviceNumberFamily(int panelId, int deviceFamily, int deviceNumber);
        /// <summary>
        /// Nullable unsigned id, so a panel may have no current information record.
        /// </summary>
        uint? GetCurrentPanelInformationRecordId(int panelId);
        bool IsPanelSupportDeviceSync(int panelId);
        bool IsPanelSupportDeviceSyncByUserId(int userId);
        void RemoveDeviceSessionToken(int deviceInstallationId);
        void SetDeviceLabel(string deviceIdentifier, string deviceLabel);
        void SaveDevicesLabels(List<IDeviceAdl> devicesToUpdate);
        void SaveDeviceState(IDeviceState deviceState);
        /// <summary>
        /// userId is optional and defaults to null.
        /// </summary>
        bool IsMobilePhoneRegistered(MobilePhoneNumberDto mobile, int? userId = null);
        void SaveTokenDetails(TokenDetails tokenDetails, IBaseAdlUser user);
        string ValidateMobileAndTokenForAccountAndGetPhoneNumber(string account, string token, string callSid);
        void SaveDeviceAttributeData(int panelId, int deviceFamily, int deviceNumber, PanelInformationRecordAttributeTypeEnum attributeType, string attributeValue);
        void UpdateMobileApplicationDetails(MobilePhoneNumberDto mobilePhoneNumber, IBaseAdlUser user);
        string GetMobileApplicationIdForUserId(int userId);
        string GetAccountNumberByDevice(int pairedDeviceId);
        string GetAccountNumberByMobilePhone(MobilePhoneNumberDto mobilePhone);
        MobilePhoneNumberDto GetMobilePhoneNumber(int userId);
        bool IsCallSidExist(string parentCallSid);
        string GetPairedDeviceIdentifierByMobilePhoneNumber(MobilePhoneNumberDto mobilePhoneNumber, string account);
    }
}
