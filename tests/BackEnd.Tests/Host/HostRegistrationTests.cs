/*
 * Builds the Host, walks every handler in the Castle Windsor kernel and resolves each concrete
 * component by its name and first service. Failure messages are collected so that one run reports
 * all unresolvable components together. It then resolves each interface in Resolved without a name
 * and compares the runtime type of the result with the expected class. Both checks read the
 * container that Program.CreateHost fills in IocManager.Instance.
 */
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
using ElraRa.Infrastructure.Interfaces.PoliciesAcceptance;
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

namespace BackEnd.Tests.Host
{
    /// <summary>
    /// The Host's composition root: every component it registers can be created (its dependencies are registered too),
    /// and each interface the parts resolve (by IocManager or by constructor) gives its class.
    /// </summary>
    public class HostRegistrationTests
    {
        // interfaces that the parts resolve, with the class each gives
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
            (typeof(IVendorsDal), typeof(VendorsDal)),
            (typeof(IPushConfigurationTaskCaregiverListBulkGroup), typeof(PushConfigurationTaskCaregiverListBulkGroup)),
            (typeof(IPolicyAcceptanceDataAdditionalDataMobileApplication), typeof(PolicyAcceptanceDataAdditionalDataMobileApplication))
        };

        [Fact]
        public void EveryRegisteredComponentCanBeCreatedAndEachResolvedInterfaceGivesItsClass()
        {
            // Fills IocManager.Instance.Container with the Host's registrations.
            Program.CreateHost();
            var container = IocManager.Instance.Container;
            var failures = new List<string>();
            // Passing object returns every registered handler, since every service is assignable
            // to object.
            foreach (var handler in container.Kernel.GetAssignableHandlers(typeof(object)))
            {
                var model = handler.ComponentModel;
                // Abstract classes and open generic definitions cannot be created without a
                // concrete or closed type, so they are skipped rather than reported.
                if (model.Implementation.IsAbstract || model.Implementation.IsGenericTypeDefinition)
                {
                    continue;
                }
                try
                {
                    // Resolving by name picks this exact component even when another component is
                    // the default for the same service. The first service is enough to type the
                    // request.
                    container.Resolve(model.Name, model.Services.First());
                }
                catch (Exception e)
                {
                    // Exceptions are collected instead of rethrown, so the assertion lists every
                    // failing component, each prefixed with its name.
                    failures.Add($"{model.Name}: {e.Message}");
                }
            }
            // An empty list means every concrete component, with all its dependencies, was
            // created.
            Assert.Empty(failures);
            // An unnamed resolve returns the default component, so a component registered later
            // with IsDefault for one of these interfaces makes its pair fail. The Where keeps only
            // mismatched pairs, so the assertion message shows exactly those.
            Assert.Empty(Resolved.Where(o => container.Resolve(o.Service).GetType() != o.Implementation));
        }
    }
}
