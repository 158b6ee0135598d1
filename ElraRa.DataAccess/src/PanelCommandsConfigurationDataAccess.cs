/*
 * Builds the panel command-sending configuration by resolving container objects and filling them
 * from ConfigurationEntityTree rows of module PanelCommandSending. GetCommandsConfiguration calls
 * three readers. Timeout settings become one parameter object per matching row, and priority
 * settings become one entry per active row. The service-enabled configuration is resolved without
 * any database read. Each reader opens its own context and looks up values in a row's
 * configuration group by parameter id.
 */
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.Infra;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using System.Linq;

namespace ElraRa.DataAccess
{
    public class PanelCommandsConfigurationDataAccess : IPanelCommandsConfigurationDataAccess
    {
        #region Public Methods

        public IPanelCommandsConfigurationParameters GetCommandsConfiguration()
        {
            // The returned object comes from the container, and its three configuration properties
            // are overwritten on every call.
            var parameters = IocManager.Instance.Resolve<IPanelCommandsConfigurationParameters>();

            parameters.TimeoutParameters = GetTimeoutParameters();
            parameters.PriorityParameters = GetSendPriorityParameters();
            parameters.UdpCommandsServiceEnabledConfiguration = GetCommandsServiceEnabledConfiguration();

            return parameters;
        }
        #endregion

        #region Private Methods

        private IPanelCommandsConfigurationTimeoutParametersCollection GetTimeoutParameters()
        {
            var timeoutParamsCollection = IocManager.Instance.Resolve<IPanelCommandsConfigurationTimeoutParametersCollection>();

            using (var dbContext = new HC_DBEntities())
            {
                // A row must match the entity type, the module name and the service name together;
                // rows are added in the order the query returns them.
                var entities = dbContext
                    .ConfigurationEntityTree
                    .Where(x => x.EntityTypeId == (int)BrokerConfigurationEntityTypes.TimeoutConfiguration
                             && x.ModuleIdentifier == "PanelCommandSending"
                             && x.ServiceName == "TimeoutConfiguration")
                    .ToList();

                foreach (var treeEntity in entities)
                {
                    var parameter = IocManager.Instance.Resolve<IPanelCommandsConfigurationTimeoutParameters>();

                    // Each row's group must hold the method, retry count, initial sleep, per-step
                    // sleep and timeout parameters, with the last four as integer strings; a
                    // missing parameter or a non-numeric value makes the whole read throw.
                    var serviceType = treeEntity.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Method).Value;

                    // The method string is parsed together with the SendingMethodType that the
                    // resolved parameter object already holds.
                    parameter.SendingMethodType = PanelCommandsConfigurationSendingMethodTypesEnumExt.ParseFromDbValue(parameter.SendingMethodType, serviceType);
                    parameter.NumberOfRetries = int.Parse(
                        treeEntity.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.RetryCount).Value);
                    parameter.InitialSleepMiliseconds = int.Parse(
                        treeEntity.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.InitialSleep).Value);
                    parameter.SleepPerRetryMiliseconds = int.Parse(
                        treeEntity.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.PerStepSleep).Value);
                    parameter.TimeoutPerRetryMiliseconds = int.Parse(
                        treeEntity.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Timeout).Value);

                    timeoutParamsCollection.Add(parameter);
                }
            }

            return timeoutParamsCollection;
        }

        private IPanelCommandsConfigurationSendingPriorityParameters GetSendPriorityParameters()
        {
            var priorityParamsCollection = IocManager.Instance.Resolve<IPanelCommandsConfigurationSendingPriorityParameters>();

            using (var dbContext = new HC_DBEntities())
            {
                var entities = dbContext
                    .ConfigurationEntityTree
                    .Where(x => x.EntityTypeId == (int)BrokerConfigurationEntityTypes.PriorityConfiguration
                             && x.ModuleIdentifier == "PanelCommandSending"
                             && x.ServiceName == "PriorityConfiguration")
                    .ToList();

                foreach (var treeEntity in entities)
                {
                    var used = treeEntity.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.IsActive).Value;
                    // Only rows whose IsActive value is exactly the string "1" become priorities;
                    // any other value, including "true", is skipped.
                    if (used != "1")
                    {
                        continue;
                    }

                    var dbValue = treeEntity.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Method).Value;
                    // Here the parse is given PanelSendingMethodSendReceive in place of a current
                    // value.
                    var sendMethodType = PanelCommandsConfigurationSendingMethodTypesEnumExt.ParseFromDbValue(
                        PanelCommandsConfigurationSendingMethodTypesEnum.PanelSendingMethodSendReceive, dbValue);

                    // Each entry pairs the integer from the group parameter with id 23 and the
                    // parsed sending method.
                    var priority = new PanelCommandsConfigurationSendingMethodPriority(
                        int.Parse(treeEntity.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(o => o.ParameterId == 23).Value), 
                        sendMethodType);

                    priorityParamsCollection.Add(priority);
                }
            }

            return priorityParamsCollection;
        }

        private static IUdpCommandsServiceEnabledConfiguration GetCommandsServiceEnabledConfiguration()
        {
            // This is returned exactly as the container supplies it; nothing is read from the
            // database.
            return IocManager.Instance.Resolve<IUdpCommandsServiceEnabledConfiguration>();
        }
        #endregion
    }
}
