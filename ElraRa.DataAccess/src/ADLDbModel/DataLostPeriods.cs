using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "DataLostPeriods" represents all the lost periods on all the activity control panels in the system.
    /// </summary>
    public class DataLostPeriods 
    {
        public int Id { get; set; }
        /// <summary>
        /// Every period must belong to a panel. The Panel navigation resolves this id.
        /// </summary>
        public int PanelId { get; set; }
        public System.DateTime Started { get; set; }
        /// <summary>
        /// A null end means the period was still open when the row was written. Duration is also
        /// nullable in that case.
        /// </summary>
        public Nullable<System.DateTime> Ended { get; set; }
        public Nullable<double> Duration { get; set; }
        public int RowType { get; set; }

        /// <summary>
        /// The local and UTC starts are both required. The UTC end is nullable in the same way as
        /// the local end.
        /// </summary>
        public DateTime StartedUtc { get; set; }
        public DateTime? EndedUtc { get; set; }
        public DateTime? CreatedUtc { get; set; }

        public virtual CpTbl Panel { get; set; }
    }
}
