namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public static class PanelCommandsConfigurationSendingMethodTypesEnumExt
    {
        /// <summary>The sending method named by a configuration value, or the given default when the value names none.</summary>
        public static PanelCommandsConfigurationSendingMethodTypesEnum ParseFromDbValue(PanelCommandsConfigurationSendingMethodTypesEnum defaultValue, string dbValue) =>
            Enum.TryParse(dbValue, out PanelCommandsConfigurationSendingMethodTypesEnum result) ? result : defaultValue;
    }
}
