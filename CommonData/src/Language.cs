/*
 * Loads every row of the Languages table in launcherdb.sqlite into Language objects, one per row,
 * with a name, a flag image, a code and an integer per program module. The path is built by plain
 * concatenation, so unpackDirectory must end with a path separator.
 */
using SQLiteManager;
using System.Collections.Generic;

namespace CommonData
{
    public class Language
    {
        /// <summary>
        /// Static and public, so changing it affects every later GetAll call.
        /// </summary>
        public static string dbName = "launcherdb.sqlite";
        public static string sqliteVersion = "3";

        public int ID { get; set; }
        public string Name { get; set; }
        public byte[] Flag { get; set; }
        public int TORNEVAN_abilitation { get; set; }
        public int MUF_abilitation { get; set; }
        public int ZALDETIX_abilitation { get; set; }
        public int REB_abilitation { get; set; }
        public int ETICS_abilitation { get; set; }
        public int MI_abilitation { get; set; }
        public string Code { get; set; }

        /// <summary>
        /// Returns the rows in the order the reader yields them, and an empty list when the table
        /// has none. A failing read propagates to the caller, but the finally block still closes
        /// the connection first.
        /// </summary>
        public static List<Language> GetAll(string unpackDirectory)
        {
            List<Language> languages = new List<Language>();

            SQLiteManager.SQLiteManager sqlManager = new SQLiteManager.SQLiteManager(unpackDirectory + dbName, sqliteVersion);

            try
            {
                sqlManager.SqReaderInit("SELECT * FROM Languages");
                while (sqlManager.ReadNextLine())
                {
                    Language l = new Language();

                    l.ID = sqlManager.ReadInt("ID");
                    l.Name = sqlManager.ReadString("Name");
                    l.Flag = sqlManager.ReadByte("Flag");
                    l.TORNEVAN_abilitation = sqlManager.ReadInt("TORNEVAN_abilitation");
                    l.MUF_abilitation = sqlManager.ReadInt("MUF_abilitation");
                    l.ZALDETIX_abilitation = sqlManager.ReadInt("ZALDETIX_abilitation");
                    l.REB_abilitation = sqlManager.ReadInt("REB_abilitation");
                    l.ETICS_abilitation = sqlManager.ReadInt("ETICS_abilitation");
                    l.MI_abilitation = sqlManager.ReadInt("MI_abilitation");
                    l.Code = sqlManager.ReadString("Code");
                    languages.Add(l);
                }
            }
            finally
            {
                sqlManager.Close();
            }

            return languages;
        }


    }
}
