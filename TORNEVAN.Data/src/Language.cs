/*
 * Reads every row of the Languages table from launcherdb.sqlite in the given directory into
 * Language objects, opening and closing its own connection.
 */
using System.Collections.Generic;
using System.Text;
using Helper;

namespace TORNEVAN.Data
{
    public class Language
    {
        public static string dbName = "launcherdb.sqlite";
        public static string sqliteVersion = "3";
        
        public int ID { get; set; }
        public string Name { get; set; }
        public string Flag { get; set; }

        public static List<Language> GetAll(string unpackDirectory)
        {
            var List = new List<Language>();

            // The directory is joined to dbName with no separator, so unpackDirectory must already
            // end with one.
            int connection = HelperSQLite.getConnectionID(unpackDirectory + dbName);

            // The finally block closes the connection even when the query or a row read throws.
            try
            {
                List<GenericSQLiteRow> rows = HelperSQLite.getSelection(connection, "SELECT * FROM Languages").rows;

                foreach (GenericSQLiteRow row in rows)
                {
                    var language = new Language();
                    language.ID = row.GetInt("ID");
                    language.Name = row.GetString("Name");
                    language.Flag = row.GetString("Code");

                    List.Add(language);
                }
            }
            finally
            {
                HelperSQLite.closeConnection(connection);
            }

            return List;
        }
    }
}
