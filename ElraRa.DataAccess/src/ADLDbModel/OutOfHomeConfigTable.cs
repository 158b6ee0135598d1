/*
 * Entity row naming a window by optional start and end times of day as TimeSpan values and an
 * optional integer Duration.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    public partial class OutOfHomeConfigTable
    {
        public int OutOfHomeConfigID { get; set; }
        public string Name { get; set; }
        public TimeSpan? StartTime { get; set; }
        public TimeSpan? EndTime { get; set; }
        public int? Duration { get; set; }
    }
}
