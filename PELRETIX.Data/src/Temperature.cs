/*
 * Maps rows of the temperature table in a Jet database file to Temperature objects. Each operation
 * opens its own OleDb connection built from a file path, so a caller must set Filepath before
 * Insert and must pass the path to GetAll and to the loading constructor. Insert writes the
 * current property values as one row, GetAll reads every row into a list, and the constructor that
 * takes an id fills the instance from the matching row. The three temperature figures are read
 * back as strings and parsed to doubles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;

namespace PELRETIX.Data {
    public class Temperature {
        public string Filepath { get; set; }
        public int Id { get; set; }
        public int TempKey { get; set; }
        public double MinTemp { get; set; }
        public double ShortTerm { get; set; }
        public double LongTerm { get; set; }
        public int FamilyId { get; set; }

        public void Insert() {
            string connectionstring = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                                      "Data Source=" + this.Filepath + ";" +
                                       "Persist Security Info=False";
            OleDbConnection oleDbConnection = new OleDbConnection(connectionstring);
            oleDbConnection.Open();
            OleDbCommand cmd = new OleDbCommand() {
                Connection = oleDbConnection,
                CommandText = "INSERT INTO temperature (Id,TempKey,MinTemp,ShortTerm,LongTerm,FamilyId) " +
                                  "VALUES(@Id,@TempKey,@MinTemp,@ShortTerm,@LongTerm,@FamilyId)"
            };
            // OleDb binds parameters by position, not by name, so these calls must stay in the
            // same order as the placeholders in the VALUES list.
            cmd.Parameters.AddWithValue("@Id", this.Id);
            cmd.Parameters.AddWithValue("@TempKey", this.TempKey);
            cmd.Parameters.AddWithValue("@MinTemp", this.MinTemp);
            cmd.Parameters.AddWithValue("@ShortTerm", this.ShortTerm);
            cmd.Parameters.AddWithValue("@LongTerm", this.LongTerm);
            cmd.Parameters.AddWithValue("@FamilyId", this.FamilyId);
            cmd.ExecuteNonQuery();
            oleDbConnection.Close();
        }

        public static List<Temperature> GetAll(string Filepath) {
            List<Temperature> listData = new List<Temperature>();
            String query = "select * from temperature";
            OleDbConnection connDB = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(query, connDB);
            connDB.Open();
            try {
                OleDbDataReader reader = cmd.ExecuteReader();
                while (reader.Read()) {
                    Temperature temperatureOut = new Temperature();
                    temperatureOut.Id = reader.GetInt32(reader.GetOrdinal("Id"));
                    temperatureOut.TempKey = reader.GetInt32(reader.GetOrdinal("TempKey"));
                    // A non-string column makes GetString throw, and Double.Parse uses the current
                    // culture. A stored "1.5" therefore parses as 1.5 only where the decimal
                    // separator is a dot, and text that is not a number throws FormatException.
                    temperatureOut.MinTemp = Double.Parse(reader.GetString(reader.GetOrdinal("MinTemp")));
                    temperatureOut.ShortTerm = Double.Parse(reader.GetString(reader.GetOrdinal("ShortTerm")));
                    temperatureOut.LongTerm = Double.Parse(reader.GetString(reader.GetOrdinal("LongTerm")));
                    temperatureOut.FamilyId = reader.GetInt32(reader.GetOrdinal("FamilyId"));
                    listData.Add(temperatureOut);
                }
                reader.Close();
            } finally {
                // The finally block closes the connection even when a read or a parse throws
                // partway through, so no open handle is left on the file.
                connDB.Close();
            }
            return listData;
        }

        public Temperature() { }

        /// <summary>
        /// If no row matches, every property keeps its default, so Id stays 0 instead of the
        /// requested id. If several rows match, each pass of the loop overwrites the last, so the
        /// final row read wins.
        /// </summary>
        public Temperature(int Id, string Filepath) {


            string sql = "select * from Temperature where id=" + Id.ToString();

            OleDbConnection connDB = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand cmd = new OleDbCommand(sql, connDB);
            connDB.Open();
            try {
                OleDbDataReader reader = cmd.ExecuteReader();

                while (reader.Read()) {
                    this.Id = reader.GetInt32(reader.GetOrdinal("Id"));
                    TempKey = reader.GetInt32(reader.GetOrdinal("TempKey"));
                    MinTemp = Double.Parse(reader.GetString(reader.GetOrdinal("MinTemp")));
                    ShortTerm = Double.Parse(reader.GetString(reader.GetOrdinal("ShortTerm")));
                    LongTerm = Double.Parse(reader.GetString(reader.GetOrdinal("LongTerm")));
                    FamilyId = reader.GetInt32(reader.GetOrdinal("FamilyId"));


                }
                reader.Close();
            } finally {
                connDB.Close();
            }
        }
    }
}
