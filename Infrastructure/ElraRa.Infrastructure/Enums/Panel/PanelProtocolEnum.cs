/*
 * Panel protocol enum with one member, Eds, valued 0.
 */
namespace ElraRa.Infrastructure.Enums.Panel
{
    public enum PanelProtocolEnum
    {
        Eds
    }
}
