namespace ElraRa.Infrastructure.ServicePackages;

public interface IVendorNames : IEnumerable<KeyValuePair<int, string>>
{
    void AddOrUpdate(int languageId, string name);
}
