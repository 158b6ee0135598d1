/*
 * Entity for a scenario with config set and config ids, text and an optional time window; its
 * ActvtSceDataTbl rows start as an empty set.
 */
using System;
using System.Collections.Generic;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtScenarioTbl
{
    public int iActvtScenarioId { get; set; }

    public int? iScenCnfigSetId { get; set; }

    public int? iScenCnfigId { get; set; }

    public string Text { get; set; }

    public DateTime? StartTime { get; set; }

    public DateTime? EndTime { get; set; }

    public virtual ICollection<ActvtSceDataTbl> ActvtSceDataTbl { get; set; } = new HashSet<ActvtSceDataTbl>();
}
