/*
 * The request body that Updater.AskForUpdates serializes with Json.NET and posts to the server.
 * The JsonProperty names fix the JSON keys, so renaming a C# property leaves the wire format
 * unchanged.
 */
using System.Collections.Generic;
using System.Diagnostics;

using Newtonsoft.Json;

namespace Updater.Data
{
    public class UpdateData
    {
        [JsonProperty("ID")]
        public int Id { get; set; }

        [JsonProperty("member")]
        public string Member { get; set; }

        [JsonProperty("password")]
        public string Password { get; set; }

        [JsonProperty("versions")]
        public List<FileVersion> Versions { get; set; }

        [JsonProperty("datafiles")]
        public List<string> Datafiles { get; set; }

        [JsonProperty("callerName")]
        public string CallerName { get; set; }

        [JsonProperty("installDir")]
        public string InstallDir { get; set; }

        [JsonProperty("appdataDir")]
        public string AppdataDir { get; set; }

        [JsonProperty("clientId")]
        public string ClientId { get; set; }

        public UpdateData(int id, string member, string password, List<FileVersion> versions, List<string> datafileVersion, string installDir, string appdataDir, string clientId)
        {
            Id = id;
            Member = member;
            Password = password;
            // The datafileVersion argument is stored in Datafiles and sent under the key
            // datafiles.
            Datafiles = datafileVersion;
            Versions = versions;
            // Taken from the running process rather than from a parameter, so it names whichever
            // executable builds the request.
            CallerName = Process.GetCurrentProcess().ProcessName;
            InstallDir = installDir;
            AppdataDir = appdataDir;
            ClientId = clientId;
        }
    }
}
