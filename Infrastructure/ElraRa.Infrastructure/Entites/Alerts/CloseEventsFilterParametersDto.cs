/*
 * Input for closing events: filters on event type, id, raw id, code, alert type and attribute,
 * plus a session, a time window, and the handling conclusion, description and reason code.
 */
using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Entites.Alerts;


public class CloseEventsFilterParametersDto
{
    /// <summary>
    /// Each filter list starts empty rather than null, so callers can add to it directly.
    /// </summary>
    public List<eAlertGroupType> FilterEventTypes { get; set; } = new();

    public List<int> FilterEventIds { get; set; } = new();

    public List<Guid> FilterRawIds { get; set; } = new();

    public List<int> FilterEventCodes { get; set; } = new();

    public List<int> FilterEAlertTypeIds { get; set; } = new();

    public List<CloseEventsFilterAttributeDto> FilterAttirbutes { get; set; } = new();

    public int SessionId { get; set; }

    public DateTime MinimumTime { get; set; }

    public DateTime MaximumTime { get; set; }

    public CloseEventHandlingConclusionTypeEnum HandlingConclusion { get; set; }

    public string HandlingDescription { get; set; }

    public int ReasonCode { get; set; }
}
