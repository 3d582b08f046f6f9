/*
 * Stores Settings as indented JSON at settingsPath plus fileName. When reading or parsing fails,
 * Load falls back to a fresh Settings and writes it to disk at once.
 */
using System;
using System.IO;
using Launcher.Abstractions;
using Newtonsoft.Json;
using Settings;

namespace Launcher.Services
{
    internal sealed class SettingsService : ISettingsService
    {
        public Settings.Settings Load(string settingsPath, string fileName)
        {
            Settings.Settings settings;
            try
            {
                string json = File.ReadAllText(settingsPath + fileName);
                settings = JsonConvert.DeserializeObject<Settings.Settings>(json);
            }
            catch (Exception)
            {
                // On any failure, such as a missing file or bad JSON, defaults are saved so the
                // file exists next time.
                settings = new Settings.Settings { settingsPath = settingsPath };
                Save(settings, fileName);
            }
            // Replaces any path stored in the JSON, so the settings follow the folder they were
            // loaded from.
            settings.settingsPath = settingsPath;
            return settings;
        }

        public void Save(Settings.Settings settings, string fileName)
        {
            // Creates the folder on first save; paths are joined by plain concatenation.
            if (!Directory.Exists(settings.settingsPath))
                Directory.CreateDirectory(settings.settingsPath);

            string json = JsonConvert.SerializeObject(settings, Formatting.Indented);
            File.WriteAllText(settings.settingsPath + fileName, json);
        }
    }
}
