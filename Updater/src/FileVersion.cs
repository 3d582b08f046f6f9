/*
 * Pairs a name with a version string, settable through either constructor.
 */
namespace Updater {
  public class FileVersion {
    public string name { get; set; }
    public string version { get; set; }

    public FileVersion() {
    }

    public FileVersion(string name, string version) {
      this.name = name;
      this.version = version;
    }
  }
}
