/*
 * Holds two flags and a file string, set through its setters.
 */
namespace Updater {
  public class InstallerData {
    public bool enabled { get; set; }
    public bool updatable { get; set; }
    public string file { get; set; }

    public InstallerData() {
    }
  }
}
