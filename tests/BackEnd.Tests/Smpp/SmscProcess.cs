/*
 * Runs the node script smsc.js as a child process and reads its standard output as one JSON object
 * per line. StartAsync finds the stubs/smsc folder and installs its packages if needed. It then
 * starts node with the port, system id and password, and returns only after the first record
 * reports "listening". Tests pair it with FreePort, which picks a loopback port to pass in.
 * Dispose ends the process tree.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BackEnd.Tests.Smpp
{
    /// <summary>
    /// The SMSC stand-in (stubs/smsc/smsc.js) as a child process on 127.0.0.1; runs `npm ci` there first if node_modules is missing.
    /// </summary>
    public sealed class SmscProcess : IDisposable
    {
        private static readonly object NpmLock = new object();
        private readonly Process _process;

        private SmscProcess(Process process)
        {
            _process = process;
        }

        public static async Task<SmscProcess> StartAsync(int port, string systemId, string password)
        {
            var directory = FindDirectory();
            // The static lock lets only one test at a time check for node_modules and run npm ci.
            lock (NpmLock)
            {
                if (!Directory.Exists(Path.Combine(directory, "node_modules")))
                {
                    using var npm = Process.Start(new ProcessStartInfo("npm", "ci --no-audit --no-fund") { WorkingDirectory = directory });
                    npm.WaitForExit();
                    // Any nonzero npm exit code fails the test before node is started.
                    Assert.Equal(0, npm.ExitCode);
                }
            }
            var smsc = new SmscProcess(Process.Start(new ProcessStartInfo("node", $"smsc.js {port} {systemId} {password}")
            {
                WorkingDirectory = directory,
                RedirectStandardOutput = true
            }));
            // Waits, up to the read timeout, for the first record and checks that its event is
            // "listening".
            Assert.Equal("listening", (string)(await smsc.NextRecordAsync())["event"]);
            return smsc;
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free port, which is read back and released.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The next JSON line the SMSC writes (the "listening" line, then one per submit_sm).
        /// </summary>
        public async Task<JObject> NextRecordAsync()
        {
            // WaitAsync throws a TimeoutException if no line arrives within 30 seconds.
            var line = await _process.StandardOutput.ReadLineAsync().WaitAsync(TimeSpan.FromSeconds(30));
            // A null line means the output stream has ended.
            Assert.NotNull(line);
            return JObject.Parse(line);
        }

        public void Dispose()
        {
            // Kill(true) also ends the child processes that node started.
            if (!_process.HasExited)
                _process.Kill(true);
            _process.WaitForExit();
            _process.Dispose();
        }

        private static string FindDirectory([CallerFilePath] string sourcePath = null)
        {
            // Tries 0 to 9 levels up from the test output folder, then from the source file's
            // folder (set by CallerFilePath). The first folder that holds smsc.js wins, and First
            // throws if none does.
            return new[] { AppContext.BaseDirectory, Path.GetDirectoryName(sourcePath) }
                .SelectMany(start => Enumerable.Range(0, 10).Select(up => Path.GetFullPath(Path.Combine(start, string.Concat(Enumerable.Repeat("../", up)), "stubs", "smsc"))))
                .First(directory => File.Exists(Path.Combine(directory, "smsc.js")));
        }
    }
}
