/*
 * Holds one per-language text record of an anchor, read from the anchor_information table. GetAll
 * runs a query filtered by anchor ID and turns each returned row into a new object, and Clone
 * copies the six values into a fresh instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TORNEVAN.Data
{
    public class AnchorInformation : ICloneable
    {
        #region -- properties --
        public int ID { get; set; }
        public int AnchorID { get; set; }
        public int LanguageID { get; set; }
        public string Text1 { get; set; }
        public string Text2 { get; set; }
        public string Secondary { get; set; }
        #endregion


        #region -- database methods --
        /// <summary>
        /// The anchor ID is an int and is joined straight into the SQL text. An anchor with no rows
        /// gives an empty list, not null, and rows come back in whatever order the database returns
        /// them, since the query has no ORDER BY.
        /// </summary>
        internal static List<AnchorInformation> GetAll(int connection, int anchorID)
        {
            List<AnchorInformation> ret = new List<AnchorInformation>();
            string sqlStr = "select * from anchor_information WHERE anchorID = " + anchorID;
            foreach (Helper.GenericSQLiteRow row in Helper.HelperSQLite.getSelection(connection, sqlStr).rows)
            {
                AnchorInformation anchor = new AnchorInformation();
                anchor.ID = row.GetInt("ID", true);
                anchor.AnchorID = row.GetInt("anchorID", true);
                anchor.LanguageID = row.GetInt("languageID", true);
                anchor.Text1 = row.GetString("Text1", true);
                anchor.Text2 = row.GetString("Text2", true);
                anchor.Secondary = row.GetString("Secondary", true);

                ret.Add(anchor);
            }
            return ret;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Every member is an int or a string, and strings are immutable, so the copy shares no
        /// changeable state with the source.
        /// </summary>
        public object Clone()
        {
            AnchorInformation anchorInfo = new AnchorInformation()
            {
                ID = ID,
                AnchorID = AnchorID,
                LanguageID = LanguageID,
                Text1 = Text1,
                Text2 = Text2,
                Secondary = Secondary
            };

            return anchorInfo;
        }

        #endregion
    }
}
