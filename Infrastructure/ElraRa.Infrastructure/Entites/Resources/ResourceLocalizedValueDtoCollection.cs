/*
 * A plain list of localized resource values, adding no members.
 */
namespace ElraRa.Infrastructure.Entites.Resources;

public class ResourceLocalizedValueDtoCollection : List<ResourceLocalizedValueDto>
{
}
