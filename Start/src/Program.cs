namespace Start
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Windows.Forms;
    using Launcher.Data;
    using WindowsFormsApplication1;

    #endregion Using Directives

    /// <summary>
    /// Does the launcher's part for one module and no more: the data folders that the launcher
    /// unpacks (here the Data folders beside this program), the module's ProgramData from the
    /// launcher database, and the module's window as Modules.LaunchTornevanModule and
    /// LaunchZaldetixModule create it. A module that the database does not enable is not started.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            string module = args.Length > 0 ? args[0] : "TORNEVAN";
            SetUnpackDirectories(AppDomain.CurrentDomain.BaseDirectory);
            var launcherData = new LauncherData();
            launcherData.Load();

            Form window = CreateWindow(module, launcherData);
            if (window == null)
            {
                Console.Error.WriteLine("Start: " + module + " is not enabled.");
                return 1;
            }
            // Closing the module's window ends the program.
            Application.Run(window);
            return 0;
        }

        internal static void SetUnpackDirectories(string baseDirectory)
        {
            string data = Path.Combine(baseDirectory, "Data");
            Helper.Helper.SQLiteUnpackDirectory = Path.Combine(data, "SQLite") + Path.DirectorySeparatorChar;
            Helper.Helper.ACPunpackDirectory = Path.Combine(data, "ACP") + Path.DirectorySeparatorChar;
            Helper.Helper.MUunpackDirectory = Path.Combine(data, "MU") + Path.DirectorySeparatorChar;
            Helper.Helper.REBunpackDirectory = Path.Combine(data, "REB") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// The module's window, or null when the module is not enabled (or not one of these two).
        /// Not an automatic start: the shipped data offers several modules, so the launcher would
        /// let the user choose.
        /// </summary>
        internal static Form CreateWindow(string module, LauncherData launcherData)
        {
            switch (module.ToUpperInvariant())
            {
                case "TORNEVAN":
                    return launcherData.AbilitationTORNEVAN ? new frmProgram(Helper.Helper.ACPunpackDirectory, launcherData.TORNEVAN, false) : null;
                case "ZALDETIX":
                    return launcherData.AbilitationZALDETIX ? new ZALDETIX.MainWindow(Helper.Helper.MUunpackDirectory, launcherData.ZALDETIX, false) : null;
            }
            return null;
        }
    }
}
