/*
 * Report rule row linking a report set to an activity subset, rule, periods, grade, group and
 * sequence, with a heuristic margin and units.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ReportRulesTbl
{
    public int iReportSetId { get; set; }

    public int? iActvtSubSetId { get; set; }

    public int? iRuleId { get; set; }

    public int? iRulePeriodId { get; set; }

    public string iRuleTxt { get; set; }

    /// <summary>
    /// A nullable double, so a rule can have no margin.
    /// </summary>
    public double? dHeuristicMargin { get; set; }

    public int? iMainPeriodId { get; set; }

    public int? iGrade { get; set; }

    public int? iRuleGroupId { get; set; }

    public int? iSequenceId { get; set; }

    /// <summary>
    /// Six output texts, one for each level: low, high, no activity, very low, very high and
    /// normal.
    /// </summary>
    public string sRuleTxtLow { get; set; }

    public string sRuleTxtHigh { get; set; }

    public string sRuleTxtNoActvt { get; set; }

    public string sRuleTxtVryLow { get; set; }

    public string sRuleTxtVryHigh { get; set; }

    public string sRuleTxtNormal { get; set; }

    /// <summary>
    /// Nullable int beside the level texts.
    /// </summary>
    public int? iRuleThType { get; set; }

    public string Units { get; set; }
}
