/*
 * Has no named members; PanelConfiguration.PanelConfigurationType holds numbers cast to it, zero
 * by default.
 */
namespace ElraRa.Infrastructure.Panels
{
    public enum PanelConfigurationTypes
    {
    }
}
