/*
 * Holds one configuration row whose type, iCpId, iDevId, iRtGroupId and IndicatorId are all
 * nullable ints, with eight free string slots, iCnfigVal1 to iCnfigVal8; this class gives those
 * slots no meaning or format.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    using System;
    
    public partial class RtConfigTbl
    {
        public int iRtConfigId { get; set; }
        public Nullable<int> iRtConfigType { get; set; }
        public Nullable<int> iCpId { get; set; }
        public Nullable<int> iDevId { get; set; }
        public Nullable<int> iRtGroupId { get; set; }
        public string iCnfigVal1 { get; set; }
        public string iCnfigVal2 { get; set; }
        public string iCnfigVal3 { get; set; }
        public string iCnfigVal4 { get; set; }
        public string iCnfigVal5 { get; set; }
        public string iCnfigVal6 { get; set; }
        public string iCnfigVal7 { get; set; }
        public string iCnfigVal8 { get; set; }
        public Nullable<int> IndicatorId { get; set; }
    }
}
