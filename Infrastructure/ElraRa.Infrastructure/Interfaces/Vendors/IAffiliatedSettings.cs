/*
 * Contract for affiliated account defaults: street address, city, state, zip and template strings,
 * plus whether removing accounts is supported.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public interface IAffiliatedSettings
{
    string AffiliatedDefaultAccountAddress { get; set; }
    string AffiliatedDefaultAccountCity { get; set; }
    string AffiliatedDefaultAccountState { get; set; }
    string AffiliatedDefaultAccountZip { get; set; }
    string AffiliatedDefaultAccountTemplate { get; set; }
    bool AffiliatedSupportAccountRemove { get; set; }
}
