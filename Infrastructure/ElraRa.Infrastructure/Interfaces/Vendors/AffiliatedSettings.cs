/*
 * Plain settable defaults for affiliated accounts: address, city, state, zip and template strings,
 * which are null until set. A flag for whether account removal is supported is false by default.
 */
namespace ElraRa.Infrastructure.Interfaces.Vendors;

public class AffiliatedSettings : IAffiliatedSettings
{
    public string AffiliatedDefaultAccountAddress { get; set; }
    public string AffiliatedDefaultAccountCity { get; set; }
    public string AffiliatedDefaultAccountState { get; set; }
    public string AffiliatedDefaultAccountZip { get; set; }
    public string AffiliatedDefaultAccountTemplate { get; set; }
    public bool AffiliatedSupportAccountRemove { get; set; }
}
