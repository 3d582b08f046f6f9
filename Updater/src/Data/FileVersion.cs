using Newtonsoft.Json;

namespace Updater.Data
{
    /// <summary>
    /// Name and version pair sent to the update server. The JSON keys are fixed as "name" and
    /// "version", so renaming the properties leaves the wire format unchanged.
    /// </summary>
    public class FileVersion
    {
        /// <summary>
        /// Version's Constructor 
        /// </summary>
        /// <param name="name">name of specified file</param>
        /// <param name="version">file's version of specified file</param>
        public FileVersion(string name, string version)
        {
            Name = name;
            Version = version;
        }

        /// <summary>
        /// name of specified file
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// file's version of specified file
        /// </summary>
        [JsonProperty("version")]
        public string Version { get; set; }
    }
}
