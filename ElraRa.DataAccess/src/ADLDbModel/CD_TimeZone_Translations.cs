/*
 * Join row giving a time zone's Name in one language; LanguageCode and TimeZoneId match the two
 * navigation properties.
 */
namespace ElraRa.DataAccess.ADLDbModel
{
    public class CD_TimeZone_Translations
    {
        public byte LanguageCode { get; set; }
        public int TimeZoneId { get; set; }
        public string Name { get; set; } = null!;

        public virtual CD_Language CD_Language { get; set; } = null!;
        public virtual CD_TimeZone CD_TimeZone { get; set; } = null!;
    }
}
