/*
 * Loads the updater's settings from updaterConfig.ini in the application base directory using
 * IniParser. ReadFile copies each required key into a new instance through small helpers that
 * throw on a missing or invalid value. It catches every exception, reports its message through the
 * out parameter and returns a default instance instead. BaseDatafileVersion is derived last
 * because it embeds the parsed user ID.
 */
using System;
using System.IO;

using IniParser;
using IniParser.Model;

namespace Updater.Data
{
    public class UpdaterConfig
    {
        /// <summary>
        /// Nome del file di config
        /// </summary>
        private const string ConfigFileName = "updaterConfig.ini";

        /// <summary>
        /// Get BaseDatafileVersion
        /// </summary>
        public string BaseDatafileVersion { get; set; }

        /// <summary>
        /// Get BaseProgramVersion
        /// </summary>
        public string BaseProgramVersion { get; set; }

        /// <summary>
        /// Get Datafiles
        /// </summary>
        public string[] Datafiles { get; set; }

        /// <summary>
        /// Get DeleteInstaller
        /// </summary>
        public string DeleteInstaller { get; set; }

        /// <summary>
        /// Get Dlls
        /// </summary>
        public string[] Dlls { get; set; }

        /// <summary>
        /// Get RequireInstaller
        /// </summary>
        public string RequireInstaller { get; set; }

        /// <summary>
        /// Get RequireMD5
        /// </summary>
        public string RequireMD5 { get; set; }

        /// <summary>
        /// Get RequireUpdate
        /// </summary>
        public string RequireUpdate { get; set; }

        /// <summary>
        /// Get RetryMax
        /// </summary>
        public int RetryMax { get; set; }

        /// <summary>
        /// Get ServerUrl
        /// </summary>
        public string ServerUrl { get; set; }

        /// <summary>
        /// Get UserID
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// Read the config file.
        /// </summary>
        /// <param name="error">Ouput variable: set a string containing error if present.</param>
        /// <returns>A new UpdateConfig object containing all configuration data.</returns>
        public static UpdaterConfig ReadFile(out string error)
        {
            try
            {
                // Set first so that a successful read reports an empty error.
                error = string.Empty;
                var configPath = AppDomain.CurrentDomain.BaseDirectory + ConfigFileName;

                if (!File.Exists(configPath)) throw new Exception("file not found");

                var parser = new FileIniDataParser();
                var data = parser.ReadFile(configPath);

                var config = new UpdaterConfig
                {
                    BaseProgramVersion = GetConfigPropertyValue(data, "programs", "baseProgramVersion"),
                    Datafiles = GetDatafiles(data),
                    DeleteInstaller = GetConfigPropertyValue(data, "serverInfo", "deleteInstaller"),
                    Dlls = GetDlls(data),
                    RequireInstaller = GetConfigPropertyValue(data, "serverInfo", "requireInstaller"),
                    RequireMD5 = GetConfigPropertyValue(data, "serverInfo", "requireMD5"),
                    RequireUpdate = GetConfigPropertyValue(data, "serverInfo", "requireUpdate"),
                    RetryMax = GetRetryMax(data),
                    ServerUrl = GetConfigPropertyValue(data, "serverInfo", "serverUrl"),
                    UserID = GetUserId(data)
                };

                // Assigned after the initializer because it needs UserID, which must already be
                // parsed.
                config.BaseDatafileVersion = GetBaseDatafileVersion(data, config.UserID);

                return config;
            }
            catch (Exception e)
            {
                // For a missing or invalid value the message is the bare key name, such as
                // retryMax; a missing file gives "file not found".
                error = e.Message;
                // Every property of this default instance is null or 0, and with RetryMax 0 the
                // loop in UpdateManager.Update never runs.
                return new UpdaterConfig();
            }
        }

        /// <summary>
        /// Keeps the first and third dash-separated parts and puts the user ID in the middle: A-B-C
        /// with user 42 gives A-42-C. Parts after the third are dropped, and fewer than three parts
        /// throw.
        /// </summary>
        private static string GetBaseDatafileVersion(IniData data, int userId)
        {
            var version = GetConfigPropertyValue(data, "datafiles", "baseDatafileVersion").Split('-');
            if (version.Length < 3) throw new Exception("baseDatafileVersion");

            return $"{version[0]}-{userId}-{version[2]}";
        }

        private static string GetConfigPropertyValue(IniData data, string propertyScope, string propertyName)
        {
            // A null value, as for an absent key, throws with the key name as the message, which
            // ReadFile returns as the error text.
            return data[propertyScope][propertyName] ?? throw new Exception(propertyName);
        }

        private static string[] GetDatafiles(IniData data)
        {
            // Splits a semicolon list and drops empty entries, so a;;b; gives [a, b] and an empty
            // value gives an empty array.
            return GetConfigPropertyValue(data, "datafiles", "datafiles").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string[] GetDlls(IniData data)
        {
            return GetConfigPropertyValue(data, "programs", "dlls").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static int GetRetryMax(IniData data)
        {
            // Zero is accepted; a non-numeric or negative value throws, which fails the whole
            // read.
            if (!int.TryParse(GetConfigPropertyValue(data, "general", "retryMax"), out var retryMax) || retryMax < 0) throw new Exception("retryMax");
            return retryMax;
        }

        private static int GetUserId(IniData data)
        {
            // Same rule as retryMax: the value must be a non-negative integer, otherwise the read
            // fails with the message userID.
            if (!int.TryParse(GetConfigPropertyValue(data, "general", "userID"), out var userId) || userId < 0) throw new Exception("userID");
            return userId;
        }
    }
}
