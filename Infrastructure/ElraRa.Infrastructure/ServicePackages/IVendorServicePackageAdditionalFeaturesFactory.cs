namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IVendorServicePackageAdditionalFeaturesFactory
    {
    }
}
