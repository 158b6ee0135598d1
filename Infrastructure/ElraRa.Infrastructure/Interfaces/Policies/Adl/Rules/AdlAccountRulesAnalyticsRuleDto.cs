/*
 * A flat rule for the analytics DTO, linked to its period by numeric and external id.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public class AdlAccountRulesAnalyticsRuleDto
{
    public int PeriodId { get; set; }

    public Guid PeriodExternalId { get; set; }

    public int GroupDeviceId { get; set; }

    public int ActivityTypeLogic { get; set; }

    public int DevRoomId { get; set; }

    public bool IsGroup { get; set; }

    /// <summary>
    /// MemberwiseClone keeps the runtime type, so a subclass instance clones with its extra field.
    /// Every field is a value type, so the copy is independent.
    /// </summary>
    public AdlAccountRulesAnalyticsRuleDto Clone()
    {
        return (AdlAccountRulesAnalyticsRuleDto)MemberwiseClone();
    }
}
