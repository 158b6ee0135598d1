/*
 * Checks that the login audit passes each attempt to the user data access with a success flag that
 * is true only for a Success response.
 */
using BackEndHost;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.Api;
using ElraRa.Infrastructure.Interfaces.Credentials.Login;
using ElraRa.Infrastructure.JsonEntities;
using Xunit;

namespace BackEnd.Tests.Credentials
{
    /// <summary>
    /// The login audit through ILoginResultExt as the Host wires it; the user data access is a test double.
    /// </summary>
    public class LoginAuditTests
    {
        [Fact]
        public void EachAttemptIsLoggedAsSucceededOnlyWhenItsResponseIsSuccess()
        {
            Program.CreateHost();
            var logged = new List<(bool, string)>();
            // Every call is taken as the audit call, with the flag as the first argument and the
            // logged data as the second, so the audit must make only calls of that shape.
            Fake<IADLUserDataAccess>.Use((name, args) =>
            {
                logged.Add(((bool)args[0], ((LoginApiLoggingDataDto)args[1]).UserName));
                return null;
            });
            var audit = IocManager.Instance.Resolve<ILoginResultExt>();

            audit.OnLogin(new LoginApiLoggingDataDto { UserName = "ann@example.org", ResponseCode = ResponseCode.InvalidPassword });
            audit.OnLogin(new LoginApiLoggingDataDto { UserName = "bob@example.org", ResponseCode = ResponseCode.Success });

            Assert.Equal(new[] { (false, "ann@example.org"), (true, "bob@example.org") }, logged);
        }
    }
}
