// Stand-in for the maker's update server (not available): a small HTTP server on 127.0.0.1 that answers the
// requests of the Updater (Updater.cs) from its own configuration (one member and password, one installer file
// and the program and datafile versions that installer brings):
//   GET  /                  reachable
//   POST /requireUpdate     UpdateData JSON -> {"enabled","updatable","file"} and a session cookie
//   GET  /requireInstaller  (session) the installer's bytes
//   GET  /requireMD5        (session) the installer's MD5, lowercase hex
//   POST /deleteInstaller   (session) body "discard": ends the session
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UpdateServer
{
    public class UpdateServer : IDisposable
    {
        private const string SessionCookie = "session";

        private readonly HttpListener _listener = new HttpListener();
        private readonly HashSet<string> _sessions = new HashSet<string>();
        private readonly string _installerPath;
        private readonly Version _programVersion;
        private readonly string _datafileVersion;
        private readonly string _member;
        private readonly string _password;
        private Thread _thread;

        public UpdateServer(int port, string installerPath, string programVersion, string datafileVersion, string member, string password)
        {
            Url = $"http://127.0.0.1:{port}/";
            _installerPath = installerPath;
            _programVersion = Version.Parse(programVersion);
            _datafileVersion = datafileVersion;
            _member = member;
            _password = password;
            _listener.Prefixes.Add(Url);
        }

        public string Url { get; }

        public static int Main(string[] args)
        {
            if (args.Length != 6)
            {
                Console.Error.WriteLine("usage: UpdateServer <port> <installer file> <program version> <datafile version> <member> <password>");
                return 1;
            }
            using (var server = new UpdateServer(int.Parse(args[0]), args[1], args[2], args[3], args[4], args[5]))
            {
                server.Start();
                Console.WriteLine($"Update server on {server.Url}; press Enter to stop.");
                Console.ReadLine();
            }
            return 0;
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true };
            _thread.Start();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private void Listen()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context.Request, context.Response);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e.Message);
                    context.Response.StatusCode = 500;
                }
                finally
                {
                    context.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath.Trim('/');
            bool post = request.HttpMethod == "POST";

            if (path == "" && !post)
            {
                Send(response, Encoding.UTF8.GetBytes("update server"), "text/plain");
            }
            else if (path == "requireUpdate" && post)
            {
                Send(response, Encoding.UTF8.GetBytes(RequireUpdate(ReadBody(request), response)), "application/json");
            }
            else if (!InSession(request))
            {
                response.StatusCode = path == "requireInstaller" || path == "requireMD5" || path == "deleteInstaller" ? 403 : 404;
            }
            else if (path == "requireInstaller" && !post)
            {
                Send(response, File.ReadAllBytes(_installerPath), "application/octet-stream");
            }
            else if (path == "requireMD5" && !post)
            {
                Send(response, Encoding.ASCII.GetBytes(InstallerMd5()), "text/plain");
            }
            else if (path == "deleteInstaller" && post && ReadBody(request) == "discard")
            {
                lock (_sessions) _sessions.Remove(request.Cookies[SessionCookie].Value);
                Send(response, Encoding.UTF8.GetBytes("discarded"), "text/plain");
            }
            else
            {
                response.StatusCode = 400;
            }
        }

        private string RequireUpdate(string json, HttpListenerResponse response)
        {
            var data = JObject.Parse(json);
            bool enabled = (string)data["member"] == _member && (string)data["password"] == _password;
            bool updatable = false;
            string file = null;

            if (enabled)
            {
                string session = Guid.NewGuid().ToString("N");
                lock (_sessions) _sessions.Add(session);
                response.AppendHeader("Set-Cookie", $"{SessionCookie}={session}; Path=/");

                var programs = data["versions"]?.Select(v => (string)v["version"]) ?? Enumerable.Empty<string>();
                var datafiles = data["datafiles"]?.Select(d => (string)d) ?? Enumerable.Empty<string>();
                updatable = programs.Any(v => Version.TryParse(v, out var version) && version < _programVersion)
                            || datafiles.Any(d => IsOlderDatafile(d, _datafileVersion));
                file = Path.GetFileName(_installerPath);
            }

            return JsonConvert.SerializeObject(new { enabled, updatable, file });
        }

        /// <summary>
        /// Datafile versions read "release-userID-number" (the Updater's UpdaterConfig): release, then number, compare; the user ID does not.
        /// </summary>
        private static bool IsOlderDatafile(string posted, string current)
        {
            string[] p = posted?.Split('-') ?? new string[0];
            string[] c = current.Split('-');
            if (p.Length < 3 || !int.TryParse(p[0], out int pRelease) || !int.TryParse(p[2], out int pNumber)) return false;
            int cRelease = int.Parse(c[0]), cNumber = int.Parse(c[2]);
            return pRelease < cRelease || (pRelease == cRelease && pNumber < cNumber);
        }

        private bool InSession(HttpListenerRequest request)
        {
            Cookie cookie = request.Cookies[SessionCookie];
            lock (_sessions) return cookie != null && _sessions.Contains(cookie.Value);
        }

        private string InstallerMd5()
        {
            using (var md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(File.ReadAllBytes(_installerPath)).Select(b => b.ToString("x2")));
            }
        }

        private static string ReadBody(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
            {
                return reader.ReadToEnd();
            }
        }

        private static void Send(HttpListenerResponse response, byte[] body, string contentType)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
        }
    }
}
