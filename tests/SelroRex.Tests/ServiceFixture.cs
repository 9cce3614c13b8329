/*
 * Starts the HTTP server on a free loopback port and writes its address into the test executable's
 * config, so the client reads it from there. It also moves the client's buffer folder into a fresh
 * temp directory. Dispose stops the server and deletes that directory.
 */
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using SelroRex.Tool;

namespace SelroRex.Tests
{
    /// <summary>
    /// Starts the stand-in server on 127.0.0.1 and a free port, and points the client's one
    /// address setting (ServiceAddress) at it before csStaticObject is first read.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public StandInServer.Server Server = new StandInServer.Server();
        /// <summary>
        /// The GUID in "N" format is 32 hex digits without hyphens, so each fixture gets its own
        /// folder.
        /// </summary>
        public string BufferPath = Path.Combine(Path.GetTempPath(), "selrorex-tests-" + Guid.NewGuid().ToString("N"));

        public ServiceFixture()
        {
            // Port 0 makes the OS choose a free port. The probe is stopped at once so the server
            // can bind that port.
            var oProbe = new TcpListener(IPAddress.Loopback, 0);
            oProbe.Start();
            int nPort = ((IPEndPoint)oProbe.LocalEndpoint).Port;
            oProbe.Stop();
            Server.Start("http://127.0.0.1:" + nPort + "/");

            Configuration oConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Removing the key first leaves ServiceAddress holding only the new server address.
            oConfig.AppSettings.Settings.Remove("ServiceAddress");
            oConfig.AppSettings.Settings.Add("ServiceAddress", Server.Base);
            oConfig.Save();
            // Without the refresh, later AppSettings reads could return the cached values instead
            // of the saved file.
            ConfigurationManager.RefreshSection("appSettings");
            csStaticObject.strBufferPath = BufferPath;
        }

        public void Dispose()
        {
            Server.Stop();
            if (Directory.Exists(BufferPath)) Directory.Delete(BufferPath, true);
        }
    }

    /// <summary>
    /// Tests in one xUnit collection share this single fixture and do not run in parallel, which
    /// keeps their writes to static state apart.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture> { }
}
