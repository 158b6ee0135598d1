/*
 * Each test builds the Host, sets one environment setting, logs a line and waits for it to leave
 * the process: as a TCP connection to a loopback listener, or as a batch handed to a doubled
 * ILoggingDataAccess. The setting is cleared in finally because the environment is process-wide
 * and shared by the other tests.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System.Text;
using BackEndHost;
using ElraRa.Infrastructure.EnvironmentVariables;
using ElraRa.Infrastructure.Logging;
using ElraRa.Infrastructure.Logging.DataAccess;
using ElraRa.Infrastructure.Logging.Entites;
using Xunit;

namespace BackEnd.Tests.Communications
{
    /// <summary>
    /// A logged line, in the Host's wiring, goes in a batch to the event hub (a TCP listener here: the hub is not on these
    /// machines) and to the log database (doubled: SQL Server) when their settings are set.
    /// </summary>
    public class LoggingTests
    {
        /// <summary>
        /// Its type and logical unit come back in the database record as ClassType LoggingTests and
        /// the Infrastructure byte.
        /// </summary>
        private readonly Logger _logger = new Logger(typeof(LoggingTests), ElraRaLogicalUnit.Infrastructure);

        [Fact]
        public async Task LoggedLineOpensAnAmqpConnectionToTheEventHub()
        {
            // Port 0 lets the system choose a free port, read back from LocalEndpoint for the
            // connection string.
            using var hub = new TcpListener(IPAddress.Loopback, 0);
            hub.Start();
            Program.CreateHost();
            var setting = EnvironmentVariableTypesEnum.EVENT_HUB_CONNECTION_STRING_VAR_NAME.ToString();
            // UseDevelopmentEmulator makes the client connect without TLS, so the first bytes it
            // sends are the plain AMQP protocol header.
            Environment.SetEnvironmentVariable(setting, $"Endpoint=sb://127.0.0.1:{((IPEndPoint)hub.LocalEndpoint).Port}/;SharedAccessKeyName=logs;SharedAccessKey=secret;UseDevelopmentEmulator=true");
            try
            {
                _logger.Info("a line for the hub");

                using var client = await hub.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(30));
                var header = new byte[4];
                await client.GetStream().ReadExactlyAsync(header).AsTask().WaitAsync(TimeSpan.FromSeconds(30));
                Assert.Equal("AMQP", Encoding.ASCII.GetString(header));
            }
            finally
            {
                Environment.SetEnvironmentVariable(setting, null);
            }
        }

        [Fact]
        public async Task LoggedLineReachesTheLogDatabaseInABatch()
        {
            Program.CreateHost();
            var batches = new ConcurrentQueue<List<LogData>>();
            Fake<ILoggingDataAccess>.Use((name, args) => { batches.Enqueue((List<LogData>)args[0]); return null; });
            var setting = EnvironmentVariableTypesEnum.ApplicationConnectionString.ToString();
            // Nothing has to listen on this address: the setting only has to be set, and the batch
            // goes to the double.
            Environment.SetEnvironmentVariable(setting, "Server=127.0.0.1,1;Database=Logs;User Id=u;Password=p");
            try
            {
                _logger.Warn("a line for the database", 42);

                // Polls up to 100 times at 100 ms, ten seconds in all.
                for (var i = 0; i < 100 && batches.IsEmpty; i++)
                {
                    await Task.Delay(100);
                }
                // Other lines may share the batches, so the record is picked out by its message.
                var record = Assert.Single(batches.SelectMany(b => b), r => r.Message == "a line for the database");
                Assert.Equal(("WARN", nameof(LoggingTests), "42", (byte)ElraRaLogicalUnit.Infrastructure), (record.LoggingType, record.ClassType, record.MethodParams, record.LogicalUnit));
            }
            finally
            {
                Environment.SetEnvironmentVariable(setting, null);
            }
        }
    }
}
