/*
 * GetEventType maps names that match no member to Unknown, which is zero.
 */
namespace LORRITOR.EventUploader.Formatters.Common.Model.Enums
{
    public enum EventTypes
    {
        Unknown,
        DeviceAlarm,
        DeviceTrouble
    }
}
