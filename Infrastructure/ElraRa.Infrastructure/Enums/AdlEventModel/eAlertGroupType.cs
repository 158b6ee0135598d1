/*
 * Alert group enum with one member, KEEPALIVE_ALERT, valued 0.
 */
namespace ElraRa.Infrastructure.Enums.AdlEventModel;

public enum eAlertGroupType
{
    KEEPALIVE_ALERT,
}
