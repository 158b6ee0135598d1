/*
 * Provides concrete panel command senders, one for each of three sending methods, each reporting
 * its method through SendingMethod. The two UDP senders add nothing beyond that value and pass
 * their payload factory and message builder to the shared UDP base. The SMS sender looks up the
 * panel's phone number from its account id and sends the command as a panel message to that
 * number.
 */
using LORRITOR.Zeus.Core.Model;
using Newtonsoft.Json;
using PostSharp.Patterns.Diagnostics;
using ServiceBroker.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;
using ElraRa.Infrastructure.Sms;

namespace BL.Communications.Panel;

/// <summary>
/// Identical to the cellular sender except for the SendingMethod value it reports.
/// </summary>
public class PanelCommandSenderSpecificMethodUdpEthernet : PanelCommandSenderSpecificMethodUdpBase
{
    public PanelCommandSenderSpecificMethodUdpEthernet(IServerMessagePayloadFactory serverMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder)
        : base(serverMessagePayloadFactory, serverMessageBuilder)
    {
    }

    /// <summary>
    /// This value is the only thing that tells this sender apart from the cellular one.
    /// </summary>
    public override PanelCommandsConfigurationSendingMethodTypesEnum SendingMethod { [OnMethodEntry, OnMethodExit, OnMethodException] get => PanelCommandsConfigurationSendingMethodTypesEnum.UdpEthernet; }
}

public class PanelCommandSenderSpecificMethodUdpCellular : PanelCommandSenderSpecificMethodUdpBase
{
    public PanelCommandSenderSpecificMethodUdpCellular(IServerMessagePayloadFactory serverMessagePayloadFactory, IServerMessageBuilder serverMessageBuilder)
        : base(serverMessagePayloadFactory, serverMessageBuilder)
    {
    }

    public override PanelCommandsConfigurationSendingMethodTypesEnum SendingMethod { [OnMethodEntry, OnMethodExit, OnMethodException] get => PanelCommandsConfigurationSendingMethodTypesEnum.UdpCellular; }
}

public class PanelCommandSenderSpecificMethodSms : PanelCommandSenderSpecificMethodBase
{
    private readonly IPanelsDataManagerAdl _panelsDataManager;
    private readonly ISmsMessageSender _smsMessageSender;

    /// <summary>
    /// Both dependencies are stored as given, and the constructor does not check them.
    /// </summary>
    public PanelCommandSenderSpecificMethodSms(IPanelsDataManagerAdl panelsDataManager, ISmsMessageSender smsMessageSender)
    {
        _panelsDataManager = panelsDataManager;
        _smsMessageSender = smsMessageSender;
    }

    [OnMethodEntry, OnMethodException, OnMethodExit]
    public override void SendCommand(int panelAccountId, IPanelCommandMessage command)
    {
        // The number is fetched from the panel data manager on each call rather than stored in
        // this sender.
        var phoneNumber = _panelsDataManager.GetPanelPhoneNumber(panelAccountId);
        // The command is converted with ToPanelMessage, and the result is the message passed to
        // the SMS sender.
        _smsMessageSender.Send(phoneNumber, command.PanelCommand.ToPanelMessage());
    }

    public override PanelCommandsConfigurationSendingMethodTypesEnum SendingMethod { [OnMethodEntry, OnMethodExit, OnMethodException] get => PanelCommandsConfigurationSendingMethodTypesEnum.Sms; }
}
