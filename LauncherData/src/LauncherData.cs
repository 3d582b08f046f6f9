/*
 * Reads one launcher configuration from a local SQLite file into this object: company details,
 * images, links, a feature flag per program and, for each enabled program, its settings and
 * languages. Load opens one connection, reads the company and flag row, and hands the same
 * connection id to LoadProgram, which in turn calls LoadLanguages. The connection is closed only
 * by Load, so the other two methods expect an open connection from their caller.
 */
using CommonData;
using Helper;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Launcher.Data
{
    public class LauncherData
    {
        public int ID { get; set; }

        public string Company { get; set; }
        public string Password { get; set; }

        public byte[] Logo { get; set; }
        public byte[] Splash { get; set; }
        public byte[] Icon { get; set; }


        public string Name { get; set; }
        public string UpdateUrl { get; set; }
        public string Website { get; set; }

        public bool AbilitationTORNEVAN { get; set; }
        public bool AbilitationMUF { get; set; }
        public bool AbilitationZALDETIX { get; set; }
        public bool AbilitationREB { get; set; }
        public bool AbilitationETICS { get; set; }
        public bool AbilitationMI { get; set; }
        public bool AbilitationRAILING { get; set; }



        /// <summary>
        /// Each of these stays null unless its matching Abilitation flag was true when Load last
        /// ran.
        /// </summary>
        public ProgramData TORNEVAN { get; set; }

        public ProgramData MUF { get; set; }

        public ProgramData ZALDETIX { get; set; }

        public ProgramData REB { get; set; }

        public ProgramData ETICS { get; set; }

        public ProgramData MI { get; set; }
        public ProgramData RAILING { get; set; }

        public LauncherData()
        {
        }

        /// <summary>
        /// Fills every property from the database; callers must run it before reading the program
        /// properties.
        /// </summary>
        public void Load()
        {
            // In SQLite a JOIN with no ON clause pairs every Company row with every Abilitation
            // row. Only the first combined row is read below.
            var query = "SELECT * FROM Company JOIN Abilitation";
            // This integer id is the only handle to the connection and is passed to every later
            // query.
            var connection = HelperSQLite.getConnectionID(Helper.Helper.SQLiteUnpackDirectory + @"\launcherdb.sqlite");
            try
            {
                // Only the first row of the result is read.
                var row = HelperSQLite.getSelection(connection, query).rows[0];

                this.ID = row.GetInt("ID");
                this.Company = row.GetString("name");
                this.Password = row.GetString("password");
                this.Logo = row.GetByte("logo", false);
                this.Splash = row.GetByte("splash", false);
                this.Icon = row.GetByte("launcherIcon", false);
                this.Name = row.GetString("launcherName");
                this.UpdateUrl = row.GetString("UpdateUrl");
                this.Website = row.GetString("website");

                // The column names follow the database, not the property names: TORNEVAN reads
                // ACPabilitation and ZALDETIX reads MUCabilitation.
                this.AbilitationTORNEVAN = row.GetBool("ACPabilitation", false);
                this.AbilitationMUF = row.GetBool("MUFabilitation", false);
                this.AbilitationZALDETIX = row.GetBool("MUCabilitation", false);
                this.AbilitationREB = row.GetBool("REBabilitation", false);
                this.AbilitationETICS = row.GetBool("ETICSabilitation", false);
                this.AbilitationMI = row.GetBool("MIabilitation", false);
                this.AbilitationRAILING = row.GetBool("RAILINGabilitation", false);

                // Only enabled programs are queried, so a disabled program costs no extra reads.
                if (this.AbilitationTORNEVAN)
                    this.TORNEVAN = this.LoadProgram(connection, ProgramType.TORNEVAN);

                if (this.AbilitationMUF)
                    this.MUF = this.LoadProgram(connection, ProgramType.MUF);

                if (this.AbilitationZALDETIX)
                    this.ZALDETIX = this.LoadProgram(connection, ProgramType.ZALDETIX);

                if (this.AbilitationREB)
                    this.REB = this.LoadProgram(connection, ProgramType.REB);

                if (this.AbilitationETICS)
                    this.ETICS = this.LoadProgram(connection, ProgramType.ETICS);

                if (this.AbilitationMI)
                    this.MI = this.LoadProgram(connection, ProgramType.MI);

                if (this.AbilitationRAILING)
                    this.RAILING = this.LoadProgram(connection, ProgramType.RAILING);
            }
            finally
            {
                // Runs even when a query or column read throws, so the connection opened above is
                // always released.
                HelperSQLite.closeConnection(connection);
            }
        }

        /// <summary>
        /// Builds one program's settings from the first Program_Settings row whose id equals the
        /// enum's numeric value. It does not open or close the connection.
        /// </summary>
        public ProgramData LoadProgram(int connection, ProgramType module)
        {
            // The "d" format writes the plain decimal value. An enum member with value 3 gives
            // "WHERE program_ID = 3".
            var subQuery = "SELECT * FROM Program_Settings WHERE program_ID = " + ((int)module).ToString("d");
            var programRow = HelperSQLite.getSelection(connection, subQuery).rows[0];

            return new ProgramData()
            {
                Module = (ProgramType)module,
                ID = programRow.GetInt("program_ID"),
                Name = programRow.GetString("programName"),
                ButtonLogo = programRow.GetByte("buttonLogo"),
                Logo = programRow.GetByte("logo"),
                Splash = programRow.GetByte("splash"),
                Intro = programRow.GetByte("intro"),
                Icon = programRow.GetByte("icon"),
                PrintLogo = programRow.GetByte("printLogo", false),
                languages = this.LoadLanguages(connection, module),
            };
        }

        /// <summary>
        /// Returns every language row whose column for this program is set to 1. An empty result
        /// gives an empty list.
        /// </summary>
        public List<CommonData.Language> LoadLanguages(int connection, ProgramType module)
        {
            // The column name comes from the enum member's name. ProgramType.MUF gives
            // "MUF_abilitation = 1".
            var query = "SELECT * FROM Languages WHERE " + module.ToString() + "_abilitation = 1";

            return (from row in HelperSQLite.getSelection(connection, query).rows
                    select new CommonData.Language()
                    {
                        ID = row.GetInt("ID"),
                        Flag = row.GetByte("Flag", false),
                        Name = row.GetString("Name"),
                        Code = row.GetString("Code"),
                    }).ToList();
        }
    }
}
