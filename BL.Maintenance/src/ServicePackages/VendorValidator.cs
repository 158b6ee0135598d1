/*
 * Decides whether a vendor's service package passes validation. ShouldRun matches an identifier
 * against a constant key, ignoring case. Validate asks every registered package validator that
 * accepts the vendor id and code name.
 */
using System;
using System.Linq;
using ElraRa.Infrastructure.ExternalParties;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.ServicePackages;

namespace BL.Maintenance.ServicePackages
{
    public class VendorValidator : IVendorValidator
    {

        private int _vendorId;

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


        public bool ShouldRun(string identifier)
        {
            return BralatraConstants.BralatraSFDCKey.Equals(identifier, StringComparison.InvariantCultureIgnoreCase);
        }

        public bool Validate(int vendorId, string codeName)
        {
            // Where is lazy, so each validator's ShouldRun is called during the loop. If no
            // validators match, the loop is skipped and the result is true.
            var validators = IocManager.Instance.ResolveAll<IVendorServicePackageValidator>().Where(o => o.ShouldRun(vendorId, codeName));
            
            foreach (var item in validators)
            {
                // The first failing validator stops the check, and later validators are neither
                // filtered nor run.
                if (!item.Validate())
                {
                    return false;
                }
            }

            return true;
        }

      
    }
}
