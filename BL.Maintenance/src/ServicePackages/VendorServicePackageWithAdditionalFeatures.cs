using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages
{
	/// <summary>
	/// A vendor service package that also carries an additional-features object, held in a plain
	/// get/set property with no checks.
	/// </summary>
	public class VendorServicePackageWithAdditionalFeatures : VendorServicePackage, IVendorServicePackageWithAdditionalFeatures
	{
    	private IVendorServicePackageAdditionalFeatures _additionalFeatures;

		public IVendorServicePackageAdditionalFeatures AdditionalFeatures
        {
        	get
            {
                return _additionalFeatures;
            }

			set
            {
                _additionalFeatures = value;
            }
        }
	}
}
