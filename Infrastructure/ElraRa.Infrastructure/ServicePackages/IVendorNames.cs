/*
 * Vendor names keyed by language id, enumerable as pairs, with lookup and upsert.
 */
namespace ElraRa.Infrastructure.ServicePackages;

public interface IVendorNames : IEnumerable<KeyValuePair<int, string>>
{
    string GetByLanguageOrDefault(int languageId);
    void AddOrUpdate(int languageId, string name);
}
