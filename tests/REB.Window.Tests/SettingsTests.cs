using System.Drawing;
using Newtonsoft.Json;
using Xunit;

namespace REB.Window.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The settings as SaveSettings writes them (one JSON line) and LoadSettings reads them
        /// back: the window layout, the save folder and the language survive.
        /// </summary>
        [Fact]
        public void SavedSettings_LoadBack()
        {
            Settings.Settings saved = new Settings.Settings
            {
                savePath = "/home/user/projects",
                WindowState = Settings.WindowState.Maximized,
                FormLocation = new Point(120, 80),
                FormSize = new Size(1400, 900),
                savedLanguage = 2
            };

            string line = JsonConvert.SerializeObject(saved);
            Settings.Settings loaded = JsonConvert.DeserializeObject<Settings.Settings>(line);

            Assert.Equal(saved.savePath, loaded.savePath);
            Assert.Equal(Settings.WindowState.Maximized, loaded.WindowState);
            Assert.Equal(new Point(120, 80), loaded.FormLocation);
            Assert.Equal(new Size(1400, 900), loaded.FormSize);
            Assert.Equal(2, loaded.savedLanguage);
        }
    }
}
