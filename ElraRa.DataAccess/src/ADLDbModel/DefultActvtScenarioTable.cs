/*
 * Holds a default activity scenario row keyed by iActvtScenarioId, with optional config set and
 * config ids, a text value and optional start and end times.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Defult Activity Scenario.
    /// </summary>
    public class DefultActvtScenarioTable
    {
        public int iActvtScenarioId { get; set; }
        public Nullable<int> iScenCnfigSetId { get; set; }
        public Nullable<int> iScenCnfigId { get; set; }
        public string Text { get; set; }
        public Nullable<System.DateTime> StartTime { get; set; }
        public Nullable<System.DateTime> EndTime { get; set; }
    }
}
