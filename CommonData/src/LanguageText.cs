/*
 * Reads the translated texts for one language from language.sqlite, optionally keeping only rows
 * whose flag for a given program column is 1. Both inputs are checked before they are placed into
 * the SQL text, and bad input returns an empty list instead of querying.
 */
using SQLiteManager;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Data.OleDb;

namespace CommonData
{
    public class LanguageText
    {
        /// <summary>
        /// The leading backslash means unpackDirectory is expected without a trailing separator,
        /// unlike launcherdb.sqlite in Language.
        /// </summary>
        public static string dbName = "\\language.sqlite";        //il nome inizia con \\ perchè invoco il database tramite path assoluto e non relativo
        public static string sqliteVersion = "3";
        public int LanguageId { get; set; }
        public string WordKey { get; set; }
        public string Text { get; set; }
        public bool tornevan { get; set; }
        public bool muf { get; set; }
        public bool zaldetix { get; set; }
        public bool rebar { get; set; }
        public bool etics { get; set; }
        public bool mi { get; set; }
        public bool launcher { get; set; }

        public OleDbConnection conn { get; set; }
        public OleDbCommand cmd { get; set; }  
        
        /// <summary>
        /// The language id is parsed to an int so that only a number reaches the query. prog is
        /// spliced in as a column name, so it must pass IsColumnName; an empty prog returns all
        /// texts of that language.
        /// </summary>
        public static List<LanguageText> GetAll(string unpackDirectory, string LangId, string prog = "")
        {
            List<LanguageText> texts = new List<LanguageText>();

            int langIdValue;
            if (!int.TryParse(LangId, out langIdValue))
            {
                return texts;
            }
            if (!string.IsNullOrEmpty(prog) && !IsColumnName(prog))
            {
                return texts;
            }

            string query;

            if (string.IsNullOrEmpty(prog))
            {
                query = "SELECT * FROM LanguageText WHERE LanguageID = " + langIdValue;
            }
            else 
            {
                query = "SELECT * FROM LanguageText WHERE LanguageID = " + langIdValue + " AND " + prog + " = 1";
            }


            SQLiteManager.SQLiteManager sqlManager = new SQLiteManager.SQLiteManager(unpackDirectory + dbName, sqliteVersion);

            try
            {
                sqlManager.SqReaderInit(query);
                while (sqlManager.ReadNextLine())
                {
                    LanguageText t = new LanguageText();

                    t.LanguageId = sqlManager.ReadInt("LanguageId");
                    // WordKey is stored as an integer and padded to four digits, so 7 becomes
                    // "0007".
                    t.WordKey = sqlManager.ReadInt("WordKey").ToString("D4");
                    t.Text = sqlManager.ReadString("Text");
                    t.tornevan = sqlManager.ReadBoolean("tornevan");
                    t.muf = sqlManager.ReadBoolean("muf");
                    t.zaldetix = sqlManager.ReadBoolean("zaldetix");
                    t.rebar = sqlManager.ReadBoolean("rebar");
                    t.etics = sqlManager.ReadBoolean("etics");
                    t.mi = sqlManager.ReadBoolean("mi");
                    t.launcher = sqlManager.ReadBoolean("launcher");
                    
                    texts.Add(t);
                }

            }
            finally
            {
                // Runs even when the query or a read throws, so the connection is closed before
                // the exception leaves.
                sqlManager.Close();
            }

            return texts;
        }

        /// <summary>
        /// Accepts only letters, digits and underscores, which keeps spaces, quotes and operators
        /// out of the query. char.IsLetterOrDigit also accepts non-ASCII letters, and an empty
        /// string returns true.
        /// </summary>
        private static bool IsColumnName(string text)
        {
            foreach (char ch in text)
            {
                if (!char.IsLetterOrDigit(ch) && ch != '_')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
