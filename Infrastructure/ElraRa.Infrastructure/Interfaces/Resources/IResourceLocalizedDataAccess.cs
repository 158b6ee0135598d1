/*
 * Reads localized resource values by language and entity type, optionally narrowed by key and
 * vendor. The second method selects by entity type alone.
 */
using ElraRa.Infrastructure.Entites.Resources;
using ElraRa.Infrastructure.Enums.Resources;

namespace ElraRa.Infrastructure.Interfaces.Resources;

public interface IResourceLocalizedDataAccess
{
    ResourceLocalizedValueDtoCollection GetLocalizedResources(int languageId, ResourceLocalizedEntityTypesEnum entityType, string key = "", int? vendorId = null);
    ResourceLocalizedValueDtoCollection GetLocalizedResourcesForEntityType(ResourceLocalizedEntityTypesEnum entityType);
}
