/*
 * Manual alert kinds: ManualAlert 0, Sos 1, AlarmingEvents 2.
 */
namespace ElraRa.Infrastructure.Enums.Adl;

public enum ManualAlertType
{
    ManualAlert,
    Sos,
    AlarmingEvents,
}
