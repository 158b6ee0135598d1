/*
 * Contract for a language entry: id, name, key, country, whether its text runs right to left, and
 * an InLanguage string.
 */
namespace ElraRa.Infrastructure.Interfaces.Api
{
    public interface ILanguage
    {
        int LanguageId { get; set; }
        string LanguageName { get; set; }
        string LanguageKey { get; set; }
        string CountryName { get; set; }
        bool RightToLeft { get; set; }
        string InLanguage { get; set; }
    }
}
