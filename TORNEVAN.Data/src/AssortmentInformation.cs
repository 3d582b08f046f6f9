/*
 * Holds an article number and name for one assortment in one language, read from the
 * assortment_information table. Assortment.GetAll calls GetAll with each assortment's ID, and
 * Assortment's getters then pick the entry whose LanguageID matches the selected language, or
 * language 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TORNEVAN.Data
{
    public class AssortmentInformation : ICloneable
    {
        #region -- properties --
        public int ID { get; set; }
        public int AssortmentID { get; set; }
        public int LanguageID { get; set; }
        public string ArtNr { get; set; }
        public string RealName { get; set; }
        #endregion


        #region -- database methods --
        /// <summary>
        /// Returns one object per matching row, or an empty list when the assortment has no rows.
        /// </summary>
        internal static List<AssortmentInformation> GetAll(int connection, int assortmentID)
        {
            List<AssortmentInformation> ret = new List<AssortmentInformation>();
            string sqlStr = "select * from assortment_information WHERE assortmentID = " + assortmentID;
            foreach (Helper.GenericSQLiteRow row in Helper.HelperSQLite.getSelection(connection, sqlStr).rows)
            {
                AssortmentInformation assortment = new AssortmentInformation();
                assortment.ID = row.GetInt("ID", true);
                assortment.AssortmentID = row.GetInt("assortmentID", true);
                assortment.LanguageID = row.GetInt("languageID", true);
                assortment.ArtNr = row.GetString("ArtNr", true);
                assortment.RealName = row.GetString("RealName", true);

                ret.Add(assortment);
            }
            return ret;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Copies only ints and immutable strings, so the copy shares no changeable state with the
        /// source.
        /// </summary>
        public object Clone()
        {
            AssortmentInformation assortmentInfo = new AssortmentInformation()
            {
                ID = ID,
                AssortmentID = AssortmentID,
                LanguageID = LanguageID,
                ArtNr = ArtNr,
                RealName = RealName
            };

            return assortmentInfo;
        }

        #endregion
    }
}
