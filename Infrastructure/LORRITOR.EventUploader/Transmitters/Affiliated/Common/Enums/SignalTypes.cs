/*
 * Affiliated signal kinds, with NewDeviceSignal at zero.
 */
namespace LORRITOR.EventUploader.Transmitters.Affiliated.Common.Enums
{
    public enum SignalTypes
    {
        NewDeviceSignal,
        Trouble
    }
}
