/*
 * One key/value string pair, set through the constructor and still settable afterwards.
 */
namespace ElraRa.Infrastructure.ServicePackages;

public class VendorServicePackageAdditionalFeaturesParameterDto
{
    public VendorServicePackageAdditionalFeaturesParameterDto(string key, string value)
    {
        Key = key;
        Value = value;
    }

    public string Key { get; set; }

    public string Value { get; set; }
}
