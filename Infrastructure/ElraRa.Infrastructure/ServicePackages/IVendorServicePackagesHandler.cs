namespace ElraRa.Infrastructure.ServicePackages
{
    public interface IVendorServicePackagesHandler
    {
    }
}
