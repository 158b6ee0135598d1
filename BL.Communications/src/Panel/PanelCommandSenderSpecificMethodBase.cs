/*
 * Defines the common entry point for sending a command to a panel. SendCommandToPanel passes the
 * account id and command unchanged to the abstract SendCommand, which each sending method
 * implements along with the SendingMethod it reports.
 */
using ElraRa.Infrastructure.AOP;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace BL.Communications.Panel;

public abstract class PanelCommandSenderSpecificMethodBase : IPanelCommandSenderSpecificMethod
{
    public abstract PanelCommandsConfigurationSendingMethodTypesEnum SendingMethod { get; }

    [Time]
    [HandledExceptions]
    public void SendCommandToPanel(int panelAccountId, IPanelCommandMessage command)
    {
        SendCommand(panelAccountId, command);
    }

    [Time]
    [HandledExceptions]
    public abstract void SendCommand(int panelAccountId, IPanelCommandMessage command);
}
