namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules
{
    /// <summary>Base of the limits a rules policy sets; each kind is resolved by its interface's name.</summary>
    public abstract class AdlRulesLimitBase : IAdlRulesLimitBase
    {
    }
}
