using System;
using System.Drawing;

namespace Settings
{
    /// <summary>
    /// The window states a module restores; the same values as WPF's WindowState, held here so that
    /// the settings load where WPF is not installed.
    /// </summary>
    public enum WindowState
    {
        Normal = 0,
        Minimized = 1,
        Maximized = 2
    }

    /// <summary>
    /// A user's settings of one module, kept as JSON in the module's settings folder.
    /// </summary>
    public class Settings
    {
        /// <summary>The folder the settings file is in; ends with a separator.</summary>
        public string settingsPath = "";
        /// <summary>The folder projects are opened from and saved to.</summary>
        public string savePath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        public WindowState WindowState = WindowState.Normal;
        public Point FormLocation = new Point(100, 100);
        public Size FormSize = new Size(1280, 800);
        /// <summary>The language the user chose; 0 until one is chosen.</summary>
        public int savedLanguage = 0;
        public int defaultLanguage = 1;
    }
}
