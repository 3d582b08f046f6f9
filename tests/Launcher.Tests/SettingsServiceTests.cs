/*
 * Tests SettingsService.Load, which takes a folder path ending in a separator and a file name.
 * When the file is missing, default settings are written there and the folder is created. When the
 * file exists, its stored values are read back. In both cases the returned settings carry the
 * folder that was passed in rather than any stored path.
 */
using System;
using System.IO;
using Launcher.Services;
using Newtonsoft.Json;
using Xunit;

namespace Launcher.Tests
{
    public class SettingsServiceTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "Launcher.Tests." + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Exists is checked because a failing test may never have created the folder.
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        [Fact]
        public void Load_of_a_missing_file_saves_default_settings_in_a_new_folder()
        {
            // The REB subfolder does not exist beforehand, so Load itself has to create it.
            string settingsPath = Path.Combine(folder, "REB") + Path.DirectorySeparatorChar;

            Settings.Settings settings = new SettingsService().Load(settingsPath, "REBuserSettings.json");

            Assert.Equal(settingsPath, settings.settingsPath);
            // The file is read back with JsonConvert so the assertion covers what was written to
            // disk, not only the returned object.
            var saved = JsonConvert.DeserializeObject<Settings.Settings>(File.ReadAllText(settingsPath + "REBuserSettings.json"));
            Assert.Equal(settingsPath, saved.settingsPath);
        }

        [Fact]
        public void Load_of_an_existing_file_keeps_its_values_and_reapplies_the_path()
        {
            string settingsPath = folder + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            // settingsPath is stored as "elsewhere" so the assertion on the result proves Load
            // replaces it with the folder argument.
            var stored = new Settings.Settings { settingsPath = "elsewhere", savedLanguage = 2, WindowState = Settings.WindowState.Maximized };
            File.WriteAllText(settingsPath + "MUFuserSettings.json", JsonConvert.SerializeObject(stored));

            Settings.Settings settings = new SettingsService().Load(settingsPath, "MUFuserSettings.json");

            Assert.Equal(settingsPath, settings.settingsPath);
            Assert.Equal(2, settings.savedLanguage);
            Assert.Equal(Settings.WindowState.Maximized, settings.WindowState);
        }
    }
}
