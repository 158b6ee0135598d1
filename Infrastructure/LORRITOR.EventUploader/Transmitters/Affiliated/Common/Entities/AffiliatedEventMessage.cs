using LORRITOR.EventUploader.Transmitters.Affiliated.Common.Enums;

namespace LORRITOR.EventUploader.Transmitters.Affiliated.Common.Entities
{
    /// <summary>
    /// An alarm or trouble event as the affiliated partner receives it.
    /// </summary>
    public class AffiliatedEventMessage
    {
        public SignalTypes Signaltype { get; set; }

        public string Account { get; set; }

        public AffiliatedLocation Location { get; set; }

        public int Id { get; set; }

        public string EventTime { get; set; }

        public string ZoneId { get; set; }
    }
}
