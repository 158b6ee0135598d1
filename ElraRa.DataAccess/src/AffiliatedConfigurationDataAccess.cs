/*
 * Builds the request configuration for an affiliated party, for an account or a configuration key,
 * from a tree of configuration rows in the database. The account path looks up the account's
 * service package and passes its affiliated key into the key path. The key path finds the
 * parentless Affiliated root row for that service id and loads it as the alarm settings. It then
 * walks the root's direct children. By each child's entity type and module identifier, it loads
 * either plain request parameters or token parameters and places them in the matching slot of a
 * container resolved from the IoC manager.
 */
using System.Linq;
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.DataAccess.Infra;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.ServicePackages;

namespace ElraRa.DataAccess
{
    /// <summary>
    /// Uses the service package data access only to map an account to its configuration key; each
    /// lookup opens its own database context.
    /// </summary>
    public class AffiliatedConfigurationDataAccess : IAffiliatedConfigurationDataAccess
    {
        private readonly IServicePackageDataAccess _servicePackageDataAccess;

        public AffiliatedConfigurationDataAccess(IServicePackageDataAccess servicePackageDataAccess)
        {
            _servicePackageDataAccess = servicePackageDataAccess;
        }

        /// <summary>
        /// The key comes from the Affiliated entry of the package's default settings, and all
        /// further work is done by the key overload.
        /// </summary>
        public IAffiliatedConfigurationParametersGroups GetAffiliatedConfigurationPatametersByAccount(string account)
        {
            var serviceConfig = _servicePackageDataAccess.GetPackageForAccount(account).DefaultSettings.Affiliated;
            return GetAffiliatedConfigurationPatametersByConfigurationKey(serviceConfig);
        }

        public IAffiliatedConfigurationParametersGroups GetAffiliatedConfigurationPatametersByConfigurationKey(string confugrationKey)
        {
            // The slots are filled below one by one; any slot with no matching child row keeps
            // whatever value the resolved instance starts with.
            var affiliatedConf = IocManager.Instance.Resolve<IAffiliatedConfigurationParametersGroups>();

            // The context must outlive the loop, because the deferred children query and the
            // navigation properties read by the loaders are evaluated inside this block.
            using (var dbContext = new HC_DBEntities())
            {
                // First throws InvalidOperationException when no parentless Affiliated row has
                // this service id, so an unknown key fails here; if several rows match, the first
                // one returned is used.
                var parentRow = dbContext.ConfigurationEntityTree.Where(x => x.EntityTypeId == (int)BrokerConfigurationEntityTypes.Affiliated && confugrationKey.Equals(x.ServiceId) && x.ParentEntityId == null).First();
                affiliatedConf.AffiliatedConfigurationAlarm = LoadEntityAffiliatedConfigurationFromDb(parentRow);
                // Only direct children of the root are read, so deeper rows are ignored; the query
                // is deferred and runs when the loop enumerates it.
                var childrenRow = dbContext.ConfigurationEntityTree.Where(o => o.ParentEntityId == parentRow.Id);

                foreach (var child in childrenRow)
                { 
                    var affiliatedConfigurationTypes = AffiliatedConfigurationTypesExt.ParseFromString(child.ModuleIdentifier);
                    // Children whose module identifier does not parse are skipped, and so is a
                    // parsed type that no case below handles.
                    if (affiliatedConfigurationTypes != null )
                    {
                        // Entity type decides the shape: Affiliated children load plain request
                        // parameters, AffiliatedToken children load token parameters, and any
                        // other entity type is skipped.
                        switch (child.EntityTypeId)
                        {
                            case (int)BrokerConfigurationEntityTypes.Affiliated:
                                var confAlarmHead = LoadEntityAffiliatedConfigurationFromDb(child);
                                // If two children map to the same type, the one enumerated later
                                // overwrites the earlier one.
                                switch (affiliatedConfigurationTypes)
                                {
                                    case AffiliatedConfigurationTypes.AlarmEvent:
                                        affiliatedConf.AffiliatedConfigurationAlarmHb = confAlarmHead;
                                        break;
                                    case AffiliatedConfigurationTypes.SetAccount:
                                        affiliatedConf.AffiliatedConfigurationAccountSet = confAlarmHead;
                                        break;
                                    case AffiliatedConfigurationTypes.GetAccount:
                                        affiliatedConf.AffiliatedConfigurationAccountGet = confAlarmHead;
                                        break;
                                    case AffiliatedConfigurationTypes.DeleteAccount:
                                        affiliatedConf.AffiliatedConfigurationDeleteAccount = confAlarmHead;
                                        break;
                                    case AffiliatedConfigurationTypes.DeactivateAccount:
                                        affiliatedConf.AffiliatedConfigurationDeactivateAccount = confAlarmHead;
                                        break;
                                    case AffiliatedConfigurationTypes.ActivateAccount:
                                        affiliatedConf.AffiliatedConfigurationActivateAccount = confAlarmHead;
                                        break;
                                    case AffiliatedConfigurationTypes.CreateAccount:
                                        affiliatedConf.AffiliatedConfigurationCreateAccount = confAlarmHead;
                                        break;
                                }


                                break;
                            case (int)BrokerConfigurationEntityTypes.AffiliatedToken:
                                var confTokenHead = LoadentityAffiliatedTokenConfigurationFromDb(child);
                                // Only AlarmToken and CustomerToken are taken from token rows; for
                                // example, a token row whose identifier parses to SetAccount is
                                // loaded and then dropped.
                                switch (affiliatedConfigurationTypes)
                                {
                                    case AffiliatedConfigurationTypes.AlarmToken:
                                       affiliatedConf.AffiliatedConfigurationAlarmToken = confTokenHead;
                                       break;
                                    case AffiliatedConfigurationTypes.CustomerToken:
                                        affiliatedConf.AffiliatedConfigurationAccountToken = confTokenHead;
                                        break;

                                }
                                    
                                
                                break;
                        }
                    }

                }
            }

            return affiliatedConf;


        }

        /// <summary>
        /// Reads client id, content type, method and url from the row's configuration group by
        /// parameter id; First throws if any of the four is missing, so every row loaded here must
        /// carry all of them.
        /// </summary>
        private IAffiliatedConfigurationRequestParameters LoadEntityAffiliatedConfigurationFromDb(ConfigurationEntityTree parentRow)
        {
            var eventDefinition = IocManager.Instance.Resolve<IAffiliatedConfigurationRequestParameters>();
            eventDefinition.ClientId = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.ClientId).Value;
            eventDefinition.ContentType = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.ContentType).Value;
            eventDefinition.Method = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Method).Value;
            eventDefinition.Url = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Url).Value;
            return eventDefinition;
        }

        /// <summary>
        /// Does the same lookup as the plain loader, plus user name, password and grant type; all
        /// seven parameters must be present, or First throws.
        /// </summary>
        private IAffiliatedConfigurationRequestTokenParameters LoadentityAffiliatedTokenConfigurationFromDb(ConfigurationEntityTree parentRow)
        {
            var eventDefinition = IocManager.Instance.Resolve<IAffiliatedConfigurationRequestTokenParameters>();
            eventDefinition.ClientId = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.ClientId).Value;
            eventDefinition.ContentType = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.ContentType).Value;
            eventDefinition.Method = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Method).Value;
            eventDefinition.Url = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Url).Value;
            eventDefinition.UserName = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.LoginUserName).Value;
            eventDefinition.Password= parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.LoginPassword).Value;
            eventDefinition.GrantType = parentRow.ConfigurationGroups.ConfigurationGroupParameters.First(o => o.ParameterId == (int)BrokerConfigurationParameterTypes.Grant).Value;
            return eventDefinition;
        }

    }
}
