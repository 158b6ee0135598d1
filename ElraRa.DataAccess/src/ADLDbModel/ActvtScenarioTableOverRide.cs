/*
 * Entity with the config ids, text and time window of ActvtScenarioTbl, but without its data
 * collection.
 */
using System;

namespace ElraRa.DataAccess.ADLDbModel;

public class ActvtScenarioTableOverRide
{
    public int iActvtScenarioId { get; set; }

    public int? iScenCnfigSetId { get; set; }

    public int? iScenCnfigId { get; set; }

    public string Text { get; set; }

    public DateTime? StartTime { get; set; }

    public DateTime? EndTime { get; set; }
}
