/*
 * Tests how the updater reads its ini file and how it talks to a local update server. ConfigReader
 * reads the config in a fresh AppDomain and sends it back as JSON. ServerFixture starts one
 * UpdateServer on a free loopback port with a random 300 000-byte installer. It points the
 * config's serverUrl at that server, and every UpdaterServerTests test shares the result. The
 * config test rewrites the shipped ini and puts it back in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;

using Newtonsoft.Json;

using Updater.Data;

using Xunit;

// UpdaterConfigTests rewrites the shipped ini for a moment, which the server tests read too.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Updater.Tests
{
    /// <summary>
    /// UpdaterConfig.ReadFile looks for its file at AppDomain.CurrentDomain.BaseDirectory + name: an application's
    /// domain has its folder with a trailing separator, xunit's domain under Mono has none. So ReadFile runs in a
    /// domain set up as an application's; the config comes back as JSON.
    /// </summary>
    public class ConfigReader : MarshalByRefObject
    {
        public static UpdaterConfig ReadFile(out string error)
        {
            // Trimming first and then adding one separator makes the base end in exactly one
            // separator, whichever form it came in.
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
            AppDomain domain = AppDomain.CreateDomain("updater", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                // ConfigReader is a MarshalByRefObject, so this is a proxy, and Read runs inside
                // the new domain. The out error comes back across the boundary.
                var reader = (ConfigReader)domain.CreateInstanceAndUnwrap(typeof(ConfigReader).Assembly.FullName, typeof(ConfigReader).FullName);
                // Only the JSON string crosses the boundary; the UpdaterConfig is rebuilt in this
                // domain from it.
                return JsonConvert.DeserializeObject<UpdaterConfig>(reader.Read(out error));
            }
            finally
            {
                // The domain is unloaded in finally, even when reading or deserializing throws.
                AppDomain.Unload(domain);
            }
        }

        public string Read(out string error)
        {
            return JsonConvert.SerializeObject(UpdaterConfig.ReadFile(out error));
        }
    }

    public class UpdaterConfigTests
    {
        [Fact]
        public void ReadFile_with_a_missing_key_names_it_and_leaves_the_config_blank()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updaterConfig.ini");
            string shipped = File.ReadAllText(path);
            try
            {
                // Writes the ini back without any line that starts with requireMD5, so that key is
                // missing when ReadFile runs.
                File.WriteAllLines(path, shipped.Split('\n').Where(line => !line.StartsWith("requireMD5")));

                UpdaterConfig config = ConfigReader.ReadFile(out string error);

                // The error names the missing key, and the returned config keeps its defaults:
                // ServerUrl null and RetryMax 0.
                Assert.Equal("requireMD5", error);
                Assert.Null(config.ServerUrl);
                Assert.Equal(0, config.RetryMax);
            }
            finally
            {
                File.WriteAllText(path, shipped);
            }
        }
    }

    /// <summary>The replacement update server (stubs/UpdateServer) on a free loopback port, holding one installer.</summary>
    public sealed class ServerFixture : IDisposable
    {
        public const string Member = "member";
        public const string Password = "secret";
        public const string ProgramVersion = "1.1.0.0";

        public ServerFixture()
        {
            InstallerPath = Path.Combine(Path.GetTempPath(), "UpdaterTests-" + Guid.NewGuid().ToString("N"), "Setup_1.1.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(InstallerPath));
            var bytes = new byte[300000];
            // Seed 1 makes the installer bytes the same on every run.
            new Random(1).NextBytes(bytes);
            File.WriteAllBytes(InstallerPath, bytes);

            // Port 0 lets the system pick a free port. The probe is stopped at once so
            // UpdateServer can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            Server = new UpdateServer.UpdateServer(port, InstallerPath, ProgramVersion, "1-0-0", Member, Password);
            Server.Start();

            // The shipped config is read once the server is running, and its error is ignored.
            // Only ServerUrl is overwritten.
            Config = ConfigReader.ReadFile(out _);
            Config.ServerUrl = Server.Url;
        }

        /// <summary>The shipped updaterConfig.ini, its serverUrl pointed at the replacement server.</summary>
        public UpdaterConfig Config { get; }

        public string InstallerPath { get; }

        public UpdateServer.UpdateServer Server { get; }

        public void Dispose()
        {
            Server.Dispose();
            // The server is disposed first, then the temp folder and the installer in it are
            // deleted.
            Directory.Delete(Path.GetDirectoryName(InstallerPath), true);
        }
    }

    public class UpdaterServerTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;
        private readonly UpdaterConfig _config;

        public UpdaterServerTests(ServerFixture fixture)
        {
            _fixture = fixture;
            _config = fixture.Config;
        }

        private UpdateData Data(string programVersion)
        {
            var versions = new List<FileVersion> { new FileVersion("TORNEVAN.dll", programVersion) };
            // The credentials match the fixture's server, and the single FileVersion reports
            // TORNEVAN.dll at the version under test. The datafile list holds the config's base
            // datafile version.
            return new UpdateData(1, ServerFixture.Member, ServerFixture.Password, versions, new List<string> { _config.BaseDatafileVersion },
                AppDomain.CurrentDomain.BaseDirectory, Path.GetTempPath(), "0");
        }

        [Fact]
        public void CheckServerConnection_reaches_the_server_and_not_a_closed_port()
        {
            Assert.True(new Updater(_config).CheckServerConnection());

            // Nothing is expected to listen on loopback port 1, so the check returns false instead
            // of throwing.
            Assert.False(new Updater(new UpdaterConfig { ServerUrl = "http://127.0.0.1:1/" }).CheckServerConnection());
        }

        [Fact]
        public void AskForUpdates_gives_the_installer_and_AskForMD5_its_hash()
        {
            var updater = new Updater(_config);
            InstallerData data = updater.AskForUpdates(Data(_config.BaseProgramVersion));

            Assert.True(data.Updatable);
            // File is only the installer's file name, Setup_1.1.exe, not its temp path.
            Assert.Equal(Path.GetFileName(_fixture.InstallerPath), data.File);
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(_fixture.InstallerPath))
                Assert.Equal(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower(), updater.AskForMD5());
        }
    }
}
