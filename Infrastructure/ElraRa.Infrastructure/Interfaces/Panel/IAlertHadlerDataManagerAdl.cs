/*
 * Data calls for ADL alert handling. They add a real-time alert row with its times and up to five
 * optional parameters, update the activity alert status and return the max sub-status group id,
 * run select statement text into a DataTable, set a panel's bypass flag, and add an alert handler
 * row, returning an int.
 */
using System.Data;

namespace ElraRa.Infrastructure.Interfaces.Panel;

public interface IAlertHadlerDataManagerAdl
{
    void AddAlertRtProc(int iCpId, int iDevId, DateTime dTime, DateTime dLogTime, string iType, int? iParam1, int? iParam2, int? iParam3, int? iParam4, int? iParam5, int iState, string originalMsg, DateTime panelUtcTime, DateTime serverUtcTime);
    int UpdateActvtAlrtStsTblAndGetMaxSubStsGrpId(int panelId, int alrtHndlrId);
    DataTable GetDataTableForSelect(string selectStatement);
    void SetBypassForCpUsrTbl(int panelId, bool bypassValue);
    int AddToAlrtHndlrTbl(DateTime alertTime, string sessionLabel);
}
