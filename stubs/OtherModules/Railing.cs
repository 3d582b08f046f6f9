// Stand-in for the Railing module's start: that module is another program, not in this repository. It
// only lets the launcher compile; the launcher finds no RAILING.dll and reports the module as not found.
namespace Railing
{
    public class StartupArgs
    {
        public StartupArgs(string sqliteUnpackDirectory, string acpUnpackDirectory, string railingUnpackDirectory, bool isDebug)
        {
        }
    }

    public static class ApplicationLauncher
    {
        public static void Launch(StartupArgs args)
        {
        }
    }
}

namespace Railing.Model.Settings
{
    /// <summary>The Railing module's settings namespace, which the launcher imports.</summary>
    public static class RailingSettings
    {
    }
}
