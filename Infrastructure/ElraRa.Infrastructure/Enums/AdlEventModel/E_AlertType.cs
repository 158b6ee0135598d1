/*
 * Alert kinds: SOS_BUTTON_PRESSED 0, ALARMING_EVENTS 1, MANUAL_ALERT 2.
 */
namespace ElraRa.Infrastructure.Enums.AdlEventModel;

public enum E_AlertType
{
    SOS_BUTTON_PRESSED,
    ALARMING_EVENTS,
    MANUAL_ALERT,
}
