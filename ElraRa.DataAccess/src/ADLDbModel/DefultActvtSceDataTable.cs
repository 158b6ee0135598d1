/*
 * Holds one default scenario data row: an optional scenario id, device id and alert type, and four
 * nullable integer parameters iParm1 to iParm4.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// Defult Activity Scenario Data.
    /// </summary>
    public class DefultActvtSceDataTable
    {
        public int DefultSceDataId { get; set; }
        public Nullable<int> iActvtScenarioId { get; set; }
        public Nullable<int> iDevId { get; set; }
        public Nullable<int> iAlertType { get; set; }
        public Nullable<int> iParm1 { get; set; }
        public Nullable<int> iParm2 { get; set; }
        public Nullable<int> iParm3 { get; set; }
        public Nullable<int> iParm4 { get; set; }
    }
}
