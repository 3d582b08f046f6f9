/*
 * Steel coatings are read from steel_coating together with their per-language information rows,
 * and Name resolves to the selected language's text, with language 1 as the fallback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Helper;

namespace TORNEVAN.Data
{
    public class SteelCoating : ICloneable
    {
        public List<SteelCoatingInformation> steel_infos;

        public int ID { get; set; }
        public string Name { get { return GetName(); } }

        /// <summary>
        /// Runs one extra query per coating to load its information rows, on a connection the
        /// caller owns.
        /// </summary>
        internal static List<SteelCoating> GetAll(int connection)
        {
            List<SteelCoating> steelCoatings = new List<SteelCoating>();

            string sql = "select * from steel_coating";

            List<GenericSQLiteRow> rows = HelperSQLite.getSelection(connection, sql).rows;

            foreach (GenericSQLiteRow row in rows)
            {
                SteelCoating tempSC = new SteelCoating();

                tempSC.ID = row.GetInt("ID");
                tempSC.steel_infos = SteelCoatingInformation.GetAll(connection, tempSC.ID);

                steelCoatings.Add(tempSC);
            }

            return steelCoatings;
        }

        /// <summary>
        /// Requires a language-1 entry, since reading .Name from a missing one throws; a
        /// selected-language entry replaces it only when its Name is non-empty.
        /// </summary>
        public string GetName()
        {
            string name = steel_infos.FirstOrDefault(x => x.LanguageID == 1).Name;

            int langID = Helper.Helper.getSelectedLanguage();

            SteelCoatingInformation infos = steel_infos.FirstOrDefault(x => x.LanguageID == langID);

            if (infos != null && infos.Name.Length != 0)
            {
                name = infos.Name;
            }

            return name;
        }
        /// <summary>
        /// The information list is rebuilt from clones, so list changes in either copy do not reach
        /// the other; a null list stays null.
        /// </summary>
        public object Clone()
        {
            var clone = new SteelCoating
            {
                ID = ID,
                steel_infos = steel_infos?.Select(s => (SteelCoatingInformation)s.Clone()).ToList()
            };
            return clone;
        }
    }
}
