/*
 * Holds a message text keyed by iMsgId, with an optional function id.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel
{
    /// <summary>
    /// "FreeTxtMsgTbl"
    /// </summary>
    public class FreeTxtMsgTbl
    {
        public int iMsgId { get; set; }
        public string MsgTxt { get; set; }
        public Nullable<int> iFunctionId { get; set; }
    }
}
