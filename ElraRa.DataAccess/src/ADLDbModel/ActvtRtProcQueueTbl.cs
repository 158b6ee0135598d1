/*
 * Entity for a queued item written by AlertHandlerDataAccess.AddAlertRtProc, which fills every
 * column from its arguments except the key and CreatedUtc.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtRtProcQueueTbl
{
    public int iQueueItemId { get; set; }

    public int iCpId { get; set; }

    public int iDevId { get; set; }

    public DateTime? dTime { get; set; }

    public DateTime? dLogTime { get; set; }

    public string iType { get; set; }

    public int? iParam1 { get; set; }

    public int? iParam2 { get; set; }

    public int? iParam3 { get; set; }

    public int? iParam4 { get; set; }

    public int? iParam5 { get; set; }

    public int? iState { get; set; }

    public string originalMsg { get; set; }

    public DateTime? PanelUtcTime { get; set; }

    public DateTime? ServerUtcTime { get; set; }

    /// <summary>
    /// Set from the UTC DateTimeService at insert time, apart from the caller-supplied
    /// ServerUtcTime.
    /// </summary>
    public DateTime? CreatedUtc { get; set; }
}
