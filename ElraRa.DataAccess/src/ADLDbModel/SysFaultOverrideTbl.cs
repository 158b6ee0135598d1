/*
 * Describes an override over a nullable start and end date for a target id, with an immediate flag
 * and a state number.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class SysFaultOverrideTbl
    {
        public int iSysFaultOverrideId { get; set; }
        public Nullable<System.DateTime> dOverrideStartDate { get; set; }
        public Nullable<System.DateTime> dOverrideEndDate { get; set; }
        public Nullable<int> iTargetId { get; set; }
        public Nullable<bool> bImmediate { get; set; }
        public Nullable<int> iState { get; set; }
    }
}
