/*
 * One endpoint's settings: client id, content type, HTTP method and URL, matching the fields of
 * the same names on AffiliatedRequestBase.
 */
namespace ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;

public interface IAffiliatedConfigurationRequestParameters
{
    string ClientId { get; set; }
    string ContentType { get; set; }
    string Method { get; set; }
    string Url { get; set; }
}
