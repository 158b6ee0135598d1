using BackEndHost;
using ElraRa.DataAccess;
using ElraRa.DataAccess.ADL;
using ElraRa.DataAccess.ADLApiDA;
using ElraRa.DataAccess.ADLHelpers;
using ElraRa.DataAccess.BatchFileManagement;
using ElraRa.DataAccess.Maintenance;
using ElraRa.DataAccess.TimeZone;
using ElraRa.DataAccess.TimerJobDA;
using ElraRa.Infrastructure.Caching;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.DataAccess;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.Interfaces.Helpers;
using ElraRa.Infrastructure.Interfaces.Maintenance;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Resources;
using ElraRa.Infrastructure.Interfaces.ServerCommands;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.TimeZone;
using ElraRa.Infrastructure.Interfaces.Timer;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.ServicePackages;
using ElraRa.Infrastructure.States;
using ElraRa.Infrastructure.SystemParameters;
using Xunit;

namespace BackEnd.Tests.DataAccess
{
    /// <summary>
    /// After the Host's registrations, each data-access interface the parts resolve (by IocManager or by constructor)
    /// gives its 009 class, built by Windsor with its dependencies and no server.
    /// </summary>
    public class DataAccessRegistrationTests
    {
        private static readonly (Type Service, Type Implementation)[] Resolved =
        {
            (typeof(IAccountsDataAccess), typeof(AccountsDataAccess)),
            (typeof(IAdlAssociateUserToAccountValidator), typeof(AdlAssociateUserToAccountValidator)),
            (typeof(IADLUserDataAccess), typeof(AdlUserDataAccess)),
            (typeof(IAffiliatedConfigurationDataAccess), typeof(AffiliatedConfigurationDataAccess)),
            (typeof(IAlertPreferencesDefaultsDal), typeof(AlertPreferencesDefaultsDal)),
            (typeof(IBatchFileManager), typeof(BatchFileManager)),
            (typeof(IConfigurationPoliciesDataAccess), typeof(ConfigurationPoliciesDataAccess)),
            (typeof(IDateTimeProviderDataAccess), typeof(DateTimeProviderDataAccess)),
            (typeof(IDateTimeProvider), typeof(DateTimeService)),
            (typeof(IDevicesDataManagerAdl), typeof(DevicesDataManagerAdl)),
            (typeof(IMaintenanceManager), typeof(MaintenanceManager)),
            (typeof(INotificationPreferencesDal), typeof(NotificationPreferencesDal)),
            (typeof(IPanelCommandsConfigurationDataAccess), typeof(PanelCommandsConfigurationDataAccess)),
            (typeof(IPanelConfigSetDataAccess), typeof(PanelConfigSetDataAccess)),
            (typeof(IPanelEndPointDataAccess), typeof(PanelsEndPointDataAccess)),
            (typeof(IPanelsDataManagerAdl), typeof(PanelsDataManagerAdl)),
            (typeof(IResourceLocalizedDataAccess), typeof(ResourceLocalizedDataAccess)),
            (typeof(IServerCommandsDataAccess), typeof(ServerCommandsDataAccess)),
            (typeof(IServicePackageDataAccess), typeof(ServicePackageDataAccess)),
            (typeof(IStatesDataManager), typeof(StateDataAccess)),
            (typeof(ISystemParametersDataManager), typeof(SystemParametersDataAccess)),
            (typeof(ITimeZoneServiceDataAccess), typeof(TimeZoneServiceDataAccess)),
            (typeof(ITimerJobDataAccess), typeof(TimerJobDataAccess)),
            (typeof(IVendorsDal), typeof(VendorsDal))
        };

        [Fact]
        public void EachResolvedInterfaceGivesItsDataAccessClass()
        {
            using var host = Program.CreateHost();

            var wrong = Resolved.Where(o => IocManager.Instance.Container.Resolve(o.Service).GetType() != o.Implementation).ToList();

            Assert.Empty(wrong);
        }
    }
}
