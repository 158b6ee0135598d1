/*
 * Entity for a logic setting under an iSetId, with optional subset, sequence and device ids,
 * duration bounds, span, interval and ratio values. It also holds volume options: an on flag, an
 * algorithm number, three heuristic levels and two state names.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtLogicTbl
{
    public int iActvtLogicId { get; set; }

    public int iSetId { get; set; }

    public int? iSubSetId { get; set; }

    public int? iSequenceId { get; set; }

    public int? iDevId { get; set; }

    public int? iMinDuration { get; set; }

    public int? iMaxDuration { get; set; }

    public double? iSpan { get; set; }

    public int? iAnalysisTypeId { get; set; }

    public int? iIntrvl { get; set; }

    public double? fGrdRto { get; set; }

    public int? iReportRulesetId { get; set; }

    public bool? bUseActvtVol { get; set; }

    public int? iActvtVolAlgorithm { get; set; }

    /// <summary>
    /// Low, mid and high are separate nullable ints, and no ordering between them is enforced here.
    /// </summary>
    public int? iActvtVolHeuristicLow { get; set; }

    public int? iActvtVolHeuristicMid { get; set; }

    public int? iActvtVolHeuristicHigh { get; set; }

    public bool? bShowActvtChart { get; set; }

    public string sVolStateName { get; set; }

    public string sVolStateHighName { get; set; }

    public int? UnknownLocationThreshold { get; set; }
}
