/*
 * Loads settings from a folder and file name, and saves them.
 */
namespace Launcher.Abstractions
{
    internal interface ISettingsService
    {
        Settings.Settings Load(string settingsPath, string fileName);

        void Save(Settings.Settings settings, string fileName);
    }
}
