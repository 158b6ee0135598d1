/*
 * Plays the partner with an HttpListener on a loopback port that answers exactly two requests, a
 * token and then an alarm, and records the path, Authorization header and body of each. StartHost
 * builds the Host and registers, as defaults, a dispatcher cache fed by doubles that lead the
 * handler to this listener's URLs. The test then sends one alarm and compares both recorded
 * requests.
 */
using System.Net;
using BackEndHost;
using BL.Credentials.ExternalParty;
using Castle.MicroKernel.Registration;
using ElraRa.Infrastructure.Communication.Affiliated;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using ElraRa.Infrastructure.Interfaces.ExternalParty.Communication.Affiliated;
using ElraRa.Infrastructure.Interfaces.Vendors;
using ElraRa.Infrastructure.ServicePackages;
using ElraRa.Infrastructure.Utilities;
using Xunit;

namespace BackEnd.Tests.Communications
{
    /// <summary>
    /// AffiliatedHandler with 002's dispatchers against an HTTP listener on 127.0.0.1 standing in for the partner.
    /// </summary>
    public class AffiliatedHandlerTests
    {
        [Fact]
        public async Task AlarmIsPostedWithTheTokenTheHandlerGot()
        {
            var port = BackEnd.Tests.Smpp.SmscProcess.FreePort();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var requests = new List<(string Path, string Authorization, string Body)>();
            // Requests are answered in order, the first with a bearer token and the second with an
            // empty object; a third request would get no answer.
            var partner = Task.Run(async () =>
            {
                foreach (var answer in new[] { "{\"access_token\":\"abc\",\"token_type\":\"Bearer\"}", "{}" })
                {
                    var context = await listener.GetContextAsync();
                    using (var reader = new StreamReader(context.Request.InputStream))
                        requests.Add((context.Request.Url.AbsolutePath, context.Request.Headers["Authorization"], await reader.ReadToEndAsync()));
                    await using (var writer = new StreamWriter(context.Response.OutputStream))
                        await writer.WriteAsync(answer);
                }
            });
            StartHost($"http://127.0.0.1:{port}");

            // The account 00012345 fills the {0} of the alarm URL, giving /alarm/00012345.
            Assert.True(IocManager.Instance.Resolve<IAffiliatedHandler>().SendAffiliatedAlarmApi(null, "00012345", "{\"Signaltype\":\"BA\"}", false));

            // Throws a TimeoutException if both requests have not arrived within ten seconds,
            // before the list is read.
            await partner.WaitAsync(TimeSpan.FromSeconds(10));
            // The token request carries no Authorization header, and its form body is built from
            // the token parameters set in StartHost.
            Assert.Equal(("/token", (string)null, "grant_type=password&username=backend&password=secret&client_id=c1"), requests[0]);
            // The access_token abc comes back prefixed with its token_type, as Bearer abc.
            Assert.Equal(("/alarm/00012345", "Bearer abc", "{\"Signaltype\":\"BA\"}"), requests[1]);
        }

        private static void StartHost(string url)
        {
            Program.CreateHost();
            var groups = new AffiliatedConfigurationParametersGroups
            {
                AffiliatedConfigurationAlarm = new AffiliatedConfigurationRequestParameters { Url = url + "/alarm/{0}", Method = "POST", ContentType = "application/json", ClientId = "c1" },
                AffiliatedConfigurationAlarmToken = new AffiliatedConfigurationRequestTokenParameters
                {
                    Url = url + "/token", Method = "POST", ContentType = "application/x-www-form-urlencoded", ClientId = "c1", UserName = "backend", Password = "secret", GrantType = "password"
                }
            };
            // The configuration answers only for the name partner, and the settings double returns
            // partner for every member, so packages, package, settings and configuration chain to
            // these groups.
            var configuration = Fake<IAffiliatedConfigurationDataAccess>.Of((name, args) => (string)args[0] == "partner" ? groups : null);
            var settings = Fake<IServicePackageDefaultSettings>.Of((name, args) => "partner");
            var package = Fake<IVendorServicePackage>.Of((name, args) => settings);
            var packages = Fake<IServicePackageDataAccess>.Of((name, args) => package);
            // Any vendor lookup throws, so a passing test also shows the alarm path makes none.
            Fake<IVendorsDal>.Use((name, args) => throw new InvalidOperationException("not used by alarms"));
            // IsDefault with new names lets these registrations take precedence over the Host's
            // own for the same services.
            IocManager.Instance.Container.Register(
                Component.For<IAffiliatedRequestDispatcherCache>().Instance(new AffiliatedRequestDispatcherCache(configuration, packages, new WebRequestDispatcher())).IsDefault().Named("test-affiliated-cache"),
                Component.For<IWebRequest>().ImplementedBy<WebRequestData>().LifestyleTransient().IsDefault().Named("test-web-request"));
        }
    }
}
