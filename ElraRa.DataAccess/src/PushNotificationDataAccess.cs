/*
 * Loads push notification settings for one push type, application and module from the
 * configuration tables. The result is returned as an IPushNotificationConfiguration resolved from
 * the IoC container. LoadConfiguration first finds one ConfigurationEntityTree row and then reads
 * each setting from that row's group parameters by a fixed parameter id. The constants must
 * therefore match the ids stored in the database. Nothing is cached: every call opens a new
 * context and queries again.
 */
using ElraRa.DataAccess.ADLDbModel;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Notification;
using ElraRa.Infrastructure.Interfaces.Notification.Push;
using ElraRa.Infrastructure.States;

namespace ElraRa.DataAccess
{
    public class PushNotificationDataAccess : IPushNotificationDataAccess
    {
        /// <summary>
        /// Only ConfigurationEntityTree rows with this EntityTypeId are considered.
        /// </summary>
        private const int NotificationServicesEntityTypeId = 6;
        /// <summary>
        /// Parameter ids used as keys into ConfigurationGroupParameters. Each one maps a single
        /// stored value onto a single property of the result.
        /// </summary>
        private const int NameParameterId = 1;
        private const int UrlParameterId = 5;
        private const int SoundFileParameterId = 26;
        private const int ApplicationIdParameterId = 27;
        private const int ServerKeyParameterId = 28;
        private const int AlertButtonTextParameterId = 29;
        private const int AlertBadgeParameterId = 30;
        private const int CertificatePathParameterId = 31;
        private const int CertificatePasswordParameterId = 32;

        private readonly IStatesDataManager _statesDataManager;

        public PushNotificationDataAccess(IStatesDataManager statesDataManager)
        {
            _statesDataManager = statesDataManager;
        }

        public IPushNotificationConfiguration LoadConfiguration(PushNotificationConfigurationLoaderParameters parameters)
        {
            using (var model = new HC_DBEntities())
            {

                // First throws InvalidOperationException when no row matches. When several rows
                // match, no ordering is applied, so which one is taken is not fixed. ServiceName
                // is compared with the enum member name from PushType.ToString(), so renaming a
                // member changes which rows match.
                var configuration =
                    model.ConfigurationEntityTree
                        .Where(
                            x =>
                            x.EntityTypeId == NotificationServicesEntityTypeId &&
                            x.ServiceName == parameters.PushType.ToString() &&
                            x.ServiceId == parameters.ApplicationId &&
                            x.ModuleIdentifier == parameters.ModuleIdentifier).First();

                // Most parameters below are read through FirstOrDefault(...).Value, so a group that
                // lacks one of those parameter ids throws NullReferenceException instead of
                // leaving that property empty. The certificate path and password are left empty when missing.
                var pushConfiguration = IocManager.Instance.Resolve<IPushNotificationConfiguration>();

                // If a parameter id appears more than once in the group, the first one enumerated
                // is used. All these reads happen inside the using block, while the context is
                // still open.
                pushConfiguration.Name =
                    configuration.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
                        o => o.ParameterId == NameParameterId).Value;

                pushConfiguration.Url =
                    configuration.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
                        o => o.ParameterId == UrlParameterId).Value;

                pushConfiguration.SoundFile =
                    configuration.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
                        o => o.ParameterId == SoundFileParameterId).Value;

                pushConfiguration.ApplicationId =
                    configuration.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
                        o => o.ParameterId == ApplicationIdParameterId).Value;

                pushConfiguration.ServerKey =
                    configuration.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
                        o => o.ParameterId == ServerKeyParameterId).Value;

                pushConfiguration.AlertButtonText =
                    configuration.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
                        o => o.ParameterId == AlertButtonTextParameterId).Value;

                pushConfiguration.AlertBadge =
                    configuration.ConfigurationGroups.ConfigurationGroupParameters.FirstOrDefault(
                        o => o.ParameterId == AlertBadgeParameterId).Value;

                pushConfiguration.Path =
                    configuration.ConfigurationGroups.ConfigurationGroupParameters.Where(
                        o => o.ParameterId == CertificatePathParameterId).Select(o => o.Value).FirstOrDefault();

                pushConfiguration.CertificatePassword =
                    configuration.ConfigurationGroups.ConfigurationGroupParameters.Where(
                        o => o.ParameterId == CertificatePasswordParameterId).Select(o => o.Value).FirstOrDefault();

                return pushConfiguration;
            }
        }
    }
}
