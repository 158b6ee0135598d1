using System.Globalization;
using ElraRa.Infrastructure.Enums.Resources;
using ElraRa.Infrastructure.Exceptions.Resources;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Resources;

namespace ADLResources;


/// <summary>Localized texts stored in the database, looked up by the language whose key is the culture name.</summary>
public class ResourceHelper
{
    public static ResourceHelper Instance { get; } = new ResourceHelper();

    /// <summary>The stored text of the key, narrowed by vendor, secondary key and service package when given; the key itself when none is stored, unless throwWhenMissing.</summary>
    public string GetResource(CultureInfo culture, ResourceLocalizedEntityTypesEnum entityType, string key, bool throwWhenMissing, int? vendorId, string secondaryKey, int? servicePackageId)
    {
        var language = IocManager.Instance.Resolve<IADLUserDataAccess>().GetLanguages()
            .FirstOrDefault(o => string.Equals(o.LanguageKey, culture.Name, StringComparison.OrdinalIgnoreCase));
        var value = language == null
            ? null
            : IocManager.Instance.Resolve<IResourceLocalizedDataAccess>()
                .GetLocalizedResources(language.LanguageId, entityType, key, vendorId)
                .Where(o => (secondaryKey == null || o.SecondaryKey == secondaryKey) && (servicePackageId == null || o.ServicePackageId == servicePackageId))
                .Select(o => o.Value)
                .FirstOrDefault();
        if (value == null && throwWhenMissing)
        {
            throw new ResourceException($"No {entityType} resource '{key}' for culture {culture.Name}", null);
        }

        return value ?? key;
    }
}
