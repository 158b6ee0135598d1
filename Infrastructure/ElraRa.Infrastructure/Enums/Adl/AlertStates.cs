/*
 * Alert lifecycle states: Open is 0, Closed is 1.
 */
namespace ElraRa.Infrastructure.Enums.Adl;

public enum AlertStates
{
    Open,
    Closed,
}
