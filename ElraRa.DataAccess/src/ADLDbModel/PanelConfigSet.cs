/*
 * Links a panel to a config set by id, with a UTC update time and a rule definition type.
 */
namespace ElraRa.DataAccess.ADLDbModel;

public class PanelConfigSet
{
    public int Id { get; set; }

    public int PanelId { get; set; }

    public int ConfigSetId { get; set; }

    public DateTime UpdateDateUtc { get; set; }

    public string RuleDefinitionType { get; set; }

    public virtual CpTbl Panel { get; set; }
}
