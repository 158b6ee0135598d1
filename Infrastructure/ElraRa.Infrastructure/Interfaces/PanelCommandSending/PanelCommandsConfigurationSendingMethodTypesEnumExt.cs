using ElraRa.Infrastructure.Enums;

namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public static class PanelCommandsConfigurationSendingMethodTypesEnumExt
    {
        /// <summary>The sending method named by a configuration value, or the given default when the value names none.</summary>
        public static PanelCommandsConfigurationSendingMethodTypesEnum ParseFromDbValue(PanelCommandsConfigurationSendingMethodTypesEnum defaultValue, string dbValue) =>
            Enum.TryParse(dbValue, out PanelCommandsConfigurationSendingMethodTypesEnum result) ? result : defaultValue;

        /// <summary>The panel communication module (STUN) a UDP sending method goes through.</summary>
        public static PanelCommunicationModuleTypes ToPanelCommunicationModuleTypes(this PanelCommandsConfigurationSendingMethodTypesEnum sendingMethod) => sendingMethod switch
        {
            PanelCommandsConfigurationSendingMethodTypesEnum.UdpEthernet => PanelCommunicationModuleTypes.Stun1Ethernet,
            PanelCommandsConfigurationSendingMethodTypesEnum.UdpCellular => PanelCommunicationModuleTypes.Stun1Communicator,
            _ => throw new NotSupportedException($"No communication module for {sendingMethod}")
        };
    }
}
