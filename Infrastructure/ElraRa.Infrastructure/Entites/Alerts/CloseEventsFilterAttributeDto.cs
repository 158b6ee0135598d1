/*
 * An attribute filter for closing events: an alert attribute type and its value.
 */
using ElraRa.Infrastructure.Enums.AdlEventModel;

namespace ElraRa.Infrastructure.Entites.Alerts;


public class CloseEventsFilterAttributeDto
{
    public AlertAttributeTypeEnum Type { get; set; }

    public string Value { get; set; }
}
