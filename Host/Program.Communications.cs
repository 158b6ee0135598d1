/*
 * Registers the communication services in IocManager.Instance: the session timeout container,
 * panel command payloads and configuration, the sending handler with its per-method senders, the
 * broker consumers, the SMPP and custom SMS providers, and the affiliated and event hub handlers.
 * Three objects are built here instead of being left to the container. The timeout container is
 * initialized before it is registered. The SMPP sender is registered before its bind is tried, so
 * it is in the container even when the bind throws. The SMS provider loader is registered and then
 * asked to make its own registrations.
 */
using BL.Communications.Affiliated;
using BL.Communications.CommandMessageConsumer;
using BL.Communications.ConnectionHandling;
using BL.Communications.EventHub;
using BL.Communications.Panel;
using BL.Communications.Sms;
using BL.Communications.Timer;
using BL.Smpp;
using ElraRa.Infrastructure.Communication;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Sms;
using ElraRa.Infrastructure.TimerUtils;
using ElraRa.Infrastructure.Utilities.Service;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;

namespace BackEndHost
{
    public static partial class Program
    {
        /// <summary>
        /// 001: the listener sessions' timeout container, panel command sending with its channels and configuration,
        /// the broker consumers, the SMS providers (with 004's SMPP sender, bound here), the affiliated partner and the event hub.
        /// The broker's payload factory and message builder are RegisterMaintenance's.
        /// </summary>
        private static void RegisterCommunications()
        {
            var ioc = IocManager.Instance;
            // The container is given its own TimerComponent and is initialized with
            // SessionTimeoutSeconds before registration, so anything that resolves it gets an
            // instance that is already set up.
            var connectionTimeoutContainer = new ConnectionTimeoutContainerHelper(new TimerComponent());
            connectionTimeoutContainer.Init(SessionTimeoutSeconds);
            ioc.RegisterInstance<IConnectionTimeoutContainerHelper>(connectionTimeoutContainer);

            // Both payload types are transient, so each message gets its own payload object.
            ioc.RegisterType(typeof(ISmsMessagePayload), typeof(SmsMessagePayload), transient: true);
            ioc.RegisterType(typeof(ICommandSendingToPanelMessagePayload), typeof(CommandSendingToPanelMessagePayload), transient: true);

            // The configuration objects that the data access fills per call, and the filter's fresh copies.
            ioc.RegisterType(typeof(IPanelCommandsConfigurationParameters), typeof(PanelCommandsConfigurationParameters), transient: true);
            ioc.RegisterType(typeof(IPanelCommandsConfigurationTimeoutParametersCollection), typeof(PanelCommandsConfigurationTimeoutParametersCollection), transient: true);
            ioc.RegisterType(typeof(IPanelCommandsConfigurationTimeoutParameters), typeof(PanelCommandsConfigurationTimeoutParameters), transient: true);
            ioc.RegisterType(typeof(IPanelCommandsConfigurationSendingPriorityParameters), typeof(PanelCommandsConfigurationSendingPriorityParameters), transient: true);
            // These registrations have no transient flag, so each gives one shared instance,
            // unlike the per-call configuration objects above.
            ioc.RegisterType(typeof(IUdpCommandsServiceEnabledConfiguration), typeof(UdpCommandsServiceEnabledConfiguration));
            ioc.RegisterType(typeof(IPanelCommandsConfigurationParametersProvider), typeof(PanelCommandsConfigurationParametersProvider));
            ioc.RegisterType(typeof(IPanelCommandSendingHandler), typeof(PanelCommandSendingHandler));
            // The three senders share one interface and differ by name, which is the enum member's
            // name taken by nameof, for example "UdpCellular", so a sender is looked up by its
            // sending method.
            ioc.RegisterType(typeof(IPanelCommandSenderSpecificMethod), typeof(PanelCommandSenderSpecificMethodUdpEthernet), nameof(PanelCommandsConfigurationSendingMethodTypesEnum.UdpEthernet));
            ioc.RegisterType(typeof(IPanelCommandSenderSpecificMethod), typeof(PanelCommandSenderSpecificMethodUdpCellular), nameof(PanelCommandsConfigurationSendingMethodTypesEnum.UdpCellular));
            ioc.RegisterType(typeof(IPanelCommandSenderSpecificMethod), typeof(PanelCommandSenderSpecificMethodSms), nameof(PanelCommandsConfigurationSendingMethodTypesEnum.Sms));
            ioc.RegisterType(typeof(ISmsMessageSender), typeof(SmsMessageSender));

            // Each consumer is registered under its class's RegistrationName, so all three sit
            // side by side under IServiceBrokerMessageConsumer.
            ioc.RegisterType(typeof(IServiceBrokerMessageConsumer), typeof(PanelCommandMessageConsumer), PanelCommandMessageConsumer.RegistrationName);
            ioc.RegisterType(typeof(IServiceBrokerMessageConsumer), typeof(SmsMessageSenderConsumer), SmsMessageSenderConsumer.RegistrationName);
            ioc.RegisterType(typeof(IServiceBrokerMessageConsumer), typeof(TimerServiceExecutorConsumer), TimerServiceExecutorConsumer.RegistrationName);

            var smppSmsSender = new SmppSmsSender();
            // The instance goes into the container before Init, so it can be resolved whether or
            // not the bind below succeeds.
            ioc.RegisterInstance<ISmppSmsSender>(smppSmsSender);
            try
            {
                smppSmsSender.Init();
            }
            catch (Exception e)
            {
                // The SMS gateway being away does not stop the service: SMS by SMPP is answered Nack until a restart binds.
                Logger.Error(e, nameof(RegisterCommunications), "SMPP bind failed");
            }
            var customSmsProviderLoader = new CustomSmsProviderLoader();
            ioc.RegisterInstance<ICustomSmsProviderLoader>(customSmsProviderLoader);
            // The loader is registered before HandleIocRegisterations runs with the service's root
            // path, and this comes after the ISmsMessageSender registration above.
            customSmsProviderLoader.HandleIocRegisterations(ServiceUtilitiesHelper.GetServiceRootPath());

            ioc.RegisterType(typeof(IAffiliatedHandler), typeof(AffiliatedHandler));
            ioc.RegisterType(typeof(IEventHubProducerHandler), typeof(EventHubProducerHandler));
        }
    }
}
