/*
 * Panel data operations: lookups by panel id, serial number, user or e-mail; updates to names,
 * time zones, connection times, service plans, suspension and configurations; panel creation,
 * registration by serial and removal. Results come back as entity types, id lists, plain values or
 * raw DataTables.
 */
using ElraRa.Infrastructure.Entites;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.ServicePackages;
using System.Data;

namespace ElraRa.Infrastructure.Panels
{
    public interface IPanelsDataManager
    {
        bool IsPanelAlive(int panelId);
        bool DoesPanelExist(string panelSerialNumber);
        bool DoesPanelHaveUsers(string panelSerial);
        int GetNumberOfMasterUsersByPanel(int panelId);
        /// <summary>
        /// Returns an int array, not a bool, so its answer lies in the array's elements rather than
        /// in a true or false.
        /// </summary>
        int[] DoesPanelExistOrRegistered(string panelSerialNumber);
        /// <summary>
        /// Returns a raw DataTable, so callers depend on the column layout the implementation
        /// produces.
        /// </summary>
        DataTable PanelRegistrationValidationData(string panelSerialNumber);
        PanelInfo GetPanelInfoBySerial(string cpSerial);
        PanelInfo GetPanelInfoById(int panelId);
        LORRITOR.Bumblebee.Events.ProtocolType GetPanelProtocolCode(int panelId);
        LORRITOR.Bumblebee.Events.ProtocolType GetPanelProtocolByUserEmail(string email);
        IList<int> GetPanelIdList();
        IList<PanelsBlacklist> GetPanelBlackList();
        IList<UserPanelInfo> GetPanelInfoByUserEmail(string email);
        bool CheckPanelConnection(UserData userData);
        CmsPanelInfo GetCmsPanelInfo(int panelId);
        /// <summary>
        /// Takes back-office credentials and a BackOfficeSecurityCheck; activePeriod is optional
        /// and defaults to null.
        /// </summary>
        IList<CmsPanelInfo> GetValidatedActivePanels(string email, string password, BackOfficeSecurityCheck backOfficeSecurityCheck, int? activePeriod = null);
        string GetXmlDataMapForPanelId(int panelId);
        UserPanel GetUserPanel(int userId);
        string GetTimeZone(int panelId);
        bool DoesPanelSupportStun(int panelId);
        Dictionary<Panel, NotificationProfile> GetPanelsByUser(int userId);
        void ReocrdLogActivity(int panelId, int newValue);
        void UpdatePanelLastConnectionTime(int panelId);
        void SetTimeZone(int panelId, int timeZoneId);
        /// <summary>
        /// dtmfCode is a short here, while AddNewPanel and ModifyPanel take an int, so larger codes
        /// cannot pass through this method.
        /// </summary>
        void UpdatePanelInformation(int panelId, short dtmfCode, string gsmSimNumberData, string gsmSimNumberVoice, string pstnNumber);
        void UpdatePanelInstallationSiteId(int panelId, int installationSiteId);
        void UpdatePanelName(int panelId, string name);
        void SetUnPanic(int panelId, int panelUserId);
        void ErasePanelData(int panelId);
        /// <summary>
        /// Keyed by serial number and returns an int; the protocol and panel type use fully
        /// qualified external types, not this project's enums.
        /// </summary>
        int AddOrUpdatePanelBySerialNumber(string serialNumber, LORRITOR.Bumblebee.Events.ProtocolType panelProtocolId, LORRITOR.Bumblebee.Common.Types.PanelType panelType);
        /// <summary>
        /// Returns nothing, unlike ModifyPanel, and takes the account as an int; serialNumber is
        /// the only optional argument and defaults to null.
        /// </summary>
        void AddNewPanel(int panelAccount, int panelType, int dtmfCode, string gsmDataPhoneNumber, string gsmVoicePhoneNumber, string pstnPhoneNumber, bool isStunEnabled, string backofficeEmail, string backofficePassword, string serialNumber = null);
        /// <summary>
        /// isStunEnabled is nullable here but a plain bool in AddNewPanel, so a modification can
        /// leave it unset.
        /// </summary>
        int ModifyPanel(int panelAccount, int dtmfCode, string gsmDataPhoneNumber, string gsmVoicePhoneNumber, string pstnPhoneNumber, bool? isStunEnabled, string backofficeEmail, string backofficePassword);
        PanelSettings GetSettings(int panelId);
        void SetDefaultPanel(string userName, int panelId);
        /// <summary>
        /// Requires both the panel id and its serial number.
        /// </summary>
        void DeletePanelAccount(int panelId, string serialNumber);
        void SetAccountPlan(int panelId, int planId);
        PanelServicePackage GetAccountPlan(int panelId);
        List<PanelServicePackageBase> GetAvailableAccountPlans(int panelId);
        /// <summary>
        /// Both history queries take a panel group id, not a panel id, plus filter parameters, and
        /// return raw DataTables.
        /// </summary>
        DataTable GetAccountPlansHistoryDays(int panelGroupId, ServicePackageHistoryFilterParameters filterParameters);
        DataTable GetAccountPlansHistoryDates(int panelGroupId, ServicePackageHistoryFilterParameters filterParameters);
        PanelServicePackage GetAccountPlanById(int panelId, int planId);
        void SetSuspendStatus(int panelId, bool isSuspended);
        PanelSuspendList GetPanelSuspendStatus(int panelId);
        void SetPanelConfigurations(int panelId, PanelConfigurationCollection panelConfigurations);
        PanelConfigurationCollection GetPanelConfigurations(int panelId);
        IList<PanelCapability> GetPanelCapabilities(int panelId);
        /// <summary>
        /// Takes a device subscription id rather than a panel id.
        /// </summary>
        void RemoveUnavailablePushToken(string expiredDeviceSubscriptionId);
    }
}
