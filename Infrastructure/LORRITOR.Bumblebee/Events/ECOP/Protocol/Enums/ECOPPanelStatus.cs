/*
 * Panel states, numbered in declaration order from Disarmed at zero.
 */
namespace LORRITOR.Bumblebee.Events.ECOP.Protocol.Enums
{
    public enum ECOPPanelStatus
    {
        Disarmed,
        Armed,
        ArmedPartial,
        ArmedForced,
        ExitDelay,
        ArmedInstant,
        EntryDelay,
        Ready,
        NotReady
    }
}
