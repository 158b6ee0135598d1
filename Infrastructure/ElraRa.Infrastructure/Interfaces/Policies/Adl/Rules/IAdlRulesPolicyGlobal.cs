/*
 * Declares vendor-wide caps on ADL rules: the most rules and the most periods allowed, plus a
 * ceiling for each rule definition type on rule values and on period values.
 */
using System.Collections.Generic;
using ElraRa.Infrastructure.Enums.Adl;

namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public interface IAdlRulesPolicyGlobal
    {
        int MaxNumberOfRules { get; set; }
        int MaxNumberOfPeriods { get; set; }
        IDictionary<AdlRuleDefinitionTypeEnum, int> MaxValueRuleDefinitionType { get; }
        IDictionary<AdlRuleDefinitionTypeEnum, int> MaxValuePeriodDefinitionType { get; }
    }
}
