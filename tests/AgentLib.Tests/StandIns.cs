/*
 * Starts a stub-server process that plays the SQL, web and e-Archive services, and points the
 * agent's static settings at it. The constructor finds the solution root, picks the newest stub
 * build, takes free ports, starts the process and waits for its ready line. It then stores the
 * settings and updates the database. Tests share one instance through the xUnit collection, read
 * what the stubs recorded through LogoObjects and WebLog, and Dispose ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel.Configuration;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace AgentLib.Tests
{
    /// <summary>Starts the stand-ins (stubs/StubServers) on free ports with fresh data, and points the agent's settings at them.</summary>
    public sealed class StandIns : IDisposable
    {
        private readonly Process _process;

        public StandIns()
        {
            var root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up one directory per pass from the test binaries until it reaches the one
            // holding Enterprise.sln.
            while (!File.Exists(Path.Combine(root, "Enterprise.sln")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            // Several build outputs may hold the DLL, so the most recently written one is used;
            // First throws if there is none.
            var dll = Directory.GetFiles(Path.Combine(root, "stubs", "StubServers", "bin"), "StubServers.dll", SearchOption.AllDirectories)
                .OrderByDescending(File.GetLastWriteTimeUtc).First();
            WorkDir = Path.Combine(Path.GetTempPath(), "velvalix-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(WorkDir);
            SqlPort = FreePort();
            WebPort = FreePort();
            var clients = (ClientSection)ConfigurationManager.GetSection("system.serviceModel/client");
            var eArchivePort = clients.Endpoints[0].Address.Port;

            Helper.RegPath = @"Software\Microsoft\VelvaLixTests\";
            Helper.ServerName = "127.0.0.1," + SqlPort;
            Helper.UserName = "sa";
            Helper.Password = "Stub.Pass1";
            Helper.DbName = "Obdaren";
            Helper.ServiceLink = "http://127.0.0.1:" + WebPort;
            Helper.ServiceSecretKey = "OBDAREN-STUB-KEY";
            LogoHelper.LogoUser = "LOGO";
            LogoHelper.FirmNr = 17;
            LogoHelper.PeriodNr = 1;
            Environment.SetEnvironmentVariable("LOGO_OBJECTS_DIR", LogoObjectsDir);
            var data = Path.Combine(root, "stubs", "data");

            _process = Process.Start(new ProcessStartInfo("dotnet",
                $"\"{dll}\" --sql {SqlPort} \"{Path.Combine(WorkDir, "sql.db")}\" {Helper.UserName} {Helper.Password} \"{Path.Combine(data, "logo017.sql")}\"" +
                $" --web {WebPort} \"{Path.Combine(data, "obdaren.json")}\" --earchive {eArchivePort} \"{Path.Combine(data, "gib-users.txt")}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            string line;
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.StartsWith("e-Archive stand-in"))
            {
            }
            if (line == null)
                throw new InvalidOperationException("The stand-ins did not start (is a port in use?)");
            // The rest of the output is copied to a log file in the background, without awaiting,
            // so the redirected pipe keeps draining.
            _process.StandardOutput.BaseStream.CopyToAsync(File.Create(Path.Combine(WorkDir, "stand-ins.log")));

            Helper.ServicePort = FreePort().ToString();
            Helper.ServiceTimer = "3600";
            // These calls come after every Helper and LogoHelper value above is assigned, so they
            // see the stub's ports and credentials.
            Helper.SetSqlSettings();
            Helper.SetServiceSettings();
            Helper.SetParameters();
            LogoHelper.SetLogoSettings();

            var error = "";
            if (!Helper.UpdateDb(ref error))
                throw new InvalidOperationException(error);
        }

        public string WorkDir { get; }
        public int SqlPort { get; }
        public int WebPort { get; }
        public string LogoObjectsDir => Path.Combine(WorkDir, "LogoObjects");

        public static int FreePort()
        {
            // Port 0 lets the OS pick a free port; the listener is stopped so the stub can bind
            // that port next.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Points the agent back at the stand-ins' settings (after a test that read another instance's).</summary>
        public static void RestoreSettings()
        {
            // RegPath is reset first because the Get calls below read their values under it.
            Helper.RegPath = @"Software\Microsoft\VelvaLixTests\";
            Helper.GetSqlSettings();
            Helper.GetServiceSettings();
            Helper.GetParameters();
            LogoHelper.GetLogoSettings();
        }

        /// <summary>The documents that the Logo Objects stand-in wrote, of one object type.</summary>
        public XElement[] LogoObjects(string type) => Directory.Exists(LogoObjectsDir)
            ? Directory.GetFiles(LogoObjectsDir, type + "_*.xml").Select(XElement.Load).ToArray()
            : new XElement[0];

        /// <summary>What the Obdaren web stand-in recorded.</summary>
        public static JArray WebLog()
        {
            using (var client = new WebClient { Encoding = Encoding.UTF8 })
                return JArray.Parse(client.DownloadString(Helper.ServiceLink + "/stub/log"));
        }

        public void Dispose()
        {
            // WaitForExit after Kill keeps Dispose from returning while the process is still
            // running.
            _process.Kill();
            _process.WaitForExit();
        }
    }

    /// <summary>
    /// xUnit creates one StandIns for every test class marked with this collection and disposes it
    /// after they finish.
    /// </summary>
    [CollectionDefinition("StandIns")]
    public class StandInsCollection : ICollectionFixture<StandIns>
    {
    }
}
