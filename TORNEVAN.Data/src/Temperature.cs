/*
 * Holds one family's temperature entry; GetAll loads every temperature row for a family ID on the
 * caller's connection, and Clone copies all seven properties into a new object.
 */
using System;
using System.Collections.Generic;
using Helper;

namespace TORNEVAN.Data
{
    public class Temperature : ICloneable
    {
        public int ID { get; set; }
        public int FamilyID { get; set; }
        public int DatafileID { get; set; }
        public int TempKey { get; set; }

        public double MinTemp { get; set; }
        public double ShortTerm { get; set; }
        public double LongTerm { get; set; }

        /// <summary>
        /// Called from Family.GetAll once per family, so the number of queries grows with the
        /// number of families; no rows give an empty list.
        /// </summary>
        internal static List<Temperature> GetAll(int connection, int familyID)
        {
            List<Temperature> temperatures = new List<Temperature>();

            string sql = "SELECT * FROM temperature WHERE FamilyID = " + familyID;

            List<GenericSQLiteRow> rows = HelperSQLite.getSelection(connection, sql).rows;

            foreach (GenericSQLiteRow row in rows)
            {
                Temperature tempTemp = new Temperature();
                tempTemp.ID = row.GetInt("ID");
                tempTemp.FamilyID = row.GetInt("FamilyID");
                tempTemp.DatafileID = row.GetInt("DatafileID");
                tempTemp.TempKey = row.GetInt("TempKey");
                tempTemp.MinTemp = row.GetDouble("MinTemp", false);
                tempTemp.ShortTerm = row.GetDouble("ShortTerm", false);
                tempTemp.LongTerm = row.GetDouble("LongTerm", false);

                temperatures.Add(tempTemp);
            }

            return temperatures;
        }

        /// <summary>
        /// Every property is a value type, so the clone shares no state with the original.
        /// </summary>
        public object Clone()
        {
            var clone = new Temperature
            {
                ID = ID,
                FamilyID = FamilyID,
                DatafileID = DatafileID,

                TempKey = TempKey,
                MinTemp = MinTemp,
                ShortTerm = ShortTerm,
                LongTerm = LongTerm
            };
            return clone;
        }
    }
}
