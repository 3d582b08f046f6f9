/*
 * Loads the text entries for one language from language.sqlite, optionally limited to rows flagged
 * in a named column, opening and closing its own connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Helper;

namespace TORNEVAN.Data
{
    public class LanguageText
    {
        /// <summary>
        /// Begins with a backslash so it can be appended to a directory path that has no trailing
        /// separator.
        /// </summary>
        public static string dbName = "\\language.sqlite";
        public static string sqliteVersion = "3";
        
        public int LanguageId { get; set; }
        public string WordKey { get; set; }
        public string Text { get; set; }
        public static List<LanguageText> GetAll(string unpackDirectory, string LangId, string prog = "")
        {
            var List = new List<LanguageText>();
            string sql;

            int langNumber;
            // A LangId that is not an integer returns an empty list without opening the database,
            // and only the parsed number goes into the SQL.
            if (!int.TryParse(LangId, out langNumber))
            {
                return List;
            }

            if (String.IsNullOrEmpty(prog))
            {
                sql = "SELECT * FROM LanguageText WHERE LanguageID = " + langNumber;
            }
            else
            {
                // prog is used as a double-quoted column name, with any double quotes inside it
                // doubled, so a value of Main keeps only rows whose Main column equals 1.
                sql = "SELECT * FROM LanguageText WHERE LanguageID = " + langNumber + " AND \"" + prog.Replace("\"", "\"\"") + "\" = 1";
            }

            int connection = HelperSQLite.getConnectionID(unpackDirectory + dbName);

            try
            {
                List<GenericSQLiteRow> rows = HelperSQLite.getSelection(connection, sql).rows;

                foreach (GenericSQLiteRow row in rows)
                {
                    var languageText = new LanguageText();
                    languageText.LanguageId = row.GetInt("LanguageId");
                    // WordKey is read as an integer and padded to at least four digits: 7 becomes
                    // 0007, while 12345 stays 12345.
                    languageText.WordKey = row.GetInt("WordKey").ToString("D4");
                    languageText.Text = row.GetString("Text");

                    List.Add(languageText);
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
