/*
 * Groups five strings into public fields through one constructor call; nothing here checks or
 * parses them.
 */
namespace Updater {
  public class ServerInfo {
    public string serverUrl;
    public string requireUpdate;
    public string requireInstaller;
    public string deleteInstaller;
    public string requireMD5;
    /// <summary>
    /// Arguments are stored in the same order as the fields are declared.
    /// </summary>
    public ServerInfo(string serverUrl, string requireUpdate, string requireInstaller, string deleteInstaller, string requireMD5) {
      this.serverUrl = serverUrl;
      this.requireUpdate = requireUpdate;
      this.requireInstaller = requireInstaller;
      this.deleteInstaller = deleteInstaller;
      this.requireMD5 = requireMD5;
    }
  }
}
