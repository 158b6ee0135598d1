/*
 * The Guid identity that AdlAccountRules matches rules and periods by.
 */
namespace ElraRa.Infrastructure.Interfaces.Policies.Adl.Rules;

public interface IAdlRuleSystemId
{
    Guid SystemId { get; set; }
}
