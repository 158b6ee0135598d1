/*
 * Alarm kinds, with None as the default value 0.
 */
namespace ElraRa.Infrastructure.States
{
    public enum AlarmState
    {
        None,
        SecurityAlarm,
        PanicAlarm,
        WaterLeakage,
        FireAlarm,
        SafetyAlarm,
        OtherAlarm
    }
}
