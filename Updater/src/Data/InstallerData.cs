/*
 * The server's update reply, deserialized by Json.NET in Updater.AskForUpdates; File names the
 * installer saved in the temp folder.
 */
namespace Updater.Data
{
    public class InstallerData
    {
        public bool Enabled { get; set; }

        public bool Updatable { get; set; }

        public string File { get; set; }

        public InstallerData()
        {

        }
    }
}
