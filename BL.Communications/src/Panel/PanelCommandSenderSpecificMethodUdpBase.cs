/*
 * Sends a panel command by wrapping it in a service broker payload and publishing it through a
 * named publisher proxy. SendCommand builds an empty command payload and sets its communication
 * type from SendingMethod. It then encodes the command text as ASCII bytes, sets the panel account
 * and builds the server message. Finally it publishes the message and blocks until the publish
 * completes. Subclasses supply SendingMethod and pass the payload factory and message builder to
 * this constructor.
 */
using System.Text;
using ServiceBroker.Infrastructure.Cache;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Payloads;
using ElraRa.Infrastructure.AOP;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace BL.Communications.Panel;

public abstract class PanelCommandSenderSpecificMethodUdpBase : PanelCommandSenderSpecificMethodBase
{
    private readonly IServerMessagePayloadFactory _serverMessagePayloadFactory;
    private readonly IServerMessageBuilder _serverMessageBuilder;

    protected PanelCommandSenderSpecificMethodUdpBase(IServerMessagePayloadFactory serverMessagePayloadFactory,
        IServerMessageBuilder serverMessageBuilder)
    {
        _serverMessagePayloadFactory = serverMessagePayloadFactory;
        _serverMessageBuilder = serverMessageBuilder;
    }

    [Time]
    [HandledExceptions]
    public override void SendCommand(int panelAccountId, IPanelCommandMessage command)
    {
        var messageToPublish =
            _serverMessagePayloadFactory.Build<ICommandSendingToPanelMessagePayload>();

        messageToPublish.CommunicationType =
            PanelCommandsConfigurationSendingMethodTypesEnumExt.ToPanelCommunicationModuleTypes(SendingMethod);

        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        // ASCIIEncoding replaces any character outside the 0–127 range with '?', so the command
        // text must be plain ASCII to arrive unchanged.
        messageToPublish.Command = encoding.GetBytes(command.PanelCommand.ToPanelMessage());
        messageToPublish.PanelAccount = panelAccountId;

        var serverMasg = _serverMessageBuilder.Build(messageToPublish);

        using var publisher = ServiceBrokerCache.Instance.GetPublisherProxy("WheelJack");
        // Result blocks the calling thread until the publish task finishes, and its value is not
        // inspected. The using declaration disposes the proxy when the method returns.
        var publishResult = publisher.Publish(serverMasg).Result;
    }
}
