/*
 * Reads the whole command-sending settings bundle in one call.
 */
namespace ElraRa.Infrastructure.Interfaces.PanelCommandSending
{
    public interface IPanelCommandsConfigurationDataAccess
    {
        IPanelCommandsConfigurationParameters GetCommandsConfiguration();
    }
}
