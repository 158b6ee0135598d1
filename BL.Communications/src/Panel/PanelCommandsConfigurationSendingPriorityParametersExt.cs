/*
 * Adds removal by sending method to the priority set, deleting every entry of that type; it does
 * nothing when no entry matches.
 */
using ElraRa.Infrastructure.Entites.Account;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace BL.Communications.Panel
{
    public static class PanelCommandsConfigurationSendingPriorityParametersExt
    {
        public static void RemoveByType(
            this PanelCommandsConfigurationSendingPriorityParameters commandsConfiguration,
            PanelCommandsConfigurationSendingMethodTypesEnum sendingMethodType)
        {
            commandsConfiguration.RemoveWhere(o => o.SendingMethod == sendingMethodType);
        }
    }
}
