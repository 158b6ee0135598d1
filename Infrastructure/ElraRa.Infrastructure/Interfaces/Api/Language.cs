/*
 * Plain settable implementation of ILanguage with no logic of its own; its values default to zero,
 * null or false.
 */
namespace ElraRa.Infrastructure.Interfaces.Api
{
    public class Language : ILanguage
    {
        public int LanguageId { get; set; }
        public string LanguageName { get; set; }
        public string LanguageKey { get; set; }
        public string CountryName { get; set; }
        public bool RightToLeft { get; set; }
        public string InLanguage { get; set; }
    }
}
