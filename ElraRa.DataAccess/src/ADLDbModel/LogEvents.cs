/*
 * Entity row for one logged event with event and server times in local and UTC form, an event
 * type, raw data and a RawId Guid; PanelId is nullable, so the Panel navigation may be empty.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class LogEvents
    {
        public int Id { get; set; }
        public int? PanelId { get; set; }
        public string Account { get; set; }
        public string DeviceIdentifier { get; set; }
        public DateTime EventDate { get; set; }
        public DateTime EventUtcDate { get; set; }
        public string EventType { get; set; }
        public string RawData { get; set; }
        public DateTime ServerDate { get; set; }
        public DateTime ServerUtcDate { get; set; }
        public Guid RawId { get; set; }

        public virtual CpTbl Panel { get; set; }
    }
}
