/*
 * Holds one row of the anchor_temperature table for an anchor. Each row carries an Nmm2 and Factor
 * pair together with seismic C1 and C2 counterparts, plus Flood, Cracked, Seis and Sort values.
 * GetAll loads every row for one anchor ID into new objects, and Clone copies all twelve values
 * into a fresh instance.
 */
using System;
using System.Collections.Generic;

using Helper;

namespace TORNEVAN.Data
{
    public class AnchorTemperature : ICloneable
    {
        #region -- properties --
        public int ID { get; set; }
        public int AnchorID { get; set; }
        public int Flood { get; set; }
        public bool Cracked { get; set; }
        public double Nmm2 { get; set; }
        public double Factor { get; set; }
        /// <summary>
        /// Loaded from the table but not used for ordering here; GetAll returns rows in database
        /// order.
        /// </summary>
        public int Sort { get; set; }
        public bool Seis { get; set; }
        public double Nmm2_seism_C1 { get; set; }
        public double Factor_seism_C1 { get; set; }
        public double Nmm2_seism_C2 { get; set; }
        public double Factor_seism_C2 { get; set; }
        #endregion


        #region -- database methods --
        /// <summary>
        /// Takes the anchor ID as an int joined into the SQL text, and returns an empty list when
        /// no rows match. The int columns are read with a second argument of true, while the bool
        /// and double columns are read with false.
        /// </summary>
        internal static List<AnchorTemperature> GetAll(int connection, int anchorID)
        {
            List<AnchorTemperature> ret = new List<AnchorTemperature>();
            string sqlStr = "SELECT * FROM anchor_temperature WHERE AnchorID = " + anchorID;
            foreach (Helper.GenericSQLiteRow row in Helper.HelperSQLite.getSelection(connection, sqlStr).rows)
            {
                AnchorTemperature anchor = new AnchorTemperature();

                anchor.ID = row.GetInt("ID", true);
                anchor.AnchorID = row.GetInt("AnchorID", true);
                anchor.Cracked = row.GetBool("Cracked", false);
                anchor.Factor = row.GetDouble("Factor", false);
                anchor.Flood = row.GetInt("Flood", true);
                anchor.Nmm2 = row.GetDouble("Nmm2", false);
                anchor.Sort = row.GetInt("Sort", true);
                anchor.Seis = row.GetBool("Seis", false);
                anchor.Nmm2_seism_C1 = row.GetDouble("Nmm2_seism_C1", false);
                anchor.Factor_seism_C1 = row.GetDouble("Factor_seism_C1", false);
                anchor.Nmm2_seism_C2 = row.GetDouble("Nmm2_seism_C2", false);
                anchor.Factor_seism_C2 = row.GetDouble("Factor_seism_C2", false);

                ret.Add(anchor);
            }
            return ret;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// All members are value types, so the copy is fully independent of the source.
        /// </summary>
        public object Clone()
        {
            AnchorTemperature anchorTemp = new AnchorTemperature()
            {
                ID = ID,
                AnchorID = AnchorID,
                Flood = Flood,
                Cracked = Cracked,
                Nmm2 = Nmm2,
                Factor = Factor,
                Sort = Sort,
                Seis = Seis,
                Nmm2_seism_C1 = Nmm2_seism_C1,
                Factor_seism_C1 = Factor_seism_C1,
                Nmm2_seism_C2 = Nmm2_seism_C2,
                Factor_seism_C2 = Factor_seism_C2
            };

            return anchorTemp;
        }

        #endregion
    }
}
