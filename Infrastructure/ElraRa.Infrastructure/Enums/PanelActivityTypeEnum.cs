/*
 * Panel activity enum with one member, PanelUnPanicActivated, valued 0.
 */
namespace ElraRa.Infrastructure.Enums
{
    public enum PanelActivityTypeEnum
    {
        PanelUnPanicActivated
    }
}
