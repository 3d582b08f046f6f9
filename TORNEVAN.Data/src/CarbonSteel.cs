/*
 * Reads every row of the carbon_steel table through an already open connection handle and turns
 * each row into one CarbonSteel object. GetAll neither opens nor closes the connection, so the
 * caller owns its lifetime. The list follows the order of res.rows, and an empty table gives an
 * empty list.
 */
using System.Collections.Generic;
using Helper;

namespace TORNEVAN.Data {
    public class CarbonSteel {
        public int ID { get; set; }
        public int userID { get; set; }
        public string Mat_Group { get; set; }
        public string Category { get; set; }
        public string Standard { get; set; }
        public string Mat { get; set; }
        public double E { get; set; }
        public double G { get; set; }
        public double ny { get; set; }
        public double gamma { get; set; }
        public double alfa { get; set; }
        public double beta_w { get; set; }
        public double fy_16 { get; set; }
        public double fu_16 { get; set; }
        public double fy_16_40 { get; set; }
        public double fu_16_40 { get; set; }
        public double eps_y_16_40 { get; set; }
        public double eps_u_16_40 { get; set; }
        public double fy_40_100 { get; set; }
        public double fu_40_100 { get; set; }

        /// <summary>
        /// connection is an integer handle of the kind HelperSQLite.getConnectionID returns, and it
        /// must still be open here because nothing in this method opens it.
        /// </summary>
        static internal List<CarbonSteel> GetAll(int connection) {
            List<CarbonSteel> carbonsteels = new List<CarbonSteel>();

            string select = "select * from carbon_steel";
            HelperSQLite.SelectResult res = HelperSQLite.getSelection(connection, select);
            foreach (GenericSQLiteRow row in res.rows) {
                CarbonSteel carbon_steel = new CarbonSteel();
                // ID and the four text columns pass true as the second argument, while the numeric
                // columns pass false, so each group gets whatever handling of missing or NULL
                // values the helper gives that flag.
                carbon_steel.ID = row.GetInt("ID", true);
                carbon_steel.userID = row.GetInt("userID", true);
                carbon_steel.Mat_Group = row.GetString("Mat_Group", true);
                carbon_steel.Category = row.GetString("Category", true);
                carbon_steel.Standard = row.GetString("Standard", true);
                carbon_steel.Mat = row.GetString("Mat", true);
                carbon_steel.E = row.GetDouble("E", false);
                carbon_steel.G = row.GetDouble("G", false);
                carbon_steel.ny = row.GetDouble("ny", false);
                carbon_steel.gamma = row.GetDouble("gamma", false);
                carbon_steel.alfa = row.GetDouble("alfa", false);
                carbon_steel.beta_w = row.GetDouble("beta_w", false);
                carbon_steel.fy_16 = row.GetDouble("fy_16", false);
                carbon_steel.fu_16 = row.GetDouble("fu_16", false);
                carbon_steel.fy_16_40 = row.GetDouble("fy_16_40", false);
                carbon_steel.fu_16_40 = row.GetDouble("fu_16_40", false);
                carbon_steel.eps_y_16_40 = row.GetDouble("eps_y_16_40", false);
                carbon_steel.eps_u_16_40 = row.GetDouble("eps_u_16_40", false);
                carbon_steel.fy_40_100 = row.GetDouble("fy_40_100", false);
                carbon_steel.fu_40_100 = row.GetDouble("fu_40_100", false);                
                // Each row adds one object, so duplicate rows in the table give duplicate entries,
                // because nothing here removes repeats by ID.
                carbonsteels.Add(carbon_steel);
            }

            return carbonsteels;
        }
    }
}
