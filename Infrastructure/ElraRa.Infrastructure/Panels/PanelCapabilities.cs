/*
 * Has no named members; values are numbers cast to the type, with zero as the default.
 */
namespace ElraRa.Infrastructure.Panels
{
    public enum PanelCapabilities
    {
    }
}
