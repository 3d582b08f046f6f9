/*
 * Describes each launcher module and wraps it at runtime. A ModuleConfiguration holds a module's
 * name, library file name and three delegates. Module runs the two LauncherData delegates once in
 * its constructor and loads settings through the injected ISettingsService only when the module is
 * enabled. It then forwards launches to the Launch delegate with the stored ProgramData.
 */
using System;
using CommonData;
using Launcher.Abstractions;
using Launcher.Constants;
using Launcher.Data;
using Launcher.Enums;
using Settings;

namespace Launcher.Models
{
    internal sealed class ModuleConfiguration
    {
        public ModuleConfiguration(string name, string dllFileName, Func<LauncherData, bool> abilitation, Func<LauncherData, ProgramData> programData, Action<ProgramData, bool> launch)
        {
            Name = name;
            DllFileName = dllFileName;
            Abilitation = abilitation;
            ProgramData = programData;
            Launch = launch;
        }

        public string Name { get; }
        public string DllFileName { get; }
        /// <summary>
        /// Decides whether the module is enabled for the given LauncherData; when it is, Module
        /// loads its settings.
        /// </summary>
        public Func<LauncherData, bool> Abilitation { get; }
        public Func<LauncherData, ProgramData> ProgramData { get; }
        public Action<ProgramData, bool> Launch { get; }
    }

    internal sealed class Module
    {
        private const string DefaultSettingsFileName = "userSettings.json";
        private const string ModuleNotFoundFormat = "- DLL {0} not found.";

        private readonly ModuleConfiguration _configuration;
        private readonly string _settingsPath;
        private readonly string _fileName;
        private readonly ISettingsService _settingsService;

        public Module(ModuleConfiguration configuration, LauncherData launcherData, string basePath, ISettingsService settingsService)
        {
            _configuration = configuration;
            _settingsPath = GetSettingsPath(basePath, configuration.Name);
            _fileName = GetFileName(configuration.Name);
            _settingsService = settingsService;

            Name = configuration.Name;
            DllFileName = configuration.DllFileName;
            // Both delegates run only here and their results are stored, so Launch always receives
            // this ProgramData.
            Abilitation = configuration.Abilitation(launcherData);
            ProgramData = configuration.ProgramData(launcherData);

            // When Abilitation is false, Settings stays null.
            if (Abilitation)
                this.Settings = _settingsService.Load(_settingsPath, _fileName);

            // State always starts as Disabled, even for an enabled module; it changes only through
            // the public setter.
            State = ModuleState.Disabled;
        }

        public string Name { get; }
        public string DllFileName { get; }
        public bool Abilitation { get; }
        public ProgramData ProgramData { get; }
        public Settings.Settings Settings { get; }
        public ModuleState State { get; set; }

        /// <summary>
        /// For module REB this reads "- DLL REB not found.", using the module name rather than the
        /// DLL file name.
        /// </summary>
        public string ModuleNotFoundError => string.Format(ModuleNotFoundFormat, Name);

        /// <summary>
        /// Writes to the folder held in Settings.settingsPath, which Load set, using the same file
        /// name the settings were loaded from.
        /// </summary>
        public void SaveSettings() => _settingsService.Save(this.Settings, _fileName);

        public void Launch(bool automaticStart) => _configuration.Launch(ProgramData, automaticStart);

        private static string GetSettingsPath(string basePath, string moduleName)
        {
            string folder = ModulesFolders.GetFolderBy(moduleName);
            // With basePath "C:\App" and module ZALDETIX this gives "C:\App\MU\"; the trailing
            // backslash is required by the settings service.
            return basePath + "\\" + folder + "\\";
        }

        /// <summary>
        /// For ETICS this gives "ETICSuserSettings.json", with no separator.
        /// </summary>
        private static string GetFileName(string moduleName) => moduleName + DefaultSettingsFileName;
    }
}
