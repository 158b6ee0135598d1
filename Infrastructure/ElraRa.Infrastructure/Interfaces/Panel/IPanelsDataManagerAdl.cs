using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.TimeZone;
using LORRITOR.Zeus.Core.Model.Enums;

namespace ElraRa.Infrastructure.Interfaces.Panel
{
    public interface IPanelsDataManagerAdl
    {
        string GetPanelAccountByCpId(int cpid);
        int? GetPanelIdByAccountIdentifier(string account);
        string GetAccountNumberByResident(int residentId);
        string GetPanelPhoneNumber(int accountIdAsInt);
        bool CanPanelReceiveCommand(int panelId);
        bool GetPanelCurrentOnlineState(string account);
        int? GetPanelPushConfigSetId(int panelId);
        int? GetPanelPushConfigState(int panelId, int stateValue);
        int? GetPanelCurrentPushConfigState(int panelId);
        int? GetPanelPushConfigLatestSet(string accountIdentifier);
        bool SetPanelPushConfigState(int panelId, IEnumerable<int?> notInStates, int newState, DateTime newStartTime);
        bool UpdatePanelPushConfigRetry(int panelId, IEnumerable<int?> notInStates, DateTime? newStartTime);
        void AddPanelNewPushConfigState(int panelId, bool byPass, int configSetId, int currentState, DateTime startTime);
        void SetExpiredBulkPanelPushConfigState(int minPanelId, int maxPanelId, PanelServicePackages panelServicePackage);
        void RecoverBulkPanelPushConfigState(int minPanelId, int maxPanelId, PanelServicePackages panelServicePackage);
        void PanelPushConfigCloseOlderSets(string accountIdentifier);
        List<IUpdatePanelTask> GetPanelTasks(int minId, int maxId, PanelServicePackages panelServicePackage);
        List<IPanelListBulkGroup> GetPanelsGroups(int panelBulkSize);
        List<IActivityProcessPanelListBulkGroup> GetPanelsGroupsForActivityProcess(int processId, int bulk);
        List<IPushConfigurationTaskPanelListBulkGroup> GetPanelsGroupsForJobProcess(string processName, int bulk);
        IActivityProcessJobCollection GetActivityProcessJobsInProgress();
        void UpdatePanelActivityProcessJobFinished(int processId, Guid taskId);
        bool PanelActivityProcessCheckAllJobsDoneByProcId(int processId);
        bool PanelProcessCheckAllJobsDone(string processName);
        void PanelProcessCallStoreProcedure(string spName);
        bool CheckIfRoomExistsForActivityType(int panelId, int activityType, int roomId);
        ICorePanelInformation GetPanelHardwareServicePackageId(string accountNumber);
        bool CheckDeviceTypeMatchControlPanelServicePackageId(string accountNumber, int controlPanelServicePackageId);
        bool CheckDeviceTypeMatchControlPanelServicePackageId(int deviceType, int controlPanelServicePackageId);
        IPanelConfigurationCommunicationModule GetPanelCommunicationModules(string account);
        IDictionary<string, IList<IInstallationAccountWithStatus>> GetUserAccounts(int userId, IEnumerable<CareGiverType> careGiverTypes);
        IInstallationAccount GetResidentAccount(int userId);
        IInstallationAccount GetUserAccount(string accountNumber);
        bool HasMasterCaregiverPrivileges(IAdlSessionUser user, string accountNumber);
        void UpdateAccountInformation(IAdlSessionUser user, IInstallationAccount account, int? newTimeZoneId, PanelSupportedFeaturesDto supportedFeatures, IBaseAdlUser loggedUser);
        void UpdateAccountEmergencyPhoneModifications(string panelAccount, bool allowEmergencyPhoneModifications);
        PanelTimeZoneSettingConfiguration GetPanelTimeZoneSettingConfiguration(string panelAccountNumber, int? panelId, string timeZone);
        void SetResidentTimeZone(string accountNumber, int newTimeZoneId);
        ResponseCode DeleteAccount(string account, int vendor);
        IPanelsDetailsSearchResult PanelsDetailsSearch(IPanelSearchFilter filters);
        List<IPanelCommandType> CommandsDetailsList(Guid? guid);
        IPanelInformationValidationSchemaType GetPanelConfigurationInformation(IConfigurationInformationFilter filters);
    }
}
