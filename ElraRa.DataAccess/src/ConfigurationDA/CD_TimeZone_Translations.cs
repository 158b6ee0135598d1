/*
 * Name of one time zone in one language, joined to both by LanguageCode and TimeZoneId.
 */
namespace ElraRa.DataAccess.ConfigurationDA;

public partial class CD_TimeZone_Translations
{
    public byte LanguageCode { get; set; }

    public int TimeZoneId { get; set; }

    public string Name { get; set; }

    public virtual CD_Language CD_Language { get; set; }

    public virtual CD_TimeZone CD_TimeZone { get; set; }
}
