/*
 * Reads launcher settings from launcherdb.sqlite: program name, icon and images by program id, the
 * company print logo, and a count of enabled modules. Each method opens its own SQLiteManager on
 * unpackDirectory plus the database name and closes it when done.
 */
using SQLiteManager;
using System;
using System.Drawing;
using System.IO;

namespace CommonData
{
    public class SQLiteData
    {
        public string dbName = "\\launcherdb.sqlite";
        public string sqliteVersion = "3";

        public string Filepath { get; set; }
        public byte[] printLogo { get; set; }
        /// <summary>
        /// Private count of enabled modules, rewritten by GetModNumber and LoadData.
        /// </summary>
        int modNumber { get; set; }
        public string programName { get; set; }
        public byte[] logo { get; set; }
        public byte[] splash { get; set; }
        public byte[] intro { get; set; }
        public byte[] icon { get; set; }
        /// <summary>
        /// Returns the programName of the last matching row, or "" when no row matches.
        /// </summary>
        public string getProgramName(string unpackDirectory, int program_ID)
        {
            string dbName = unpackDirectory + this.dbName;
            string name = "";

            string query = "SELECT programName FROM Program_Settings WHERE program_ID = " + program_ID;
            SQLiteManager.SQLiteManager sqlManager = new SQLiteManager.SQLiteManager(dbName, sqliteVersion);

            sqlManager.SqReaderInit(query);
            while (sqlManager.ReadNextLine())
            {
                name = sqlManager.ReadString("programName");
            }
            sqlManager.Close();

            return name;
        }

        /// <summary>
        /// The last matching row's icon bytes are wrapped in a stream for Icon. With no row, the
        /// empty stream created above is passed instead.
        /// </summary>
        public Icon getProgramIcon(string unpackDirectory, int program_ID)
        {
            string dbName = unpackDirectory + this.dbName;
            MemoryStream icon = new MemoryStream();

            string query = "SELECT icon FROM Program_Settings WHERE program_ID = " + program_ID;
            SQLiteManager.SQLiteManager sqlManager = new SQLiteManager.SQLiteManager(dbName, sqliteVersion);

            sqlManager.SqReaderInit(query);
            while (sqlManager.ReadNextLine())
            {
                icon = new MemoryStream(sqlManager.ReadByte("icon"));
            }
            sqlManager.Close();

            return new Icon(icon);
        }

        /// <summary>
        /// Counts how many of six abilitation flags are true in the first row of Abilitation; for
        /// example, only ACP and REB true gives 2. This path has no leading backslash, so
        /// unpackDirectory must end with a separator here.
        /// </summary>
        public int GetModNumber(string unpackDirectory)
        {
            SQLiteManager.SQLiteManager sqlManager = new SQLiteManager.SQLiteManager(unpackDirectory + "launcherdb.sqlite", sqliteVersion);

            modNumber = 0;
            sqlManager.SqReaderInit("SELECT * FROM Abilitation");
            sqlManager.ReadNextLine();
            try
            {
                if (sqlManager.ReadBoolean("ACPabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("MUFabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("MUCabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("REBabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("ETICSabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("MIabilitation")) modNumber++;
            }
            catch (Exception) { }
            sqlManager.Close();

            return modNumber;
        }

        /// <summary>
        /// Fills printLogo, the module count, programName and the four image fields in that order.
        /// Each field keeps the value of the last row read, and fields with no matching row keep
        /// their earlier values.
        /// </summary>
        public void LoadData (string unpackDirectory, int program_ID)
        {

            SQLiteManager.SQLiteManager sqlManager = new SQLiteManager.SQLiteManager(unpackDirectory + dbName, sqliteVersion);

            sqlManager.SqReaderInit("SELECT * FROM Company");
            while (sqlManager.ReadNextLine())
            {
                printLogo = sqlManager.ReadByte("printLogo");
            }

            //conto quante abilitation ci sono
            modNumber = 0;
            sqlManager.SqReaderInit("SELECT * FROM Abilitation");
            sqlManager.ReadNextLine();
            
            try
            {
                if (sqlManager.ReadBoolean("ACPabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("MUFabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("MUCabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("REBabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("ETICSabilitation")) modNumber++;
                if (sqlManager.ReadBoolean("MIabilitation")) modNumber++;
            }
            catch (Exception) { }

            sqlManager.Close();

            sqlManager.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = " + program_ID);
            while (sqlManager.ReadNextLine())
            {
                programName = sqlManager.ReadString("programName");
                logo = sqlManager.ReadByte("logo");
                splash = sqlManager.ReadByte("splash");
                intro = sqlManager.ReadByte("intro");
                icon = sqlManager.ReadByte("icon");
            }

            sqlManager.Close();
        }
    
    }
}
