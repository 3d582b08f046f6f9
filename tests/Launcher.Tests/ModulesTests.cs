/*
 * Tests Modules, which is built from LauncherData, a base folder for settings and a
 * SettingsService. The constructor already lists the enabled modules and writes settings files for
 * them. CheckState then looks for each enabled module's DLL in the application folder, moves
 * modules without a DLL to Error, and records them in Errors. It also sets AutomaticStart when
 * exactly one module is left. Each instance writes into its own temporary basePath, which Dispose
 * removes if it was created.
 */
using System;
using System.IO;
using System.Linq;
using CommonData;
using Launcher.Data;
using Launcher.Enums;
using Launcher.Services;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>
    /// Modules looks for the module DLLs in the application's folder: this output holds TORNEVAN.dll,
    /// ZALDETIX.dll and REB.dll from the launcher's references, and no MUF, ETICS, MI or RAILING DLL.
    /// </summary>
    public class ModulesTests : IDisposable
    {
        /// <summary>
        /// Exists is checked in Dispose because a Modules with no enabled module may leave this
        /// folder uncreated.
        /// </summary>
        private readonly string basePath = Path.Combine(Path.GetTempPath(), "Launcher.Tests." + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(basePath))
                Directory.Delete(basePath, true);
        }

        /// <summary>
        /// Minimal program data with Name and ID derived from the enum, in the same way
        /// LauncherDataTests expects the shipped data to hold them.
        /// </summary>
        private static ProgramData Program(ProgramType module)
        {
            return new ProgramData { Module = module, ID = (int)module, Name = module.ToString() };
        }

        [Fact]
        public void CheckState_of_the_shipped_launcher_data_offers_its_three_modules_to_choose_from()
        {
            // Points the shared static directory at the shipped database in the build output
            // before Load reads it.
            Helper.Helper.SQLiteUnpackDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "SQLite") + Path.DirectorySeparatorChar;
            var launcherData = new LauncherData();
            launcherData.Load();
            var modules = new Modules(launcherData, basePath, new SettingsService());

            modules.CheckState();

            Assert.Equal(new[] { "TORNEVAN", "ZALDETIX", "REB" }, modules.EnabledModules.Select(m => m.Name));
            Assert.All(modules.EnabledModules, m => Assert.Equal(ModuleState.Enabled, m.State));
            // With three modules left there is no automatic start, so LaunchOnAutomaticStart is
            // expected to refuse with InvalidOperationException.
            Assert.False(modules.AutomaticStart);
            Assert.Equal("", modules.Errors);
            Assert.Throws<InvalidOperationException>(() => modules.LaunchOnAutomaticStart());
        }

        [Fact]
        public void CheckState_drops_an_enabled_module_without_its_dll_as_an_error_and_starts_the_one_left()
        {
            // Built with an initializer instead of Load: TORNEVAN has its DLL in the output, ETICS
            // does not.
            var launcherData = new LauncherData
            {
                AbilitationTORNEVAN = true, TORNEVAN = Program(ProgramType.TORNEVAN),
                AbilitationETICS = true, ETICS = Program(ProgramType.ETICS),
            };
            var modules = new Modules(launcherData, basePath, new SettingsService());
            // Two modules before CheckState shows that the constructor lists enabled modules
            // without looking for their DLLs.
            Assert.Equal(2, modules.EnabledModules.Count);

            modules.CheckState();

            Assert.Equal("TORNEVAN", modules.EnabledModules.Single().Name);
            Assert.True(modules.AutomaticStart);
            // One line per missing DLL, in the form "- DLL <name> not found." plus a newline; with
            // one module left, AutomaticStart becomes true.
            Assert.Equal("- DLL ETICS not found." + Environment.NewLine, modules.Errors);
            Assert.Equal(ModuleState.Error, modules["ETICS"].State);
            // MUF.dll is missing too, but MUF is not enabled.
            Assert.Equal(ModuleState.Disabled, modules["MUF"].State);
            Assert.Equal(ModuleState.Disabled, modules["REB"].State);
        }

        [Fact]
        public void The_indexer_ignores_case_and_throws_for_a_name_no_module_has()
        {
            var modules = new Modules(new LauncherData(), basePath, new SettingsService());

            // Lookup ignores case, and DllFileName is the module name followed by ".dll".
            Assert.Equal("ZALDETIX", modules["zaldetix"].Name);
            Assert.Equal("REB.dll", modules["Reb"].DllFileName);
            // An unknown name is expected to throw InvalidOperationException, not return null.
            Assert.Throws<InvalidOperationException>(() => modules["PELRETIX"]);
        }

        [Fact]
        public void Enabled_modules_keep_their_settings_in_their_folder_and_ZALDETIX_and_MUF_share_MU()
        {
            // The constructor alone is expected to write the settings files. The file name is the
            // module name plus "userSettings.json", and ZALDETIX and MUF share the folder MU. Only
            // enabled modules get folders, and the disabled TORNEVAN keeps null Settings.
            var launcherData = new LauncherData { AbilitationZALDETIX = true, AbilitationMUF = true, AbilitationREB = true };

            var modules = new Modules(launcherData, basePath, new SettingsService());

            Assert.True(File.Exists(Path.Combine(basePath, "MU", "ZALDETIXuserSettings.json")));
            Assert.True(File.Exists(Path.Combine(basePath, "MU", "MUFuserSettings.json")));
            Assert.True(File.Exists(Path.Combine(basePath, "REB", "REBuserSettings.json")));
            Assert.Equal(new[] { "MU", "REB" }, Directory.GetDirectories(basePath).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Null(modules["TORNEVAN"].Settings);
        }
    }
}
