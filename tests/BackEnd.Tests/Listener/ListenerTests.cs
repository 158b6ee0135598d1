/*
 * Starts the Host with listener settings taken from environment variables, then talks to it over
 * loopback as a panel would: raw TCP, TLS over TCP, or HTTPS. Each test picks a free port, writes
 * the JSON configuration for the channel it needs, sends one EHCP event and matches the reply
 * against the ack pattern. Some tests first register a consumer or data access in the container to
 * see what the listener does with the event. Environment variables and IocManager.Instance are
 * process-wide, so the tests share state through both.
 */
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using BackEndHost;
using Castle.MicroKernel.Registration;
using ElraRa.Infrastructure.Entites.ConfigFileGeneration;
using ElraRa.Infrastructure.Interfaces.Panel;
using ElraRa.Infrastructure.Exceptions;
using ElraRa.Infrastructure.Infrastructure.Ioc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using ServiceBroker.Infrastructure.Dto;
using ServiceBroker.Infrastructure.Interfaces;
using ServiceBroker.Infrastructure.Interfaces.Consumer;
using TcpListenerService;
using Xunit;

namespace BackEnd.Tests.Listener
{
    /// <summary>
    /// The listener started through the Host's own wiring on 127.0.0.1 (one class: its settings are environment variables).
    /// </summary>
    public class ListenerTests
    {
        // EHCP event of panel 12345, message number 01A: a 41-character header, then the body with its code at offset 64.
        private const string EhcpEvent = "EHCP040000000" + "01A" + "0" + "00012345" + "000240305140709" + "P" + "0000000000000000000000A" + "BA1001!ABCD";

        // Its ack repeats the message number and the panel id, with ack flag 1, protocol type Z and the body "#0".
        private const string AckPattern = "^EHCP[0-9A-F]{3}000000" + "01A" + "1" + "00012345" + "[0-9]{15}Z#0!";

        /// <summary>
        /// A fresh path for each run, written into the ssl and https configurations together with
        /// the password test.
        /// </summary>
        private static readonly string CertificatePath = Path.Combine(Path.GetTempPath(), "backend-tests", Guid.NewGuid() + ".pfx");

        [Fact]
        public async Task EventOverTcpGetsAckAndConnectionCloses()
        {
            var port = FreePort();
            using var host = await StartHost($"{{\"tcp\":{{\"port\":{port},\"enabled\":true}}}}");
            // SendAsync reads until the server closes the connection, so the match also shows that
            // the connection was closed.
            Assert.Matches(AckPattern, await SendAsync(port, EhcpEvent, false));
            await host.StopAsync();
        }

        [Fact]
        public async Task EventIsPublishedToTheParserAndItsRejectionGetsNack()
        {
            var port = FreePort();
            using var host = await StartHost($"{{\"tcp\":{{\"port\":{port},\"enabled\":true}}}}");
            var parser = new RejectingConsumer();
            // Registered after the Host started, so the assertions below depend on the listener
            // resolving the consumer when the event arrives rather than at start.
            IocManager.Instance.RegisterInstance<IServiceBrokerMessageConsumer>(parser, "Parser");
            // The parser's Nack turns the ack flag after the message number from 1 to 0, so "01A1"
            // in the pattern becomes "01A0".
            Assert.Matches(AckPattern.Replace("01A1", "01A0"), await SendAsync(port, EhcpEvent, false));
            Assert.Equal(12345, parser.Received.EventsMessage.Header.PanelId);
            await host.StopAsync();
        }

        [Fact]
        public async Task EventOverTlsGetsAckAndConnectionCloses()
        {
            var port = FreePort();
            // Escape doubles backslashes so that a Windows path stays valid inside the JSON
            // string.
            using var host = await StartHost($"{{\"ssl\":{{\"port\":{port},\"enabled\":true,\"certificatePath\":\"{Escape(CertificatePath)}\",\"certificatePassword\":\"test\"}}}}");
            Assert.Matches(AckPattern, await SendAsync(port, EhcpEvent, true));
            await host.StopAsync();
        }

        [Fact]
        public async Task UnreadableMessageGetsEmptyAnswerAndConnectionCloses()
        {
            var port = FreePort();
            using var host = await StartHost($"{{\"tcp\":{{\"port\":{port},\"enabled\":true}}}}");
            // A message that cannot be read gets no bytes back before the connection closes.
            Assert.Equal(string.Empty, await SendAsync(port, "HELLO", false));
            await host.StopAsync();
        }

        [Fact]
        public async Task HttpsPostGetsAckGetGetsTestAndUnreadableGets500()
        {
            var port = FreePort();
            // The TCP configuration is an empty object, so only the HTTPS listener is enabled.
            using var host = await StartHost("{}", $"{{\"https\":{{\"port\":{port},\"enabled\":true,\"certificatePath\":\"{Escape(CertificatePath)}\",\"certificatePassword\":\"test\"}}}}");
            // Accepts any server certificate, so the test checks only routing and answers.
            using var client = new HttpClient(new HttpClientHandler { ServerCertificateCustomValidationCallback = HttpClientHandler.DangerousAcceptAnyServerCertificateValidator });
            var url = $"https://127.0.0.1:{port}/ehcp/events";
            // The GET is retried until the listener accepts connections; its body must be Test!.
            Assert.Equal("Test!", await Retry(() => client.GetStringAsync(url)));
            var post = await client.PostAsync(url, new StringContent(EhcpEvent, Encoding.UTF8, "text/plain"));
            Assert.Matches(AckPattern, await post.Content.ReadAsStringAsync());
            var unreadable = await client.PostAsync(url, new StringContent("HELLO", Encoding.UTF8, "text/plain"));
            // Over HTTPS an unreadable body gives status 500, where over TCP it gives an empty
            // answer.
            Assert.Equal(HttpStatusCode.InternalServerError, unreadable.StatusCode);
        }

        [Fact]
        public async Task PendingNonImmediateCommandRidesOnTheAckOfAnIc0EventAndIsMarkedSent()
        {
            var port = FreePort();
            using var host = await StartHost($"{{\"tcp\":{{\"port\":{port},\"enabled\":true}}}}");
            var commands = new PendingCommands();
            // IsDefault with a fixed name puts this double ahead of the Host's own data access for
            // later resolves.
            IocManager.Instance.Container.Register(Component.For<INonimmediateCommandsDataAccess>().Instance(commands).IsDefault().Named("test-pending-commands"));
            // With body code IC0000, the ack carries the pending command text *1234SET with
            // protocol type M instead of the empty #0 body.
            Assert.Matches("^EHCP[0-9A-F]{3}00000001A100012345[0-9]{15}M\\*1234SET", await SendAsync(port, EhcpEvent.Replace("BA1001", "IC0000"), false));
            // Id 7 of the delivered command must come back through UpdateNonImmediateSent.
            Assert.Equal(7, commands.SentId);
            await host.StopAsync();
        }

        [Fact]
        public async Task BlankTcpConfigurationStopsTheStart()
        {
            // A single space is not valid JSON. StartAsync still completes, and the failure shows
            // on the listener's ExecuteTask instead.
            using var host = await StartHost(" ");
            var handler = host.Services.GetServices<IHostedService>().OfType<TcpListenerServiceHandler>().Single();
            await Assert.ThrowsAsync<BaseServerException>(() => handler.ExecuteTask);
        }

        private static async Task<IHost> StartHost(string tcpConfiguration, string httpConfiguration = "{}")
        {
            // Set before CreateHost so that the listener reads these values when the Host builds
            // it.
            Environment.SetEnvironmentVariable("TcpListenerConfiguration", tcpConfiguration);
            Environment.SetEnvironmentVariable("HttpListenerConfiguration", httpConfiguration);
            var host = Program.CreateHost();
            await host.StartAsync();
            return host;
        }

        private static async Task<string> SendAsync(int port, string message, bool useTls)
        {
            // Retries the connect because the listener may not be accepting yet when StartAsync
            // returns.
            using var client = await Retry(async () =>
            {
                var tcpClient = new TcpClient();
                await tcpClient.ConnectAsync(IPAddress.Loopback, port);
                return tcpClient;
            });
            Stream stream = client.GetStream();
            if (useTls)
            {
                // The callback accepts any server certificate; localhost is the host name sent in
                // the handshake.
                var sslStream = new SslStream(stream, false, (_, _, _, _) => true);
                await sslStream.AuthenticateAsClientAsync("localhost");
                stream = sslStream;
            }
            await stream.WriteAsync(Encoding.ASCII.GetBytes(message));
            // ReadToEndAsync completes only when the server closes its side; WaitAsync fails the
            // test after 10 seconds instead of letting it hang.
            using var reader = new StreamReader(stream);
            return await reader.ReadToEndAsync().WaitAsync(TimeSpan.FromSeconds(10));
        }

        private static async Task<T> Retry<T>(Func<Task<T>> action)
        {
            // Allows up to 51 attempts, 200 ms apart: failures on attempts 0 to 49 are caught and
            // followed by a delay, and the exception from attempt 50 propagates.
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    return await action();
                }
                catch (Exception) when (attempt < 50)
                {
                    await Task.Delay(200);
                }
            }
        }

        private static int FreePort()
        {
            // Port 0 lets the operating system choose a free port, which is read and released at
            // once.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string Escape(string path) => path.Replace("\\", "\\\\");

        /// <summary>
        /// Reports one pending command, id 7 for panel "12345", and records which id was marked
        /// sent.
        /// </summary>
        private class PendingCommands : INonimmediateCommandsDataAccess
        {
            public int SentId { get; private set; }

            public KeyValuePair<string, NonImmediateCommandDto[]>[] GetCommandList() =>
                new[] { new KeyValuePair<string, NonImmediateCommandDto[]>("12345", new[] { new NonImmediateCommandDto { Id = 7, CommandText = "*1234SET" } }) };

            public void UpdateNonImmediateSent(int id) => SentId = id;
        }

        /// <summary>
        /// Keeps the message it was given and answers Nack, so the reply shows the rejection.
        /// </summary>
        private class RejectingConsumer : IServiceBrokerMessageConsumer
        {
            public PanelEventMessagePayload Received { get; private set; }

            public MessageConsumerResponse HandleMessage(IServerMessagePayload message)
            {
                Received = (PanelEventMessagePayload)message;
                return MessageConsumerResponse.Nack();
            }
        }
    }
}
