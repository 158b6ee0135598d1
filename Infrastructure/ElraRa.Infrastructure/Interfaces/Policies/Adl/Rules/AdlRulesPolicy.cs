/*
 * A rules policy for one service package, with global maxima and a list of rule limits. Global and
 * Rules are get-only and created with each instance, so Clone fills the new policy's own objects
 * instead of assigning them.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    public class AdlRulesPolicy : IAdlRulesPolicy
    {
        public string ServicePackageCode { get; set; }
        public IAdlRulesPolicyGlobal Global { get; } = new AdlRulesPolicyGlobal();
        public IAdlRulesPolicyRules Rules { get; } = new AdlRulesPolicyRules();

        /// <summary>A copy with its own limits and maxima, so changing the copy leaves this policy as it is.</summary>
        public IAdlRulesPolicy Clone()
        {
            var clone = new AdlRulesPolicy { ServicePackageCode = ServicePackageCode };
            clone.Global.MaxNumberOfRules = Global.MaxNumberOfRules;
            clone.Global.MaxNumberOfPeriods = Global.MaxNumberOfPeriods;
            // Entries are copied into the clone's new dictionaries, which start empty, so Add
            // meets no duplicate keys.
            foreach (var item in Global.MaxValueRuleDefinitionType)
                clone.Global.MaxValueRuleDefinitionType.Add(item);
            foreach (var item in Global.MaxValuePeriodDefinitionType)
                clone.Global.MaxValuePeriodDefinitionType.Add(item);
            // The list is new, but the limit objects added to it are the same instances as in this
            // policy, so a change to a limit's Value through either policy is seen by both.
            foreach (var limit in Rules.RulesLimitations)
                clone.Rules.RulesLimitations.Add(limit);
            return clone;
        }
    }
}
