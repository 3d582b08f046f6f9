/*
 * Holds one language's name for one steel coating; GetAll reads all rows for a coating ID, and
 * Clone gives an independent copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Helper;

namespace TORNEVAN.Data
{
    public class SteelCoatingInformation : ICloneable
    {
        public int ID { get; set; }
        public int SteelCoatingID { get; set; }
        public int LanguageID { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// steelID goes into the SQL as a number; no matching rows gives an empty list, which makes
        /// SteelCoating.GetName throw.
        /// </summary>
        internal static List<SteelCoatingInformation> GetAll(int connection, int steelID)
        {
            List<SteelCoatingInformation> steelCoatingInformations = new List<SteelCoatingInformation>();

            string sql = "select * from steel_coating_information WHERE steel_coatingID = " + steelID;

            List<GenericSQLiteRow> rows = HelperSQLite.getSelection(connection, sql).rows;

            foreach (GenericSQLiteRow row in rows)
            {
                SteelCoatingInformation tempSCs = new SteelCoatingInformation();

                tempSCs.ID = row.GetInt("ID");
                // Column names differ in case from the properties: steel_coatingID, languageID and
                // name.
                tempSCs.SteelCoatingID = row.GetInt("steel_coatingID");
                tempSCs.LanguageID = row.GetInt("languageID");
                tempSCs.Name = row.GetString("name");

                steelCoatingInformations.Add(tempSCs);
            }

            return steelCoatingInformations;
        }

        /// <summary>
        /// Copies all four properties, so the clone's values can be changed without affecting the
        /// original.
        /// </summary>
        public object Clone()
        {
            var clone = new SteelCoatingInformation
            {
                ID = ID,
                SteelCoatingID = SteelCoatingID,
                LanguageID = LanguageID,
                Name = Name
            };
            return clone;
        }
    }
}
