using BackEndHost;
using BL.Maintenance.ADLAccounts;
using BL.Maintenance.ServicePackages;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Validations;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.ServicePackages;
using LORRITOR.Zeus.Core.Model.Enums;
using Xunit;

namespace BackEnd.Tests.Maintenance
{
    /// <summary>
    /// The account and vendor rules the handlers apply before they write to the database.
    /// </summary>
    public class AccountRulesTests
    {
        private readonly List<string> _writes = new();

        [Theory]
        [InlineData(false, "Active", ResponseCode.ValidationException_AccounBelongsToDifferentVendors, null)]
        [InlineData(true, "Suspended", ResponseCode.ValidationException_AccounBelongsToDifferentVendors, null)]
        [InlineData(true, "active", ResponseCode.Ok, "SetAccountStatus 00012345 7")]
        public void AccountStatusMustBeTheVendorsAndKnownByName(bool belongsToVendor, string status, ResponseCode expected, string write)
        {
            Program.CreateHost();
            var vendor = new Vendor();
            vendor.AccountStatuses.AddOrUpdate(new AccountStatus { Id = 7, DisplayName = "Active" });
            var handler = new AccountStatusHandler(Fake<IAllowedActionsValidatorHandler>.Of((name, args) => belongsToVendor),
                Fake<IServicePackageDataAccess>.Of(Write), Fake<IVendorsDal>.Of((name, args) => vendor), Fake<IAccountsDataAccess>.Of(Write));

            var error = Record.Exception(() => handler.SetAccountStatus("00012345", status, 3)) as ServicePackageValidationException;

            Assert.Equal(expected, error?.Response ?? ResponseCode.Ok);
            Assert.Equal(write == null ? Array.Empty<string>() : new[] { write }, _writes);
        }

        [Theory]
        [InlineData(false, true, true, ResponseCode.AccountInvalidParametersError)]
        [InlineData(true, false, true, ResponseCode.ServicePackageNotSet)]
        [InlineData(true, true, false, ResponseCode.ServicePackageDisabled)]
        [InlineData(true, true, true, ResponseCode.ServicePackageNotCompatible)]
        public void ServicePackageMustBeTheVendorsEnabledAndFitThePanel(bool belongsToVendor, bool exists, bool enabled, ResponseCode expected)
        {
            var package = new VendorServicePackage { EnabledForNewAccount = enabled, ControlPanelServicePackageCodes = new[] { 5 } };
            var panel = Fake<ICorePanelInformation>.Of((name, args) => PanelServicePackages.PosaOnly);
            var handler = new VendorServicePackagesHandler(Fake<IAllowedActionsValidatorHandler>.Of((name, args) => belongsToVendor),
                Fake<IServicePackageDataAccess>.Of((name, args) => exists ? package : null), Fake<IVendorsDal>.Of(Write),
                Fake<IPanelsDataManagerAdl>.Of((name, args) => panel), Fake<IAlertPreferencesDefaultsDal>.Of(Write));

            var error = Assert.Throws<ServicePackageValidationException>(() => handler.Validate("00012345", new VendorServicePackageIdentifier { VendorId = 3, PackageCode = "BASIC" }));

            Assert.Equal(expected, error.Response);
            Assert.Empty(_writes);
        }

        [Fact]
        public void ResidentTimeZoneIsSetOnlyByThePlatformOrAMasterCaregiver()
        {
            var calls = new List<string>();
            var handler = new AdlAccountHandler(Fake<IPanelsDataManagerAdl>.Of((name, args) => { calls.Add(name); return false; }), null, null, null);
            var caregiver = Fake<IAdlSessionUser>.Of((name, args) => name == "get_Role" ? AdlUserRolesEnum.Caregiver : 0);

            var error = Assert.Throws<BaseServerException>(() => handler.SetResidentTimeZone(caregiver, "00012345", "Europe/Paris"));

            Assert.Equal(ResponseCode.InvalidSession, error.Response);
            Assert.Equal(new[] { "HasMasterCaregiverPrivileges" }, calls);
        }

        private object Write(string name, object[] args)
        {
            _writes.Add(string.Join(" ", new[] { name }.Concat(args.Select(o => o?.ToString()))));
            return null;
        }
    }
}
