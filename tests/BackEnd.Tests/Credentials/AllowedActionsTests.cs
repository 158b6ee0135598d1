/*
 * Checks the Host's action validators in two ways: whether an account belongs to a vendor, and
 * whether a resident of the vendor whose external id is bralatrasfdc may act, given the account's
 * status. xUnit builds a new instance per test, so the constructor creates a fresh host before
 * each test registers its own data-access answers and resolves the validator.
 */
using BackEndHost;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Account;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Interfaces.Validations;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.ServicePackages;
using Xunit;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// Action rules through the validators the Host registers: accounts of another vendor, and the Bralatra vendor's account
    /// statuses. The vendor, panel and account data access are test doubles.
    /// </summary>
    public class AllowedActionsTests
    {
        public AllowedActionsTests()
        {
            Program.CreateHost();
        }

        [Fact]
        public void AccountOfAnotherVendorIsRefused()
        {
            // Account A1 maps to vendor 3 and every other account to 4, so vendor 3 owns A1 but
            // not B2.
            Fake<IVendorsDal>.Register(Fake.Of<IVendorsDal>(null, ("GetVendorIdByAccountId", args => (string)args[0] == "A1" ? 3 : 4)));
            var handler = IocManager.Instance.Resolve<IAllowedActionsValidatorHandler>();

            Assert.True(handler.IsAccountBelongsToVendor(3, "A1"));
            Assert.False(handler.IsAccountBelongsToVendor(3, "B2"));
        }

        [Theory]
        [InlineData("AccountInboxing", false)]
        [InlineData("AccountActive", true)]
        public void BralatraResidentIsRefusedWhileTheAccountIsInboxing(string status, bool allowed)
        {
            var vendor = Fake.Of<IVendor>(new { VendorExternalId = "bralatrasfdc" });
            Fake<IPanelsDataManagerAdl>.Register(Fake.Of<IPanelsDataManagerAdl>(null, ("GetAccountNumberByResident", _ => "A1")));
            Fake<IVendorsDal>.Register(Fake.Of<IVendorsDal>(null, ("GetVendor", _ => vendor)));
            // The resident's account is A1, and its status's display name comes from the inline
            // data: AccountInboxing is expected to be refused and AccountActive allowed.
            Fake<IAccountsDataAccess>.Register(Fake.Of<IAccountsDataAccess>(null, ("GetAccountStatus", args => Fake.Of<IAccountStatus>(new { DisplayName = status }))));

            var resident = Fake.Of<IAdlSessionUser>(new { UserId = 9, VendorId = 5, Role = AdlUserRolesEnum.Resident });

            Assert.Equal(allowed, IocManager.Instance.Resolve<IAuthorizeActionExtValidator>().Authorize(resident));
        }
    }
}
