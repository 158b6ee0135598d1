/*
 * Entity with the scenario, device, alert-type, four parameter and state columns of
 * ActvtSceDataTbl, but with no bBypass or navigation and an int iState.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtSceDataTableOverRide
{
    public int SceDataId { get; set; }

    public int? iActvtScenarioId { get; set; }

    public int? iCpId { get; set; }

    public int? iDevId { get; set; }

    public int? iAlertType { get; set; }

    public int? iParm1 { get; set; }

    public int? iParm2 { get; set; }

    public int? iParm3 { get; set; }

    public int? iParm4 { get; set; }

    public int? iState { get; set; }
}
