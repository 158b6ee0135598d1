/*
 * A named List<PanelConfiguration> with no added members, used by IPanelsDataManager's
 * configuration getter and setter.
 */
namespace ElraRa.Infrastructure.Panels
{
    public class PanelConfigurationCollection : List<PanelConfiguration>
    {
    }
}
