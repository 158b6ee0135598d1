/*
 * Holds debug output tied to a nullable iRtConfigId: three nullable dates and seven free-form
 * strings, Debug1 to Debug7, which this class gives no fixed meaning.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class TrendDebugTbl
    {
        public int TrendDebugId { get; set; }
        public Nullable<int> iRtConfigId { get; set; }
        public Nullable<System.DateTime> DbgDt1 { get; set; }
        public Nullable<System.DateTime> DbgDt2 { get; set; }
        public Nullable<System.DateTime> DbgDt3 { get; set; }
        public string Debug1 { get; set; }
        public string Debug2 { get; set; }
        public string Debug3 { get; set; }
        public string Debug4 { get; set; }
        public string Debug5 { get; set; }
        public string Debug6 { get; set; }
        public string Debug7 { get; set; }
    }
}
