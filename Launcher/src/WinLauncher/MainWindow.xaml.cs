using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Launcher;
using Launcher.Constants;
using Launcher.Data;
using Launcher.Services;
using TORNEVAN.Splashscreen;
using Updater;
using Updater.Data;
using Updater.Utilities;

namespace WinLauncher
{
    /// <summary>
    /// The launcher's window. On start it unpacks each module's data, loads the launcher data behind the
    /// splash, starts the update check and then starts the one usable module, or lists the usable modules
    /// so that a click starts one.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly LauncherData launcherData = new LauncherData();
        private readonly Modules modules;

        public MainWindow()
        {
            InitializeComponent();

            // Every module's data and settings live in a folder of basePath; the data zips lie in basePath.
            string basePath = AppDomain.CurrentDomain.BaseDirectory + "Data";
            List<string> datafileVersions = UnpackDatafiles(basePath);

            launcherData.Load();
            Splash splash = new Splash(launcherData.Splash);
            splash.Show();

            LoadWords();
            ShowLauncherData();

            modules = new Modules(launcherData, basePath, new SettingsService());
            modules.CheckState();
            StartUpdateCheck(basePath, datafileVersions);

            splash.Close();
            if (modules.Errors != "")
                MessageBox.Show(modules.Errors, launcherData.Name);

            if (modules.AutomaticStart)
            {
                modules.LaunchOnAutomaticStart();
                // The module ends the application when it closes.
                Loaded += (sender, e) => Hide();
            }
            else
            {
                ListModules();
            }
        }

        /// <summary>
        /// Sets the unpack directories of Helper.Helper and unpacks each datafile's zip there; returns the
        /// versions of the zips found.
        /// </summary>
        private static List<string> UnpackDatafiles(string basePath)
        {
            Helper.Helper.SQLiteUnpackDirectory = UnpackDirectory(basePath, "SQLite");
            Helper.Helper.ACPunpackDirectory = UnpackDirectory(basePath, "ACP");
            Helper.Helper.MUunpackDirectory = UnpackDirectory(basePath, ModulesFolders.MU);
            Helper.Helper.REBunpackDirectory = UnpackDirectory(basePath, ModulesNames.REB);
            Helper.Helper.ETICSunpackDirectory = UnpackDirectory(basePath, ModulesNames.ETICS);
            Helper.Helper.MIunpackDirectory = UnpackDirectory(basePath, ModulesNames.MI);
            Helper.Helper.RAILINGunpackDirectory = UnpackDirectory(basePath, ModulesNames.RAILING);

            var datafiles = new Dictionary<string, string>
            {
                { ModulesDatafiles.Launcher, Helper.Helper.SQLiteUnpackDirectory },
                { ModulesDatafiles.TORNEVAN, Helper.Helper.ACPunpackDirectory },
                { ModulesDatafiles.MU, Helper.Helper.MUunpackDirectory },
                { ModulesDatafiles.REB, Helper.Helper.REBunpackDirectory },
                { ModulesDatafiles.ETICS, Helper.Helper.ETICSunpackDirectory },
                { ModulesDatafiles.MI, Helper.Helper.MIunpackDirectory },
                { ModulesDatafiles.RAILING, Helper.Helper.RAILINGunpackDirectory },
            };
            return datafiles.Select(d => DatafileUnpacker.Unpack(basePath, d.Key, d.Value)).Where(v => v != null).ToList();
        }

        private static string UnpackDirectory(string basePath, string folder)
        {
            return Path.Combine(basePath, folder) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The language of the system when the launcher offers it, else the first; its launcher words go to
        /// Helper.Helper.words.
        /// </summary>
        private static void LoadWords()
        {
            List<CommonData.Language> languages = CommonData.Language.GetAll(Helper.Helper.SQLiteUnpackDirectory);
            Helper.Helper.selectedLanguage = languages.FirstOrDefault(l => l.Code == CultureInfo.CurrentUICulture.TwoLetterISOLanguageName) ?? languages[0];
            Helper.Helper.words = CommonData.LanguageText.GetAll(Helper.Helper.SQLiteUnpackDirectory, Helper.Helper.selectedLanguage.ID.ToString(), "launcher");
        }

        private void ShowLauncherData()
        {
            Title = launcherData.Name;
            Icon = Helper.Helper.byteToBitmapImage(launcherData.Icon);
            imgLogo.Source = Helper.Helper.byteToBitmapImage(launcherData.Logo);
            txtCompany.Text = launcherData.Company;
            txtWebsite.Text = launcherData.Website;
        }

        /// <summary>
        /// Asks the update server, off this window's thread, whether the module DLLs or the datafiles have a
        /// newer version; the updater asks the user through this application's dispatcher.
        /// </summary>
        private void StartUpdateCheck(string basePath, List<string> datafileVersions)
        {
            string error;
            UpdaterConfig config = UpdaterConfig.ReadFile(out error);
            if (error != string.Empty)
                return;

            string installDir = AppDomain.CurrentDomain.BaseDirectory;
            List<FileVersion> versions = config.Dlls
                .Where(dll => File.Exists(installDir + dll))
                .Select(dll => new FileVersion(dll, FileVersionInfo.GetVersionInfo(installDir + dll).ProductVersion))
                .ToList();
            var updateData = new UpdateData(launcherData.ID, launcherData.Company, launcherData.Password, versions, datafileVersions,
                                            installDir, basePath, DeviceIdUtility.GetClientId());

            var thread = new Thread(() => new UpdateManager(config).Update(updateData)) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private void ListModules()
        {
            foreach (var module in modules.EnabledModules)
            {
                var content = new StackPanel { Orientation = Orientation.Horizontal };
                content.Children.Add(new Image { Source = Helper.Helper.byteToBitmapImage(module.ProgramData.ButtonLogo), Width = 48, Height = 48 });
                content.Children.Add(new TextBlock { Text = module.ProgramData.Name, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(10, 0, 0, 0) });

                var button = new Button { Content = content, Margin = new Thickness(0, 5, 0, 0), HorizontalContentAlignment = HorizontalAlignment.Left };
                string moduleName = module.Name;
                button.Click += (sender, e) => modules.Launch(moduleName);
                pnlModules.Children.Add(button);
            }
        }

        private void lnkWebsite_Click(object sender, RoutedEventArgs e)
        {
            ExeSpawner.spawn(launcherData.Website);
        }
    }
}
