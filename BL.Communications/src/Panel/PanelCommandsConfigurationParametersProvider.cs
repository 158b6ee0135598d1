/*
 * Fetches the panel command configuration through the injected data-access object on the first
 * request, then returns that same cached instance on later calls without querying again.
 */
using PostSharp.Patterns.Diagnostics;
using ElraRa.Infrastructure.Interfaces.PanelCommandSending;

namespace BL.Communications.Panel;

public class PanelCommandsConfigurationParametersProvider : IPanelCommandsConfigurationParametersProvider
{
    private IPanelCommandsConfigurationParameters _panelCommandsConfigurationParameters;

    private readonly IPanelCommandsConfigurationDataAccess _commandsConfigurationDataAccess;

    public PanelCommandsConfigurationParametersProvider(IPanelCommandsConfigurationDataAccess commandsConfigurationDataAccess)
    {
        _commandsConfigurationDataAccess = commandsConfigurationDataAccess;
    }

    [Log]
    public IPanelCommandsConfigurationParameters GetCommandsConfiguration()
    {
        // If the data access returns null, the field stays null, so the next call queries the data
        // access again.
        if (_panelCommandsConfigurationParameters == null)
        {
            _panelCommandsConfigurationParameters = _commandsConfigurationDataAccess.GetCommandsConfiguration();
        }

        return _panelCommandsConfigurationParameters;
    }
}
