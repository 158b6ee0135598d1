/*
 * Holds one flow row linking an optional security level id, state id and command set id.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "FlowTbl"
    /// </summary>
    public class FlowTbl
    {
        public int iFlowId { get; set; }
        public Nullable<int> SecurityLevelId { get; set; }
        public Nullable<int> iStateId { get; set; }
        public Nullable<int> iCmdSetId { get; set; }
    }
}
