/*
 * Starts the entitlement server script as an xUnit class fixture on a free loopback port and waits
 * until it accepts TCP connections. The tests then check how GetEntitlementAsync reports failures
 * through SentinelEmsException. EmsRestApiClientError equals WebExceptionStatus.Success, so
 * StatusCode Success with the server's own code marks an error response, and any other status
 * marks a network failure. A last test binds a server-style JSON body.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using NAZCA5.License.Models;
using telsalia.ems;
using Xunit;

namespace LicenseTools.Tests
{
    /// <summary>
    /// Runs the entitlement-server stand-in (stubs/ems/ems.sh) on a free loopback port for the
    /// tests of one class, and stops it afterwards.
    /// </summary>
    public sealed class EmsStandIn : IDisposable
    {
        /// <summary>
        /// The bash process running the script; Dispose ends it.
        /// </summary>
        private readonly Process _process;

        /// <summary>
        /// The initializer runs before the constructor body, so the script is started with this
        /// port.
        /// </summary>
        public int Port { get; } = FreePort();

        public EmsStandIn()
        {
            // This file lies in the repository's tests folder.
            var script = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(ThisFile())), "stubs", "ems", "ems.sh");
            // The script path is quoted so a repository path with spaces reaches bash as one
            // argument.
            _process = Process.Start(new ProcessStartInfo("bash", $"\"{script}\" {Port}") { UseShellExecute = false });
            // Polls up to 100 times, 100 ms apart, for about ten seconds. The using closes each
            // probe connection at once, and the first success returns from the constructor.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            // An object whose constructor throws is never handed out and so never disposed, so the
            // script is killed here before throwing.
            Dispose();
            throw new InvalidOperationException("EMS stand-in did not start");
        }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time. Two GetDirectoryName
        /// steps then lead from the file to tests to the repository root, wherever the build output
        /// lies.
        /// </summary>
        private static string ThisFile([CallerFilePath] string path = "") => path;

        public static int FreePort()
        {
            // Port 0 makes the system pick a free port. Stop releases it so the script can bind
            // it, and the second test uses a fresh one where nothing listens.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            // Kill is called only while the script runs. WaitForExit then makes Dispose return
            // only after the process is gone.
            if (!_process.HasExited)
            {
                _process.Kill();
            }
            _process.WaitForExit();
            _process.Dispose();
        }
    }

    /// <summary>
    /// Fetching an entitlement, against the stand-in and against a port where nothing listens.
    /// </summary>
    public class EntitlementsTests : IClassFixture<EmsStandIn>
    {
        private readonly EmsStandIn _ems;

        /// <summary>
        /// xUnit creates one EmsStandIn for the class and passes that same instance to every test.
        /// </summary>
        public EntitlementsTests(EmsStandIn ems)
        {
            _ems = ems;
        }

        [Fact]
        public async Task GetEntitlementAsync_ServerAnswersErrorResponse_ThrowsWithServerCodeAndDescription()
        {
            var e = await Assert.ThrowsAsync<SentinelEmsException>(
                () => Entitlements.GetEntitlementAsync($"127.0.0.1:{_ems.Port}", "eid-0001", new ProxySetting()));

            // Success here means the server answered. ErrorCode and Message carry the code and
            // description from its error body.
            Assert.Equal(EmsStatusCode.EmsRestApiClientError, e.StatusCode);
            Assert.Equal(404, e.ErrorCode);
            Assert.Equal("Entitlement not found: eId=eid-0001", e.Message);
        }

        [Fact]
        public async Task GetEntitlementAsync_NothingListens_ThrowsWithNetworkStatus()
        {
            var e = await Assert.ThrowsAsync<SentinelEmsException>(
                () => Entitlements.GetEntitlementAsync($"127.0.0.1:{EmsStandIn.FreePort()}", "eid-0001", new ProxySetting()));

            // No response came, so StatusCode holds the network status, the WebException is kept
            // as inner exception, and ErrorCode stays 0.
            Assert.Equal(WebExceptionStatus.ConnectFailure, (WebExceptionStatus)e.StatusCode);
            Assert.IsType<WebException>(e.InnerException);
            Assert.Equal(0, e.ErrorCode);
        }

        [Fact]
        public void ProductKey_LowerCaseServerKeys_BindEnforcementAndAttributes()
        {
            // The body GetEntitlementAsync reads is bound with System.Text.Json's default options.
            var key = JsonSerializer.Deserialize<telsalia.ems.data.ProductKey>(
                "{\"enforcement\":{\"id\":\"E1\",\"name\":\"Sentinel RMS\",\"version\":\"9.7\"}," +
                "\"commonLicenseAttributes\":{\"commonLicenseAttribute\":[{\"attribute\":{\"name\":\"IS_TRIAL\",\"value\":\"TRUE\"}}]}}");

            // Default options match names case-sensitively, so these lowercase keys bind only
            // through the JSON names the data classes declare.
            Assert.Equal("E1", key.Enforcement.ID);
            Assert.Equal("Sentinel RMS", key.Enforcement.Name);
            Assert.Equal("9.7", key.Enforcement.Version);
            Assert.Equal("TRUE", key.CommonLicenseAttributes.CommonLicenseAttribute[0].Attribute.Value);
        }
    }
}
