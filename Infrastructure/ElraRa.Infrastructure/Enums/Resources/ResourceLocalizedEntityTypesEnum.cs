/*
 * Localized entity types; EntityTypeMobilePhone is the only member, valued 0.
 */
namespace ElraRa.Infrastructure.Enums.Resources;

public enum ResourceLocalizedEntityTypesEnum
{
    EntityTypeMobilePhone,
}
