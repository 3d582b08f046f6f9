/*
 * Loads one datafile from a SQLite file into memory. Load opens a connection for the stored path
 * and reads the first row of the datafile joined with its temperature and reinforcement tables. It
 * then fills the steel coatings, the families, their anchors and assortments, and the help items
 * through that same connection. Steel coatings are read before families because family loading
 * looks up each family's coating in that list. The datafile ID must be set first because families
 * are selected by it, and the connection is closed in a finally block whether loading succeeds or
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Helper;

namespace TORNEVAN.Data
{
    public class Datafile
    {
        public List<SteelCoating> steels = new List<SteelCoating>();
        public List<Family> families = new List<Family>();
        public List<Anchor> anchors = new List<Anchor>();
        public List<Assortment> assortments = new List<Assortment>();
        public List<CarbonSteel> carbonSteels = new List<CarbonSteel>();
        public List<HelpItems> helpitems = new List<HelpItems>();
        public string filepath = "";

        public int ID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }

        public double TempService { get; set; }
        public double TempShort { get; set; }
        public double TempLong { get; set; }
        public int DryWetFlood { get; set; }

        public bool CrackReinforcement { get; set; }

        /// <summary>
        /// Only stores the path; nothing is read until Load is called.
        /// </summary>
        public Datafile(string path)
        {

            filepath = path;
        }

        public void Load()
        {
            string sql = "SELECT * FROM datafile d " +
                "LEFT JOIN datafile_temperature dt ON dt.DatafileID = d.ID " +
                "LEFT JOIN datafile_reinforcement dr ON dr.DatafileID = d.ID";

            int connection = HelperSQLite.getConnectionID(filepath);

            try
            {
                // Only the first row is used; an empty result throws here, and the finally block
                // still closes the connection.
                GenericSQLiteRow row = HelperSQLite.getSelection(connection, sql).rows[0];

                LoadDatafileData(row);
                LoadDatafileTemperatureData(row);
                LoadDatafileReinforcementData(row);

                this.steels = SteelCoating.GetAll(connection);
                this.families = Family.GetAll(connection, this.ID, this.steels);
                // Anchors are flattened from all families in family order, and assortments from
                // those anchors, so both lists are rebuilt on every Load.
                this.anchors = this.families.SelectMany(x => x.anchors).ToList();
                this.assortments = this.anchors.SelectMany(x => x.assortments).ToList();
                this.helpitems = HelpItems.GetAll(connection);
            }
            finally
            {
                HelperSQLite.closeConnection(connection);
            }
        }

        private void LoadDatafileData(GenericSQLiteRow row)
        {
            this.ID = row.GetInt("ID");
            this.UserID = row.GetInt("UserID");
            this.Name = row.GetString("Name");
        }

        private void LoadDatafileTemperatureData(GenericSQLiteRow row)
        {
            this.TempService = row.GetDouble("TempService", true);
            this.TempLong = row.GetDouble("TempLong", true);
            this.TempShort = row.GetDouble("TempShort", true);
            this.DryWetFlood = row.GetInt("DryWetFlood");
        }

        private void LoadDatafileReinforcementData(GenericSQLiteRow row)
        {
            // A null or empty value gives false without GetBool being called, so a missing
            // reinforcement value reads as false.
            this.CrackReinforcement = !String.IsNullOrEmpty(row.GetString("CrackReinforcement")) && row.GetBool("CrackReinforcement");
        }
    }
}
