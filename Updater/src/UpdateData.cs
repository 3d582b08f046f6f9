/*
 * Carries an ID, credentials, file versions, data files, two directories and the name of the
 * process that created it.
 */
using System.Diagnostics;

namespace Updater {
  public class UpdateData {
    public int ID { get; set; }
    public string member { get; set; }
    public string password { get; set; }
    public FileVersion[] versions { get; set; }
    public string[] datafiles { get; set; }
    public string callerName { get; set; }
    public string installDir { get; set; }
    public string appdataDir { get; set; }

    public UpdateData() {
    }

    public UpdateData(int id, string member, string password, FileVersion[] versions, string[] datafileVersion, string installDir, string appdataDir) {
      this.ID = id;
      this.member = member;
      this.password = password;
      // The datafileVersion argument is stored in datafiles.
      this.datafiles = datafileVersion;
      this.versions = versions;
      // Read from the running process at construction, so it names the program that built this
      // object; the empty constructor leaves it null.
      this.callerName = Process.GetCurrentProcess().ProcessName;
      this.installDir = installDir;
      this.appdataDir = appdataDir;
    }
  }
}
