/*
 * Reads every row of the helpfiles table on an open connection handle into HelpItems objects that
 * hold the ID and wordID columns. The connection is left open for the caller, and an empty table
 * gives an empty list.
 */
using System.Collections.Generic;
using Helper;

namespace TORNEVAN.Data
{
    public class HelpItems
    {
        public int ID;
        public int WordID;
        

        static internal List<HelpItems> GetAll(int connection)
        {
            List<HelpItems> helpitems = new List<HelpItems>();

            string select = "SELECT * FROM helpfiles";
            HelperSQLite.SelectResult res = HelperSQLite.getSelection(connection, select);
            foreach (GenericSQLiteRow row in res.rows)
            {
                HelpItems Helpitem = new HelpItems();
                Helpitem.ID = row.GetInt("ID", true);
                Helpitem.WordID = row.GetInt("wordID", true);
                helpitems.Add(Helpitem);
            }

            return helpitems;
        }
    }
}
