/*
 * Represents one assortment row of an anchor together with its per-language information records.
 * GetAll loads the assortments for an anchor and, for each one, runs a further query through
 * AssortmentInformation.GetAll, so N assortments cost N+1 queries. Artnr and Realname are worked
 * out on every read from assortment_infos. They use the currently selected language, with language
 * 1 as the fallback. Clone copies the scalar values and clones each information record into a new
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Helper;

namespace TORNEVAN.Data
{
    public class Assortment : ICloneable
    {
        #region -- properties --
        public int ID { get; set; }
        public int AnchorID { get; set; }
        public int DatafileID { get; set; }
        public int FamilyID { get; set; }
        /// <summary>
        /// GetAll never assigns this, so loaded objects keep 0 here; Clone still copies whatever
        /// value it holds.
        /// </summary>
        public int LanguageID { get; set; }
        public int ParentID { get; set; }
        public string Letter { get; set; }
        public decimal Tfix { get; set; }
        public decimal Tfixmax { get; set; }
        public decimal Tfixmin { get; set; }

        /// <summary>
        /// Stays null on a new Assortment until it is assigned. It must be set before Artnr or
        /// Realname is read, because both lookups call FirstOrDefault on it.
        /// </summary>
        public List<AssortmentInformation> assortment_infos;

        /// <summary>
        /// Both properties are computed again on each access, so their value follows whatever
        /// language is selected at the moment of reading.
        /// </summary>
        public string Artnr { get { return GetArtnr(); } }
        public string Realname { get { return GetRealname(); } }
        #endregion


        #region -- database methods --
        /// <summary>
        /// For each assortment row, this method sets the ID first and then uses it to load that
        /// assortment's information records. An anchor with no rows gives an empty list.
        /// </summary>
        internal static List<Assortment> GetAll(int connection, int anchorID)
        {
            List<Assortment> ret = new List<Assortment>();
            string sqlStr = "select * from assortment WHERE AnchorID = " + anchorID;
            foreach (Helper.GenericSQLiteRow row in Helper.HelperSQLite.getSelection(connection, sqlStr).rows)
            {
                Assortment assortment = new Assortment();
                assortment.ID = row.GetInt("ID", true);
                assortment.AnchorID = row.GetInt("AnchorID", true);
                assortment.DatafileID = row.GetInt("DatafileID", true);
                assortment.FamilyID = row.GetInt("FamilyID", true);
                assortment.ParentID = row.GetInt("ParentID", true);
                assortment.Letter = row.GetString("Letter", true);
                assortment.Tfix = row.GetDecimal("tfix", false);
                assortment.Tfixmax = row.GetDecimal("tfixmax", false);
                assortment.Tfixmin = row.GetDecimal("tfixmin", false);
                assortment.assortment_infos = AssortmentInformation.GetAll(connection, assortment.ID);

                ret.Add(assortment);
            }
            return ret;
        }
        
        /// <summary>
        /// Language 1 is the fallback; if no language-1 entry exists the fallback value is null.
        /// </summary>
        public string GetArtnr()
        {
            AssortmentInformation fallback = assortment_infos.FirstOrDefault(x => x.LanguageID == 1);
            string artNr = fallback != null ? fallback.ArtNr : null;
            // The language is read at call time. Example: with a language 1 entry "A-100" and a
            // language 2 entry "", selecting language 2 finds the entry but it is empty, so
            // "A-100" is returned; selecting language 3, which has no entry, also returns "A-100".
            int langID = Helper.Helper.getSelectedLanguage();
            AssortmentInformation info = assortment_infos.FirstOrDefault(x => x.LanguageID == langID);
            // Only a non-empty value in the selected language replaces the fallback; an empty
            // string keeps it.
            if (info != null)
                if (info.ArtNr.Length > 0)
                    artNr = info.ArtNr;
            return artNr;
        }
        /// <summary>
        /// Applies the same rule as GetArtnr to RealName: the language 1 value (or null) is used
        /// unless the selected language has a non-empty name.
        /// </summary>
        public string GetRealname()
        {
            AssortmentInformation fallback = assortment_infos.FirstOrDefault(x => x.LanguageID == 1);
            string realName = fallback != null ? fallback.RealName : null;
            int langID = Helper.Helper.getSelectedLanguage();
            AssortmentInformation info = assortment_infos.FirstOrDefault(x => x.LanguageID == langID);
            if (info != null)
                if (info.RealName.Length > 0)
                    realName = info.RealName;
            return realName;
        }
        #endregion


        #region ICloneable Members

        /// <summary>
        /// Each information record is cloned into a new list, so changes to the copy's records
        /// leave the original alone, and a null list stays null.
        /// </summary>
        public object Clone()
        {
            Assortment assortment = new Assortment()
            {
                ID = ID,
                AnchorID = AnchorID,
                DatafileID = DatafileID,
                FamilyID = FamilyID,
                LanguageID = LanguageID,
                ParentID = ParentID,
                Letter = Letter,
                Tfix = Tfix,
                Tfixmax = Tfixmax,
                Tfixmin = Tfixmin,
                assortment_infos = assortment_infos != null ? (from a in assortment_infos select a.Clone() as AssortmentInformation).ToList() : null
            };

            return assortment;
        }

        #endregion
    }
}
