/*
 * Entity logging a run against an ActvtProcTblId: the log time, the max id reached, the next
 * update time, the last run time and the previous run's max id.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtProcLogTbl
{
    public int ActvtProcLogId { get; set; }

    public int? ActvtProcTblId { get; set; }

    public DateTime? ActvtLogTimeDate { get; set; }

    public int? ActvtProcMaxId { get; set; }

    public DateTime? NxtUpdateTimeDate { get; set; }

    public DateTime? LastRunUtc { get; set; }

    public int? PreviousRunMaxId { get; set; }
}
