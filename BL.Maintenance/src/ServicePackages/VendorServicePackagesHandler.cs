/*
 * Checks whether a vendor's service package may be assigned to an account or panel, stores the
 * assignment, and passes package reads and writes through to data access. SetServicePackage runs
 * the account-based Validate before it writes. Both Validate overloads apply the same chain: the
 * package must exist and be enabled for new accounts, the panel's service package code must be in
 * the package's allowed list, the device type must match, and then the registered vendor
 * validators run. A failed check throws ServicePackageValidationException or
 * DeviceTypeValidationException carrying a ResponseCode. The try/catch blocks rethrow with
 * `throw;`, which keeps the original stack trace.
 */
using System.Collections.Generic;
using System.Linq;
using ElraRa.Infrastructure.Interfaces.Validations;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.ServicePackages;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Panel;
using LORRITOR.Zeus.Core.Model.Enums;
using ElraRa.Infrastructure.Enums;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Entites.User;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Entites.ServicePackges;

namespace BL.Maintenance.ServicePackages
{
    public class VendorServicePackagesHandler : IVendorServicePackagesHandler
    {
        private readonly IAllowedActionsValidatorHandler _allowedActionsValidatorHandler;
        private readonly IServicePackageDataAccess _servicePackageDataAccess;
        private readonly IVendorsDal _vendorsDal;
        private readonly IPanelsDataManagerAdl _panelsDataManagerAdl;
        private readonly IAlertPreferencesDefaultsDal _alertPreferencesDefaultsDal;

        public VendorServicePackagesHandler(IAllowedActionsValidatorHandler allowedActionsValidatorHandler,
            IServicePackageDataAccess servicePackageDataAccess,
            IVendorsDal vendorsDal,
            IPanelsDataManagerAdl panelsDataManagerAdl,
            IAlertPreferencesDefaultsDal alertPreferencesDefaultsDal)
        {
            _allowedActionsValidatorHandler = allowedActionsValidatorHandler;
            _servicePackageDataAccess = servicePackageDataAccess;
            _vendorsDal = vendorsDal;
            _panelsDataManagerAdl = panelsDataManagerAdl;
            _alertPreferencesDefaultsDal = alertPreferencesDefaultsDal;
        }

        /// <summary>
        /// The write happens only when Validate returns true. Validate throws on every failed check
        /// instead of returning false, so a rejected package reaches the caller as an exception and
        /// nothing is stored. Because isNewAccount keeps its default of false here, account
        /// ownership is always checked.
        /// </summary>
        public void SetServicePackage(string account,
            IVendorServicePackageIdentifier servicePackage,
            IVendorServicePackageAdditionalFeatures? additionalFeatures)
        {
            if (Validate(account, servicePackage))
            {
                _servicePackageDataAccess.SetServicePackage(account, servicePackage, additionalFeatures);
            }
        }

        /// <summary>
        /// Both Validate overloads share this lookup, so a package must have EnabledForNewAccount
        /// set even when it is checked against an existing account. A missing package throws
        /// ServicePackageNotSet and a disabled one throws ServicePackageDisabled. The first check
        /// comes before the property read, so a null package never reaches that read.
        /// </summary>
        private IVendorServicePackage InternalValidate(IVendorServicePackageIdentifier servicePackage)
        {
            try
            {
                IVendorServicePackage vendorServicePackage = _servicePackageDataAccess.GetPackage(servicePackage.VendorId, servicePackage.PackageCode);

                if (vendorServicePackage == null)
                {
                    throw new ServicePackageValidationException { Response = ResponseCode.ServicePackageNotSet };
                }

                if (!vendorServicePackage.EnabledForNewAccount)
                {
                    throw new ServicePackageValidationException { Response = ResponseCode.ServicePackageDisabled };
                }

                return vendorServicePackage;
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// The vendor is looked up by the package identifier's VendorId. Each Validate overload
        /// calls this only after its panel and device-type checks have passed.
        /// </summary>
        private void InternalValidateExtenders(IVendorServicePackageIdentifier servicePackage)
        {
            try
            {
                var vendor = _vendorsDal.GetVendor(servicePackage.VendorId, true);

                // Every registered IVendorValidator is resolved each call and only those whose
                // ShouldRun accepts the vendor's external id are run; a validator rejects by
                // throwing or by returning false.
                foreach (var validator in IocManager.Instance.ResolveAll<IVendorValidator>()
                                             .Where(o => o.ShouldRun(vendor.VendorExternalId)))
                {
                    // A validator that returns false gets the same ServicePackageNotCompatible
                    // code as a panel-code mismatch. The caller therefore cannot tell these two
                    // failures apart by the response code alone.
                    if (!validator.Validate(vendor.VendorId, servicePackage.PackageCode))
                    {
                        throw new ServicePackageValidationException { Response = ResponseCode.ServicePackageNotCompatible };
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure throws: ownership, package existence
        /// and enablement, panel code membership, device-type match, then the vendor validators.
        /// Passing isNewAccount as true skips only the ownership check.
        /// </summary>
        public bool Validate(string account, IVendorServicePackageIdentifier servicePackage, bool isNewAccount = false)
        {
            try
            {
                if (!isNewAccount && !_allowedActionsValidatorHandler.IsAccountBelongsToVendor(servicePackage.VendorId, account))
                {
                    throw new ServicePackageValidationException { Response = ResponseCode.AccountInvalidParametersError };
                }

                var vendorServicePackage = InternalValidate(servicePackage);

                // The account's panel hardware supplies the panel's service package. That value is
                // cast to int so it can be compared with ControlPanelServicePackageCodes. For
                // example, a panel package that casts to 3 against allowed codes {1, 2} throws
                // ServicePackageNotCompatible.
                var panelHardwareId = _panelsDataManagerAdl.GetPanelHardwareServicePackageId(account);

                if (!vendorServicePackage.ControlPanelServicePackageCodes.Contains((int)panelHardwareId.PanelServicePackage))
                {
                    throw new ServicePackageValidationException { Response = ResponseCode.ServicePackageNotCompatible };
                }

                // This overload checks the device type by account number. The other overload
                // passes an explicit device type instead.
                if (!_panelsDataManagerAdl.CheckDeviceTypeMatchControlPanelServicePackageId(account, (int)panelHardwareId.PanelServicePackage))
                {
                    throw new DeviceTypeValidationException { Response = ResponseCode.ServicePackageNotMatchDeviceType };
                }

                InternalValidateExtenders(servicePackage);

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// This overload never checks account ownership. Panel service package and device type come
        /// from the supplied DTO rather than from an account lookup, so it can validate a hardware
        /// combination that has no account.
        /// </summary>
        public bool Validate(IVendorServicePackageIdentifier servicePackage, ServicePackagePanelWareTypeDto panelWareType)
        {
            try
            {
                var vendorServicePackage = InternalValidate(servicePackage);

                if (!vendorServicePackage.ControlPanelServicePackageCodes.Contains((int)panelWareType.PanelServicePackage))
                {
                    throw new ServicePackageValidationException { Response = ResponseCode.ServicePackageNotCompatible };
                }

                // Both enum values are cast to int before they go to the device-type match check.
                if (!_panelsDataManagerAdl.CheckDeviceTypeMatchControlPanelServicePackageId((int)panelWareType.PanelDeviceType, (int)panelWareType.PanelServicePackage))
                {
                    throw new DeviceTypeValidationException { Response = ResponseCode.ServicePackageNotMatchDeviceType };
                }

                InternalValidateExtenders(servicePackage);

                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Looks up the account's panel hardware and hands its device type and service package to
        /// the overload below. ignoreDisabledForNew keeps its default of false.
        /// </summary>
        public IVendorServicePackage GetDefault(int vendorId, string accountNumber)
        {
            try
            {
                var panelHardwareId = _panelsDataManagerAdl.GetPanelHardwareServicePackageId(accountNumber);

                return GetDefault(vendorId, panelHardwareId.DeviceType, panelHardwareId.PanelServicePackage);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The vendor's full package collection is loaded on each call, and the default is picked
        /// by that collection's own GetDefault. ignoreDisabledForNew is passed through unchanged.
        /// </summary>
        public IVendorServicePackage GetDefault(int vendorId, PanelDeviceTypes panelDeviceType, PanelServicePackages panelServicePackage, bool ignoreDisabledForNew = false)
        {
            try
            {
                return _servicePackageDataAccess
                    .GetPackages(vendorId)
                    .GetDefault(panelServicePackage, panelDeviceType, ignoreDisabledForNew);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the data-access result as is, so callers must handle a null package. Unlike
        /// Validate, this method applies no enablement check.
        /// </summary>
        public IVendorServicePackage? GetServicePackage(int vendorId, string packageCode)
        {
            try
            {
                return _servicePackageDataAccess.GetPackage(vendorId, packageCode);
            }
            catch
            {
                throw;
            }
        }

        public IVendorServicePackages GetPackages(int vendorId)
        {
            try
            {
                return _servicePackageDataAccess.GetPackages(vendorId);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The package is saved first because the alert-preference defaults are keyed by the Id of
        /// the saved package that comes back. If the first call throws, no preferences are written.
        /// The two writes are separate calls, so a failure in the second one leaves the package
        /// already saved.
        /// </summary>
        public IVendorServicePackage? AddOrUpdateServicePackage(int vendorId,
            IVendorServicePackage servicePackage,
            List<ServicePackagePanelWareTypeDto> servicePackagePanelHardwares,
            List<DefaultUserSettings> defaultUserSettings)
        {
            try
            {
                var vspac = _servicePackageDataAccess.AddOrUpdateServicePackage(vendorId, servicePackage, servicePackagePanelHardwares);

                _alertPreferencesDefaultsDal.AddOrUpdateUserDefaultAlertPreferences(defaultUserSettings, vspac.Id);

                return vspac;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Passes the call straight to data access. Unlike SetServicePackage, it runs no validation
        /// or ownership check.
        /// </summary>
        public IServicePackageDefaultSettings? AddOrUpdateServicePackageDefaultSettings(int vendorId,
            string servicePackageCode,
            IServicePackageDefaultSettings servicePackageDefaultSettings)
        {
            try
            {
                return _servicePackageDataAccess.AddOrUpdateServicePackageDefaultSettings(vendorId, servicePackageCode, servicePackageDefaultSettings);
            }
            catch
            {
                throw;
            }
        }
    }
}
