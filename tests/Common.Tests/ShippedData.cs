using System;
using System.IO;
using Mono.Data.Sqlite;

namespace Common.Tests
{
    /// <summary>
    /// The databases the build puts in Data/SQLite/, and copies of them in a temporary folder.
    /// </summary>
    static class ShippedData
    {
        public static readonly string Directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "SQLite");

        /// <summary>
        /// A new folder holding a copy of launcherdb.sqlite, changed by the given SQL.
        /// </summary>
        public static string CopyLauncherDb(string sql)
        {
            string dir = Path.Combine(Path.GetTempPath(), "Common.Tests." + Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(dir);
            string db = Path.Combine(dir, "launcherdb.sqlite");
            File.Copy(Path.Combine(Directory, "launcherdb.sqlite"), db);
            if (sql != null)
            {
                using (var connection = new SqliteConnection("Data Source=" + db))
                {
                    connection.Open();
                    using (var command = new SqliteCommand(sql, connection))
                        command.ExecuteNonQuery();
                }
            }
            return dir;
        }
    }
}
