using BL.Credentials.Validations;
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
    /// Action rules: accounts of another vendor, and the Bralatra vendor's account statuses.
    /// </summary>
    public class AllowedActionsTests
    {
        [Fact]
        public void AccountOfAnotherVendorIsRefused()
        {
            var vendors = Fake.Of<IVendorsDal>(null, ("GetVendorIdByAccountId", args => (string)args[0] == "A1" ? 3 : 4));
            IAllowedActionsValidatorHandler handler = new AllowedActionsValidatorHandler(vendors, Fake.Of<IUsersHandler>());

            Assert.True(handler.IsAccountBelongsToVendor(3, "A1"));
            Assert.False(handler.IsAccountBelongsToVendor(3, "B2"));
        }

        [Theory]
        [InlineData("AccountInboxing", false)]
        [InlineData("AccountActive", true)]
        public void BralatraResidentIsRefusedWhileTheAccountIsInboxing(string status, bool allowed)
        {
            var vendor = Fake.Of<IVendor>(new { VendorExternalId = "bralatrasfdc" });
            IocManager.Instance.Reset();
            IocManager.Instance.RegisterInstance<IAccountStatusActionValidator>(new AccountStatusActionValidator(Fake.Of<IAdlAccountHandler>(),
                Fake.Of<IPanelsDataManagerAdl>(null, ("GetAccountNumberByResident", _ => "A1")),
                Fake.Of<IVendorsDal>(null, ("GetVendor", _ => vendor)),
                Fake.Of<IAccountsDataAccess>(null, ("GetAccountStatus", args => Fake.Of<IAccountStatus>(new { DisplayName = status })))));

            var resident = Fake.Of<IAdlSessionUser>(new { UserId = 9, VendorId = 5, Role = AdlUserRolesEnum.Resident });

            Assert.Equal(allowed, new AuthorizeActionExtValidator().Authorize(resident));
        }
    }
}
