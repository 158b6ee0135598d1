/*
 * A localized text value for a language and entity type, looked up by key and secondary key;
 * vendor and service package are optional.
 */
using ElraRa.Infrastructure.Enums.Resources;

namespace ElraRa.Infrastructure.Entites.Resources;


public class ResourceLocalizedValueDto
{
    public int? VendorId { get; set; }

    public int LanguageId { get; set; }

    public ResourceLocalizedEntityTypesEnum EntityType { get; set; }

    public string Key { get; set; }

    public string Value { get; set; }

    public string SecondaryKey { get; set; }

    public int? ServicePackageId { get; set; }
}
