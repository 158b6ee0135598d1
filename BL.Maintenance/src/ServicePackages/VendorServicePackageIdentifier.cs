/*
 * Holds a vendor number and a package code as a mutable pair behind
 * IVendorServicePackageIdentifier, with no checks on either value.
 */
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages
{
    public class VendorServicePackageIdentifier : IVendorServicePackageIdentifier
    {
        private int _vendorId;
        private string _packageCode;

        /// <summary>
        /// PackageCode starts as an empty string rather than null, while VendorId keeps its default
        /// of zero.
        /// </summary>
        public VendorServicePackageIdentifier()
        {
            PackageCode = string.Empty;
        }
        public int VendorId
        {
            get
            {
                return _vendorId;
            }
            set
            {
                _vendorId = value;
            }
        }

        public string PackageCode
        {
            get
            {
                return _packageCode;
            }
            // Stores the value as given, so null can still replace the empty default.
            set
            {
                _packageCode = value;
            }
        }
    }
}
