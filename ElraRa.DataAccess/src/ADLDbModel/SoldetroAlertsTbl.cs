/*
 * Entity row for one alert with optional user, time, message, device type and id, Saverity and
 * AlertValId; every field but AlertId is nullable.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class SoldetroAlertsTbl
    {
        public int AlertId { get; set; }
        public int? Uid { get; set; }
        public DateTime? AlertDateTime { get; set; }
        public string AlertMessage { get; set; }
        public int? DevTypeId { get; set; }
        public int? DevId { get; set; }
        public int? Saverity { get; set; }
        public int? AlertValId { get; set; }
    }
}
