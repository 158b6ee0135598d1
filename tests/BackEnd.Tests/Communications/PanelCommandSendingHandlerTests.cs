/*
 * Each test builds the Host through StartHost, which registers a double for the UDP sending
 * consumer and answers every data access the handler touches. It then sends one EHCP arm command
 * and checks which channels it reached and what it answered. The text is logged, handed to the UDP
 * consumer and, when no acknowledgement is read back, sent by SMS to the panel's number. A
 * configured reply or a failing UDP consumer changes that path, and timeouts are kept to tens of
 * milliseconds.
 */
using System.Text;
using BackEndHost;
using ElraRa.Infrastructure.Caching;
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Interfaces.PanelInformation;
using ElraRa.Infrastructure.Interfaces.ServerCommands;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.Sms;
using ElraRa.Infrastructure.SystemParameters;
using LORRITOR.Bumblebee.Commands.EHCP_Protocol;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using Xunit;

namespace BackEnd.Tests.Communications
{
    /// <summary>
    /// PanelCommandSendingHandler as the Host joins it, over test doubles of the data access: channels by priority, filtered per account.
    /// Configuration: UdpEthernet 1, UdpCellular 2, Sms 3; the panel's endpoint and modules have only the STUN Ethernet link; no reply
    /// comes unless one is given.
    /// </summary>
    public class PanelCommandSendingHandlerTests
    {
        private const int Account = 12345;
        /// <summary>
        /// These are instance fields, and xUnit builds a new instance for each test, so every test
        /// starts with empty recordings.
        /// </summary>
        private readonly List<ICommandSendingToPanelMessagePayload> _udp = new();
        private readonly List<(string Phone, string Text)> _sms = new();
        private readonly List<string> _logged = new();

        [Fact]
        public void EhcpCommandGoesByUdpAsWheelJackMessageThenBySms()
        {
            var command = StartHost(udpEnabled: true);

            var result = IocManager.Instance.Resolve<IPanelCommandSendingHandler>().SendCommandToPanel(Account, command, MessageId());

            var text = command.PanelCommand.ToPanelMessage();
            // No reply is configured, so every channel goes unanswered and the result is Timeout.
            Assert.Equal(ResponseCode.Timeout, result.ResponseCode);
            Assert.Equal(new[] { text }, _logged);
            var udp = Assert.Single(_udp);
            // There is one UDP payload although two UDP channels are configured; it is tagged with
            // the STUN Ethernet module and carries the text as ASCII bytes.
            Assert.Equal((Account, PanelCommunicationModuleTypes.Stun1Ethernet, text), (udp.PanelAccount, udp.CommunicationType, Encoding.ASCII.GetString(udp.Command)));
            // The SMS goes to +15550100, the number the panel doubles give.
            Assert.Equal(("+15550100", text), Assert.Single(_sms));
        }

        [Fact]
        public void VendorWithUdpCommandsDisabledGetsTheCommandBySmsOnly()
        {
            // UDPCommandsServiceEnabled is False for vendor 7, the vendor every IVendorsDal call
            // returns, so both UDP channels are skipped.
            var command = StartHost(udpEnabled: false);

            IocManager.Instance.Resolve<IPanelCommandSendingHandler>().SendCommandToPanel(Account, command, MessageId());

            Assert.Empty(_udp);
            Assert.Single(_sms);
        }

        [Fact]
        public void FailedUdpSendFallsBackToSms()
        {
            // The UDP double records the payload before throwing, so the single UDP entry below is
            // the failed attempt.
            var command = StartHost(udpEnabled: true, udpFails: true);

            var result = IocManager.Instance.Resolve<IPanelCommandSendingHandler>().SendCommandToPanel(Account, command, MessageId());

            Assert.Equal(ResponseCode.Timeout, result.ResponseCode);
            Assert.Single(_udp);
            Assert.Single(_sms);
        }

        [Fact]
        public void EhcpUsmAcknowledgementOfTheSentMessageNumberAnswersOkAndNoSmsGoesOut()
        {
            // EHCP, 60 characters (message number 01A, panel 00012345), then the event: USM and the code 01 (ACKCode_Execute).
            var command = StartHost(udpEnabled: true, reply: "EHCP04000000001A000012345000240305140709P" + new string('0', 22) + "AUSM01!ABCD");

            var result = IocManager.Instance.Resolve<IPanelCommandSendingHandler>().SendCommandToPanel(Account, command, MessageId());

            // The USM reply with code 01 for message 01A, read back through GetCommandResult,
            // counts as the acknowledgement, so the SMS channel is never used.
            Assert.Equal(ResponseCode.Ok, result.ResponseCode);
            Assert.Single(_udp);
            Assert.Empty(_sms);
        }

        private IPanelCommandMessage StartHost(bool udpEnabled, string reply = null, bool udpFails = false)
        {
            Program.CreateHost();
            // Registered under the consumer name WheelJack, so the handler's UDP publish reaches
            // this double.
            IocManager.Instance.RegisterInstance<IServiceBrokerMessageConsumer>(new WheelJack(_udp, udpFails), "WheelJack");
            Fake<ISmsMessageSender>.Use((name, args) => { _sms.Add(((string)args[0], (string)args[1])); return null; });
            // LogCommand records the text, and GetCommandResult gives the configured reply, which
            // is null by default and then leaves the command unanswered. Every other call gets
            // null.
            Fake<IServerCommandsDataAccess>.Use((name, args) => { if (name == "LogCommand") _logged.Add((string)args[0]); return name == "GetCommandResult" ? reply : null; });
            var stunEthernet = Fake<IPanelConfigurationCommunicationModule>.Of((name, args) => PanelCommunicationModuleTypes.Stun1Ethernet);
            var gsm = Fake<IPanelConfigurationCommunicationModule>.Of((name, args) => PanelCommunicationModuleTypes.RPDDCGSM);
            // Fake<T>.Of answers each member through the lambda by its name: the SIM number is
            // +15550100, and every other member gives the GSM module.
            var account = Fake<IInstallationAccount>.Of((name, args) => name == "get_SimNumber" ? "+15550100" : (object)gsm);
            Fake<IPanelsDataManagerAdl>.Use((name, args) => name switch { "GetPanelPhoneNumber" => "+15550100", "GetUserAccount" => account, _ => stunEthernet });
            // DoesPanelSupportStun is true, and every other call answers the flags Event |
            // Stun1Ethernet.
            Fake<IPanelEndPointDataAccess>.Use((name, args) => name == "DoesPanelSupportStun" ? true : (object)(PanelCommunicationModuleTypes.Event | PanelCommunicationModuleTypes.Stun1Ethernet));
            Fake<IVendorsDal>.Use((name, args) => 7);
            Fake<ISystemParametersDataManager>.Use((name, args) => new[]
            {
                new SystemParameterData { SystemParameterKey = new SystemParameterKey("UDPCommandsServiceEnabled", "UDP", "7"), Value = udpEnabled.ToString() }
            });
            Fake<IPanelCommandsConfigurationDataAccess>.Use((name, args) => Configuration());
            // The wire text carries the time: rendered once here, so every channel is handed the same text.
            var text = new EhcpCommandsFactory().Arm(Account, 0, "1234", "01A").ToPanelMessage();
            // Every member of the panel command, ToPanelMessage included, returns the text
            // rendered above.
            var panelCommand = Fake<IPanelCommand>.Of((name, args) => text);
            // Every member of the message returns that panel command, which the tests read back as
            // PanelCommand.
            return Fake<IPanelCommandMessage>.Of((name, args) => panelCommand);
        }

        /// <summary>
        /// Filled as the data access fills it: objects resolved from the container.
        /// </summary>
        private static IPanelCommandsConfigurationParameters Configuration()
        {
            var ioc = IocManager.Instance;
            var parameters = ioc.Resolve<IPanelCommandsConfigurationParameters>();
            parameters.TimeoutParameters = ioc.Resolve<IPanelCommandsConfigurationTimeoutParametersCollection>();
            parameters.PriorityParameters = ioc.Resolve<IPanelCommandsConfigurationSendingPriorityParameters>();
            parameters.UdpCommandsServiceEnabledConfiguration = ioc.Resolve<IUdpCommandsServiceEnabledConfiguration>();
            var methods = new[] { PanelCommandsConfigurationSendingMethodTypesEnum.UdpEthernet, PanelCommandsConfigurationSendingMethodTypesEnum.UdpCellular, PanelCommandsConfigurationSendingMethodTypesEnum.Sms };
            for (var i = 0; i < methods.Length; i++)
            {
                // Priorities are 1, 2 and 3 in array order: UdpEthernet first, SMS last.
                parameters.PriorityParameters.Add(new PanelCommandsConfigurationSendingMethodPriority(i + 1, methods[i]));
                var timeout = ioc.Resolve<IPanelCommandsConfigurationTimeoutParameters>();
                (timeout.SendingMethodType, timeout.NumberOfRetries, timeout.InitialSleepMiliseconds, timeout.TimeoutPerRetryMiliseconds, timeout.SleepPerRetryMiliseconds) = (methods[i], 1, 10, 60, 10);
                parameters.TimeoutParameters.Add(timeout);
            }
            return parameters;
        }

        private static IPanelCommandMessageId MessageId()
        {
            var id = Guid.NewGuid();
            // 26 is hexadecimal 01A, the message number every other member returns and the one the
            // EHCP text carries.
            return Fake<IPanelCommandMessageId>.Of((name, args) => name == "get_GuidMessageId" ? id : name == "get_PanelDecMessageId" ? 26 : (object)"01A");
        }

        /// <summary>
        /// The UDP sending service ("WheelJack", not in this repository): records what it is handed, and fails when told to.
        /// </summary>
        private class WheelJack : IServiceBrokerMessageConsumer
        {
            private readonly List<ICommandSendingToPanelMessagePayload> _received;
            private readonly bool _fails;

            public WheelJack(List<ICommandSendingToPanelMessagePayload> received, bool fails)
            {
                _received = received;
                _fails = fails;
            }

            public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
            {
                // The cast assumes the handler publishes an ICommandSendingToPanelMessagePayload;
                // any other payload type throws InvalidCastException here.
                _received.Add((ICommandSendingToPanelMessagePayload)message);
                return _fails ? throw new InvalidOperationException("The UDP sending service is down") : MessageConsumerResponse.CreateOk();
            }
        }
    }
}
