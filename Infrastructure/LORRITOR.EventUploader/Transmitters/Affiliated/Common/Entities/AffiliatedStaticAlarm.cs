namespace LORRITOR.EventUploader.Transmitters.Affiliated.Common.Entities
{
    /// <summary>
    /// The heartbeat the affiliated partner receives.
    /// </summary>
    public class AffiliatedStaticAlarm
    {
        public string CsNo { get; set; }

        public string SignalType { get; set; }

        public string EventTime { get; set; }

        public string ZoneId { get; set; }

        public Guid EventId { get; set; }
    }
}
