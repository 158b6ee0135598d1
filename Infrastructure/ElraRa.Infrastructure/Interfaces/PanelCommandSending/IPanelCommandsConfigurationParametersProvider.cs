/*
 * Supplies the command-sending settings through the same call the data-access reader offers.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public interface IPanelCommandsConfigurationParametersProvider
    {
        IPanelCommandsConfigurationParameters GetCommandsConfiguration();
    }
}
