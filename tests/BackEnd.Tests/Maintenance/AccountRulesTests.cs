/*
 * Resolves the account status, service package and account handlers from a freshly built Host. The
 * data access those handlers use is replaced by Fake doubles registered as defaults. Each case
 * checks the code of the validation exception thrown and, through Write, which writes reached the
 * doubles.
 */
using BackEndHost;
using BL.Maintenance.ADLAccounts;
using BL.Maintenance.ServicePackages;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Settings.Adl;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.JsonEntities;
using ElraRa.Infrastructure.ServicePackages;
using LORRITOR.Zeus.Core.Model.Enums;
using Xunit;

namespace BackEnd.Tests.Maintenance
{
    /// <summary>
    /// The account and vendor rules the handlers the Host registers apply before they write to the database; the data access
    /// is a test double.
    /// </summary>
    public class AccountRulesTests
    {
        /// <summary>
        /// Each call Write recorded, as the method name followed by its arguments' text; empty
        /// means nothing reached a recording double.
        /// </summary>
        private readonly List<string> _writes = new();

        /// <summary>
        /// xUnit builds this class once per test, so each test starts from a new Host and then
        /// registers its doubles over it.
        /// </summary>
        public AccountRulesTests()
        {
            Program.CreateHost();
        }

        [Theory]
        [InlineData("Suspended", 3, ResponseCode.ValidationException_AccounBelongsToDifferentVendors, null)]
        [InlineData("active", 4, ResponseCode.ValidationException_AccounBelongsToDifferentVendors, null)]
        [InlineData("active", 3, ResponseCode.Ok, "SetAccountStatus 00012345 7")]
        public void AccountAndStatusMustBeTheVendorsAndTheStatusKnownByName(string status, int accountVendorId, ResponseCode expected, string write)
        {
            var vendor = new Vendor();
            // Only status 7, named "Active", is known. The passing case sends "active", so the
            // handler matches names regardless of case and writes the id.
            vendor.AccountStatuses.AddOrUpdate(new AccountStatus { Id = 7, DisplayName = "Active" });
            Fake<IVendorsDal>.Use((name, args) => name == "GetVendorIdByAccountId" ? accountVendorId : vendor);
            Fake<IServicePackageDataAccess>.Use(Write);
            Fake<IAccountsDataAccess>.Use(Write);

            // The cast gives null when nothing was thrown or when another exception type was
            // thrown; both count as Ok below.
            var error = Record.Exception(() => IocManager.Instance.Resolve<IAccountStatusHandler>().SetAccountStatus("00012345", status, 3)) as ServicePackageValidationException;

            Assert.Equal(expected, error?.Response ?? ResponseCode.Ok);
            // Case "active", 3 expects exactly the write "SetAccountStatus 00012345 7"; a rejected
            // case expects none.
            Assert.Equal(write == null ? Array.Empty<string>() : new[] { write }, _writes);
        }

        /// <summary>
        /// Each case breaks one rule and passes those before it, so the expected codes show the
        /// checking order: vendor, existence, enabled, fit with the panel.
        /// </summary>
        [Theory]
        [InlineData(false, true, true, ResponseCode.AccountInvalidParametersError)]
        [InlineData(true, false, true, ResponseCode.ServicePackageNotSet)]
        [InlineData(true, true, false, ResponseCode.ServicePackageDisabled)]
        [InlineData(true, true, true, ResponseCode.ServicePackageNotCompatible)]
        public void ServicePackageMustBeTheVendorsEnabledAndFitThePanel(bool belongsToVendor, bool exists, bool enabled, ResponseCode expected)
        {
            var package = new VendorServicePackage { EnabledForNewAccount = enabled, ControlPanelServicePackageCodes = new[] { 5 } };
            // Every call on the panel double answers PosaOnly, which the all-true case expects not
            // to fit the package's code 5.
            var panel = Fake<ICorePanelInformation>.Of((name, args) => PanelServicePackages.PosaOnly);
            Fake<IServicePackageDataAccess>.Use((name, args) => exists ? package : null);
            Fake<IVendorsDal>.Use((name, args) => name == "GetVendorIdByAccountId" ? (belongsToVendor ? 3 : 4) : Write(name, args));
            Fake<IPanelsDataManagerAdl>.Use((name, args) => panel);
            Fake<IAlertPreferencesDefaultsDal>.Use(Write);

            var error = Assert.Throws<ServicePackageValidationException>(() => IocManager.Instance.Resolve<IVendorServicePackagesHandler>()
                .Validate("00012345", new VendorServicePackageIdentifier { VendorId = 3, PackageCode = "BASIC" }));

            Assert.Equal(expected, error.Response);
            Assert.Empty(_writes);
        }

        [Fact]
        public void ResidentTimeZoneIsSetOnlyByThePlatformOrAMasterCaregiver()
        {
            var calls = new List<string>();
            // Every panel data call is recorded and answers false, so the master caregiver check
            // fails.
            Fake<IPanelsDataManagerAdl>.Use((name, args) => { calls.Add(name); return false; });
            var caregiver = Fake<IAdlSessionUser>.Of((name, args) => name == "get_Role" ? AdlUserRolesEnum.Caregiver : 0);

            var error = Assert.Throws<BaseServerException>(() => IocManager.Instance.Resolve<IAdlAccountHandler>().SetResidentTimeZone(caregiver, "00012345", "Europe/Paris"));

            Assert.Equal(ResponseCode.InvalidSession, error.Response);
            // The handler asks once for master caregiver privileges and, when refused, makes no
            // other panel data call.
            Assert.Equal(new[] { "HasMasterCaregiverPrivileges" }, calls);
        }

        private object Write(string name, object[] args)
        {
            // SetAccountStatus with "00012345" and 7 gives "SetAccountStatus 00012345 7", and a
            // null argument becomes an empty part. Returning null makes the double answer the
            // method's default value.
            _writes.Add(string.Join(" ", new[] { name }.Concat(args.Select(o => o?.ToString()))));
            return null;
        }
    }
}
