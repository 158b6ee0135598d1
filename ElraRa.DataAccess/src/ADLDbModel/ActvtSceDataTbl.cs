/*
 * Entity holding data for one ActvtScenarioTbl through iActvtScenarioId and its navigation, with
 * bypass, alert type, four parameters and a short iState.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtSceDataTbl
{
    public int SceDataId { get; set; }

    public int? iCpId { get; set; }

    public int? iDevId { get; set; }

    public int? bBypass { get; set; }

    public int? iActvtScenarioId { get; set; }

    public int? iAlertType { get; set; }

    public int? iParm1 { get; set; }

    public int? iParm2 { get; set; }

    public int? iParm3 { get; set; }

    public int? iParm4 { get; set; }

    public short? iState { get; set; }

    public virtual ActvtScenarioTbl ActvtScenarioTbl { get; set; }
}
