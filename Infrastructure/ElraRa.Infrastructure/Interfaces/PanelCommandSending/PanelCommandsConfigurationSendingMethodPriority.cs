/*
 * Pairs a sending method with its priority number and cannot be changed afterwards: the
 * constructor sets both values once, and neither has a setter.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public class PanelCommandsConfigurationSendingMethodPriority
    {
        public PanelCommandsConfigurationSendingMethodPriority(int priority, PanelCommandsConfigurationSendingMethodTypesEnum sendingMethod)
        {
        Priority = priority;
        SendingMethod = sendingMethod;
        }

        public int Priority { get; }

        public PanelCommandsConfigurationSendingMethodTypesEnum SendingMethod { get; }
    }
}
