/*
 * Checks password validation through the Host's policy and history handlers, each fed by a
 * policies data access that answers with an object built in the test. The policy test compares the
 * policy's own Validate result with the handler's yes-or-no answer. The history test checks reuse
 * against the stored generations.
 */
using BackEndHost;
using BL.Credentials.PasswordPolicy;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.PasswordPolicy;
using ElraRa.Infrastructure.Interfaces.Policies;
using ElraRa.Infrastructure.Interfaces.Users;
using ElraRa.Infrastructure.Security;
using Xunit;
using Policy = BL.Credentials.PasswordPolicy.PasswordPolicy;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// The vendor's password policy (length, character groups) and the history of the user's last passwords, through the
    /// handlers the Host registers; the policies data access is a test double.
    /// </summary>
    public class PasswordRulesTests
    {
        private static readonly IBaseAdlUser User = Fake.Of<IBaseAdlUser>(new { UserId = 7, VendorId = 3 });

        [Theory]
        [InlineData("  ", PasswordPolicyValidationResponseCodes.UndefinedPassword)]
        [InlineData("Ab1!", PasswordPolicyValidationResponseCodes.LengthTooShort)]
        [InlineData("Abcdefgh1!Abcdefgh", PasswordPolicyValidationResponseCodes.LengthTooLong)]
        [InlineData("abcdef12", PasswordPolicyValidationResponseCodes.DoNotMeetComplexityGroupsPolicy)]
        [InlineData("abcdef1!", PasswordPolicyValidationResponseCodes.Ok)]
        [InlineData("Abcdef12", PasswordPolicyValidationResponseCodes.Ok)]
        public void PolicyChecksBlankThenLengthThenCharacterGroups(string password, PasswordPolicyValidationResponseCodes expected)
        {
            // With a length range of 6 to 16, the blank value is caught before length even though
            // it is also too short. The 4- and 18-character values fail on length, lower-case
            // letters with digits fail the groups, and three groups pass.
            var policy = new Policy { PasswordMinimumLength = 6, PasswordMaximumLength = 16 };
            Program.CreateHost();
            Fake<IConfigurationPoliciesDataAccess>.Register(Fake.Of<IConfigurationPoliciesDataAccess>(null, ("GetPasswordPolicyForVendor", _ => policy)));
            var handler = IocManager.Instance.Resolve<IPasswordPolicyHandler>();

            Assert.Equal(expected, policy.Validate(password));
            // The handler answers true only for the Ok code.
            Assert.Equal(expected == PasswordPolicyValidationResponseCodes.Ok, handler.Validate(User, password));
        }

        [Fact]
        public void OneOfTheLastPasswordsCannotBeReused()
        {
            Program.CreateHost();
            var tokenHandler = new SecurityTokenHandler();
            var generations = new PasswordHistoryGenerations();
            foreach (var (password, daysAgo) in new[] { ("Oldest1!", 300), ("Older1!!", 200), ("Recent1!", 100) })
            {
                // Encrypted with the same handler the history uses to compare.
                generations.Add(new PasswordHistoryGeneration { Password = tokenHandler.EncryptPassword(password), UpdateTime = DateTime.Now.AddDays(-daysAgo) });
            }

            // With two generations counted, the passwords from 100 and 200 days ago are refused.
            // The one from 300 days ago falls outside and is allowed again, as is an unused one.
            var history = new PasswordHistory(tokenHandler)
            {
                User = User, PasswordGenerations = generations, PasswordPolicy = new Policy { IsHistoryActive = true, NumOfGenerations = 2 }
            };
            Fake<IConfigurationPoliciesDataAccess>.Register(Fake.Of<IConfigurationPoliciesDataAccess>(null, ("GetPasswordHistory", _ => history)));
            var handler = IocManager.Instance.Resolve<IPasswordHistoryHandler>();

            Assert.False(handler.Validate(User, "Recent1!"));
            Assert.False(handler.Validate(User, "Older1!!"));
            Assert.True(handler.Validate(User, "Oldest1!"));
            Assert.True(handler.Validate(User, "BrandNew1!"));
        }
    }
}
