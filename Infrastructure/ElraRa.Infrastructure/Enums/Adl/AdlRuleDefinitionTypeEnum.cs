/*
 * Rule definition kinds, Emergency (0) to Period (4); GetDefinitionType casts ints into it.
 */
namespace ElraRa.Infrastructure.Enums.Adl
{
    public enum AdlRuleDefinitionTypeEnum
    {
        Emergency,
        Analytic,
        ChannelSettings,
        Rule,
        Period
    }
}
