/*
 * Entity holding nullable doubles per iCpId and iReportSetId: dProbability, dAverage, dStdv, dMin,
 * dMax, and low, mid and high thresholds.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtLogicThresholdTbl
{
    public int iActvtLogicThresholdId { get; set; }

    public int? iCpId { get; set; }

    public int? iReportSetId { get; set; }

    public double? dProbability { get; set; }

    public double? dAverage { get; set; }

    public double? dStdv { get; set; }

    public double? dMin { get; set; }

    public double? dMax { get; set; }

    public double? ThresholdLow { get; set; }

    public double? ThresholdMid { get; set; }

    public double? ThresholdHigh { get; set; }
}
