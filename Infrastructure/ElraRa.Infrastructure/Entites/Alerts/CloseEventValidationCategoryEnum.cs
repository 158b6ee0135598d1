/*
 * Validation outcomes for close filters: no open events, unknown event id, unknown raw id.
 */
namespace ElraRa.Infrastructure.Entites.Alerts;

public enum CloseEventValidationCategoryEnum
{
    NoOpenEvents,
    EventIdNotExist,
    RawIdNotExist,
}
