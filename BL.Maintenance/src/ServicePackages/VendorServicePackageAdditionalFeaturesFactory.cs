/*
 * Builds the additional-features object for a vendor service package. It looks the package up by
 * vendor id and package code, then resolves an implementation from the IoC container under the
 * package's entity class identifier. If the identifier is empty or resolution fails, it falls back
 * to the default registration. The resolved object then parses the supplied JSON and is returned.
 */
using Newtonsoft.Json.Linq;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.Entites;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages
{
	public class VendorServicePackageAdditionalFeaturesFactory : IVendorServicePackageAdditionalFeaturesFactory
    {
		private readonly IServicePackageDataAccess _servicePackageDataAccess;
    	private readonly Logger _logger = new Logger(typeof(VendorServicePackageAdditionalFeaturesFactory), ElraRaLogicalUnit.MAINT);

		public VendorServicePackageAdditionalFeaturesFactory(IServicePackageDataAccess servicePackageDataAccess)
		{
            _servicePackageDataAccess = servicePackageDataAccess;
        }

		public IVendorServicePackageAdditionalFeatures Get(IVendorServicePackageIdentifier servicePackageIdentifier, JObject additionalFeaturesObject)
        {
            IVendorServicePackageAdditionalFeatures result;
            IVendorServicePackage package = _servicePackageDataAccess.GetPackage(servicePackageIdentifier.VendorId, servicePackageIdentifier.PackageCode);

            IVendorServicePackageAdditionalFeatures additionalFeatures = null;
            try
            {
                if (!string.IsNullOrEmpty(package.EntityClassIdentifier))
                {
                    additionalFeatures = IocManager.Instance.Resolve<IVendorServicePackageAdditionalFeatures>(package.EntityClassIdentifier);
                }
			}
            catch (IocResolutionFailedException iocResolutionFailedException)
            {
                _logger.Error(iocResolutionFailedException, "Get");
            }

            // This null check also covers an empty or null entity class identifier, where no
            // resolution was tried.
            if (additionalFeatures == null)
            {
                // This resolution is not inside the try, so a failure here reaches the caller.
                additionalFeatures = IocManager.Instance.Resolve<IVendorServicePackageAdditionalFeatures>(VendorServicePackageAdditionalFeatures.RegistrationNameDefault);
			}

            // The chosen implementation fills itself from the JSON, so the object's state depends
            // on which registration was resolved.
            additionalFeatures.Parse(additionalFeaturesObject);

            result = additionalFeatures;

            return result;
		}
    }
}
