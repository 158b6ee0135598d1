/*
 * External system event types; Arm is the only member, valued 0.
 */
namespace ElraRa.Infrastructure.Enums;

public enum ExternalSystemEventTypesEnum
{
    Arm,
}
