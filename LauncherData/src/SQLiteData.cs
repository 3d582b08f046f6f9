/*
 * Carries launcher settings (company branding, a language record, per-module enable flags and
 * per-module program settings) to and from an SQLite database through SQLiteManager. Each Insert
 * method opens its own manager on dbName, binds a subset of the properties to one INSERT, runs it
 * and closes. A caller fills the properties first, then calls the Insert it needs. Load works in
 * reverse on a database under unpackDir: it reads the Company table, then one Abilitation row,
 * then one Program_Settings row for each program ID from 1 to 5. Images travel as byte arrays, and
 * booleans are stored as 1 or 0.
 */
using SQLiteManager;
using System;
using System.Windows;

namespace Launcher.Data
{
    public class SQLiteData
    {
        #region properties

        /// <summary>
        /// program_ID through icon are the inputs of InsertProgramsettings, one program per call;
        /// Load fills only intro and icon of this group, and it takes them from the Company table.
        /// </summary>
        public int program_ID { get; set; }
        public string programName { get; set; }
        public byte[] button_logo { get; set; }
        public byte[] logo { get; set; }
        public byte[] splash { get; set; }
        public byte[] intro { get; set; }
        public byte[] icon { get; set; }

        /// <summary>
        /// ID and Name are bound by both InsertCompany and InsertLanguages, so an instance
        /// describes one of those rows at a time; Load sets them from Company.
        /// </summary>
        public int ID { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// Load fills Password from the Company password column, while InsertCompany writes the
        /// lowercase password property, so the two hold separate values.
        /// </summary>
        public string Password { get; set; }

        public string Filepath { get; set; }

        public string launcherName { get; set; }

        public string password { get; set; }

        public string website { get; set; }

        public byte[] launcherIcon { get; set; }

        public byte[] CompanyLogo { get; set; }

        public byte[] printLogo { get; set; }

        public byte[] SplashImage { get; set; }

        /// <summary>
        /// Language flag image, written only by InsertLanguages.
        /// </summary>
        public byte[] Flag { get; set; }

        public string TORNEVANName { get; set; }

        public string MUFName { get; set; }

        public string ZALDETIXName { get; set; }

        public string REBName { get; set; }

        public string ETICSName { get; set; }

        public byte[] TORNEVAN_button_logo { get; set; }

        public byte[] MUF_button_logo { get; set; }

        public byte[] ZALDETIX_button_logo { get; set; }

        public byte[] REB_button_logo { get; set; }

        public byte[] ETICS_button_logo { get; set; }

        public byte[] ACPlogo { get; set; }

        public byte[] MUFlogo { get; set; }

        public byte[] MUClogo { get; set; }

        public byte[] REBlogo { get; set; }

        public byte[] ETICSlogo { get; set; }

        public byte[] ACPsplash { get; set; }

        public byte[] MUFsplash { get; set; }

        public byte[] MUCsplash { get; set; }

        public byte[] REBsplash { get; set; }

        public byte[] ETICSsplash { get; set; }

        public byte[] ACPprintlogo { get; set; }

        public byte[] MUFprintlogo { get; set; }

        public byte[] MUCprintlogo { get; set; }

        public byte[] REBprintlogo { get; set; }

        public byte[] ETICSprintlogo { get; set; }

        public byte[] ACPintro { get; set; }

        public byte[] MUFintro { get; set; }

        public byte[] MUCintro { get; set; }

        public byte[] REBintro { get; set; }

        public byte[] ETICSintro { get; set; }

        public byte[] REB_icon { get; set; }

        public byte[] ETICS_icon { get; set; }

        /// <summary>
        /// Written as 1/0 by InsertLanguages and InsertAbilitation; Load reads them back only from
        /// the Abilitation table.
        /// </summary>
        public Boolean AbilitationTORNEVAN { get; set; }

        public Boolean AbilitationMUF { get; set; }

        public Boolean AbilitationZALDETIX { get; set; }

        public Boolean AbilitationREB { get; set; }

        public Boolean AbilitationETICS { get; set; }

        /// <summary>
        /// Load sets these to fixed file names; the database does not supply them.
        /// </summary>
        public string DllTORNEVAN { get; set; }

        public string DllMUF { get; set; }

        public string DllZALDETIX { get; set; }

        public string DllREB { get; set; }

        public string DllETICS { get; set; }

        public string UpdateUrl { get; set; }

        #endregion properties

        #region SQLite

        /// <summary>
        /// The Insert methods pass dbName as it stands, while Load prefixes it with unpackDir.
        /// </summary>
        public String dbName = "launcherdb.sqlite";

        public string sqliteVersion = "3";

        /// <summary>
        /// Load reads logo, splash and printLogo back into CompanyLogo, SplashImage and printLogo
        /// and reads launcherIcon into icon. UpdateUrl and website are written here but Load does
        /// not read them.
        /// </summary>
        public void InsertCompany()
        {
            SQLiteManager.SQLiteManager sqLiteManager = new SQLiteManager.SQLiteManager(dbName, sqliteVersion);
            // The statement is set up before any value is bound, and sqInsertExecute follows all
            // bindings.
            sqLiteManager.SqInsertInit("INSERT INTO Company (ID,name,logo,splash,printlogo,UpdateUrl,launcherIcon,launcherName,password,website) " +
            "VALUES (@ID,@name,@logo,@splash,@printlogo,@UpdateUrl,@launcherIcon,@launcherName,@password,@website)");
            sqLiteManager.sqInsertInt("ID", ID);
            sqLiteManager.sqInsertString("name", this.Name);
            sqLiteManager.sqInsertImage("logo", CompanyLogo);
            sqLiteManager.sqInsertImage("splash", SplashImage);
            sqLiteManager.sqInsertImage("printLogo", printLogo);
            sqLiteManager.sqInsertString("UpdateUrl", this.UpdateUrl);
            sqLiteManager.sqInsertImage("launcherIcon", launcherIcon);
            sqLiteManager.sqInsertString("launcherName", this.launcherName);
            sqLiteManager.sqInsertString("password", this.password);
            sqLiteManager.sqInsertString("website", this.website);
            sqLiteManager.sqInsertExecute();
            sqLiteManager.Close();
        }

        /// <summary>
        /// Each flag becomes 1 or 0: AbilitationMUF true gives MUF_abilitation = 1. Load never
        /// reads the Languages table.
        /// </summary>
        public void InsertLanguages()
        {
            SQLiteManager.SQLiteManager sqLiteManager = new SQLiteManager.SQLiteManager(dbName, sqliteVersion);
            sqLiteManager.SqInsertInit("INSERT INTO Languages (ID,TORNEVAN_abilitation,MUF_abilitation,ZALDETIX_abilitation,REB_abilitation,ETICS_abilitation,Flag,Name,Code) " +
            "VALUES (@ID,@TORNEVAN_abilitation,@MUF_abilitation,@ZALDETIX_abilitation,@REB_abilitation,@ETICS_abilitation,@Flag,@Name,@Code)");

            sqLiteManager.sqInsertInt("ID", this.ID);
            sqLiteManager.sqInsertInt("TORNEVAN_abilitation", this.AbilitationTORNEVAN ? 1 : 0);
            sqLiteManager.sqInsertInt("MUF_abilitation", this.AbilitationMUF ? 1 : 0);
            sqLiteManager.sqInsertInt("ZALDETIX_abilitation", this.AbilitationZALDETIX ? 1 : 0);
            sqLiteManager.sqInsertInt("REB_abilitation", this.AbilitationREB ? 1 : 0);
            sqLiteManager.sqInsertInt("ETICS_abilitation", this.AbilitationETICS ? 1 : 0);
            sqLiteManager.sqInsertImage("Flag", this.Flag);
            sqLiteManager.sqInsertString("Name", this.Name);
            sqLiteManager.sqInsertString("Code", this.Code);
            sqLiteManager.sqInsertExecute();
            sqLiteManager.Close();
        }

        /// <summary>
        /// The column prefixes differ from the property names: TORNEVAN goes to ACPabilitation and
        /// ZALDETIX to MUCabilitation. Load uses the same mapping, so a change here needs the same
        /// change there. No ID is written, so each call adds a row, while Load reads only one.
        /// </summary>
        public void InsertAbilitation()
        {
            SQLiteManager.SQLiteManager sqLiteManager = new SQLiteManager.SQLiteManager(dbName, sqliteVersion);
            sqLiteManager.SqInsertInit("INSERT INTO Abilitation (ACPabilitation,MUFabilitation,MUCabilitation," +
            "REBabilitation,ETICSabilitation) " +
            "VALUES (@ACPabilitation,@MUFabilitation,@MUCabilitation,@REBabilitation,@ETICSabilitation)");
            sqLiteManager.sqInsertInt("ACPabilitation", AbilitationTORNEVAN ? 1 : 0);
            sqLiteManager.sqInsertInt("MUFabilitation", AbilitationMUF ? 1 : 0);
            sqLiteManager.sqInsertInt("MUCabilitation", AbilitationZALDETIX ? 1 : 0);
            sqLiteManager.sqInsertInt("REBabilitation", AbilitationREB ? 1 : 0);
            sqLiteManager.sqInsertInt("ETICSabilitation", AbilitationETICS ? 1 : 0);
            sqLiteManager.sqInsertExecute();
            sqLiteManager.Close();
        }

        /// <summary>
        /// program_ID must match the identifiers Load queries: 1 TORNEVAN, 2 MUF, 3 ZALDETIX, 4 REB, 5 ETICS.
        /// </summary>
        public void InsertProgramsettings()
        {
            // Load reads only one row per program_ID, so after a second insert with the same ID it
            // is not certain which row is read.
            SQLiteManager.SQLiteManager sqLiteManager = new SQLiteManager.SQLiteManager(dbName, sqliteVersion);
            sqLiteManager.SqInsertInit("INSERT INTO Program_Settings (program_ID,programName,buttonLogo,logo,splash,intro,icon) " +
            "VALUES (@program_ID,@programName,@buttonLogo,@logo,@splash,@intro,@icon)");
            sqLiteManager.sqInsertInt("program_ID", this.program_ID);
            sqLiteManager.sqInsertString("programName", this.programName);
            sqLiteManager.sqInsertImage("buttonLogo", this.button_logo);
            sqLiteManager.sqInsertImage("logo", this.logo);
            sqLiteManager.sqInsertImage("splash", this.splash);
            sqLiteManager.sqInsertImage("intro", this.intro);
            sqLiteManager.sqInsertImage("icon", this.icon);//program icon
            sqLiteManager.sqInsertExecute();
            sqLiteManager.Close();
        }

        /// <summary>
        /// unpackDir is joined to dbName by plain concatenation, so it needs a trailing separator:
        /// "out/" gives "out/launcherdb.sqlite", but "out" gives "outlauncherdb.sqlite". One
        /// manager serves every query below.
        /// </summary>
        public void Load(string unpackDir)
        {
            SQLiteManager.SQLiteManager sqLite = new SQLiteManager.SQLiteManager(unpackDir + dbName, sqliteVersion);

            #region company

            sqLite.SqReaderInit("SELECT * FROM Company");
            // Every Company row overwrites the same properties, so with several rows the last one
            // wins; with none, the properties keep their earlier values.
            while (sqLite.ReadNextLine() == true)
            {
                // Each column gets its own try, so a failing read leaves only that property
                // unchanged and the rest of the row still loads; these exceptions are discarded
                // silently.
                try
                {
                    this.ID = sqLite.ReadInt("ID");
                }
                catch (Exception e) { }

                try
                {
                    this.Name = sqLite.ReadString("name");
                }
                catch (Exception e) { }

                try
                {
                    this.Password = sqLite.ReadString("password");
                }
                catch (Exception e) { }

                try
                {
                    this.CompanyLogo = sqLite.ReadByte("logo");
                }
                catch (Exception e) { }

                try
                {
                    this.SplashImage = sqLite.ReadByte("splash");
                }
                catch (Exception e) { }

                try
                {
                    this.printLogo = sqLite.ReadByte("printLogo");
                }
                catch (Exception e) { }
                // intro and launcherIcon fill intro and icon, the properties InsertProgramsettings
                // writes, not launcherIcon.
                try
                {
                    this.intro = sqLite.ReadByte("intro");
                }
                catch (Exception e) { }
                try
                {
                    this.icon = sqLite.ReadByte("launcherIcon");
                }
                catch (Exception e) { }
                try
                {
                    this.launcherName = sqLite.ReadString("launcherName");
                }
                catch (Exception e) { }
            }
            sqLite.Close();
            this.DllTORNEVAN = "TORNEVAN.dll";
            this.DllMUF = "MUF.dll";
            this.DllZALDETIX = "ZALDETIX.dll";
            this.DllREB = "REB.dll";
            this.DllETICS = "ETICS.dll";

            #endregion company

            #region abilitations

            // Only the first Abilitation row is read, and ReadNextLine's result is not checked.
            sqLite.SqReaderInit("SELECT * FROM Abilitation");
            sqLite.ReadNextLine();
            // The five reads share one try and run in order, so if MUFabilitation fails,
            // AbilitationTORNEVAN is already set and the other four keep their earlier values.
            // Unlike the Company and Program_Settings failures, this one is shown in a message
            // box.
            try
            {
                this.AbilitationTORNEVAN = sqLite.ReadBoolean("ACPabilitation");
                this.AbilitationMUF = sqLite.ReadBoolean("MUFabilitation");
                this.AbilitationZALDETIX = sqLite.ReadBoolean("MUCabilitation");
                this.AbilitationREB = sqLite.ReadBoolean("REBabilitation");
                this.AbilitationETICS = sqLite.ReadBoolean("ETICSabilitation");
            }
            catch (Exception e)
            {
                MessageBox.Show("" + e);
            }

            sqLite.Close();

            #endregion abilitations

            #region applications

            //TORNEVAN
            sqLite.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 1");
            sqLite.ReadNextLine();
            // A missing row or column for this program leaves its logo unset and its name at
            // the fallback, and the later modules still load.
            try
            {
                // buttonLogo is read before programName, so if only programName fails, the logo is
                // kept and the name takes the fallback.
                this.TORNEVAN_button_logo = sqLite.ReadByte("buttonLogo");
                this.TORNEVANName = sqLite.ReadString("programName");
            }
            catch (Exception e)
            {
                this.TORNEVANName = "Anchor Calculation Program";
            }

            //MUF
            sqLite.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 2");
            sqLite.ReadNextLine();
            // Same handling as program 1, using program_ID 2 and its own fallback name.
            try
            {
                this.MUF_button_logo = sqLite.ReadByte("buttonLogo");
                this.MUFName = sqLite.ReadString("programName");
            }
            catch (Exception e)
            {
                this.MUFName = "Multiple Use Façade";
            }

            //ZALDETIX
            sqLite.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 3");
            sqLite.ReadNextLine();
            // Same handling, using program_ID 3.
            try
            {
                this.ZALDETIX_button_logo = sqLite.ReadByte("buttonLogo");
                this.ZALDETIXName = sqLite.ReadString("programName");
            }
            catch (Exception e)
            {
                this.ZALDETIXName = "Multiple Use Ceiling";
            }

            //REB
            sqLite.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 4");
            sqLite.ReadNextLine();
            // Same handling, using program_ID 4.
            try
            {
                this.REB_button_logo = sqLite.ReadByte("buttonLogo");
                this.REBName = sqLite.ReadString("programName");
            }
            catch (Exception e)
            {
                this.REBName = "Rebar";
            }

            //ETICS
            sqLite.SqReaderInit("SELECT * FROM Program_Settings WHERE program_ID = 5");
            sqLite.ReadNextLine();
            // Same handling, using program_ID 5.
            try
            {
                this.ETICS_button_logo = sqLite.ReadByte("buttonLogo");
                this.ETICSName = sqLite.ReadString("programName");
            }
            catch (Exception e)
            {
                this.ETICSName = "ETICS";
            }

            // The five program queries share this one Close, while the Company and Abilitation
            // reads each end with their own Close.
            sqLite.Close();

            #endregion applications
        }

        #endregion SQLite
    }
}
