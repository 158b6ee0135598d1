/*
 * Turns a stored int into a definition type by plain cast; e.g. 7 yields an unnamed value.
 */
namespace ElraRa.Infrastructure.Enums.Adl;

public static class AdlRuleDefinitionTypeEnumExt
{
    public static AdlRuleDefinitionTypeEnum GetDefinitionType(this int definitionType)
    {
        return (AdlRuleDefinitionTypeEnum)definitionType;
    }
}
