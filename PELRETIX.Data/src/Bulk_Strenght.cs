/*
 * Maps rows of the Bulk_Strenght table in a Jet database file to objects, each holding a strength
 * class, two decimal values and links to a base material and a data file, and inserts objects back
 * as rows. GetAll reads every row, the Id constructor reads one row, and Insert derives its column
 * list from the public properties through reflection. Each method opens a connection to the given
 * file path and closes it in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;
using System.Reflection;

namespace PELRETIX.Data
{
    public class Bulk_Strenght
    {
        #region Properties
        /// <summary>
        /// Used only by Insert and excluded from its columns by name; the Id constructor does not
        /// fill it.
        /// </summary>
        public string Filepath { get; set; }
        public Int32 ID { get; set; }
        public String StrenghtClass { get; set; }
        public Decimal CompStrFb { get; set; }
        public Decimal BulkDensity { get; set; }
        public Int32 BaseMaterialID { get; set; }
        public Int32 DatafileID { get; set; }
        #endregion
        #region Standalone functions
        public Bulk_Strenght() { }
        /// <summary>
        /// Copies every data property except Filepath from bulk.
        /// </summary>
        public Bulk_Strenght(Bulk_Strenght bulk)
        {
            this.ID = bulk.ID;
            this.StrenghtClass = bulk.StrenghtClass;
            this.CompStrFb = bulk.CompStrFb;
            this.BulkDensity = bulk.BulkDensity;
            this.BaseMaterialID = bulk.BaseMaterialID;
            this.DatafileID = bulk.DatafileID;
        }
        /// <summary>
        /// Null, empty and unparsable input all return zero. Dots and commas are both read as the
        /// decimal separator, so "12.5" gives 12.5 on any culture.
        /// </summary>
        public static Decimal ConvertToDecimal(String o)
        {
            if (String.IsNullOrEmpty(o)) return Decimal.Zero;

            Decimal madexc = 0;

            o = o.Replace(".", ",");

            if (Decimal.TryParse(o.Replace(",", decimalseperator()), out madexc)) return madexc;

            return Decimal.Zero;

        }

        /// <summary>
        /// Finds the current culture's separator by formatting 1.2, and returns "." only if that
        /// text contains a dot.
        /// </summary>
        public static String decimalseperator()
        {
            String deci = ",";
            if (1.2.ToString().Contains("."))
            {
                deci = ".";
            }
            return deci;
        }

        public static List<Bulk_Strenght> GetAll(String Filepath)
        {
            List<Bulk_Strenght> MyData = new List<Bulk_Strenght>();
            String SQL = "select * from Bulk_Strenght";
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                 Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(SQL, Conn);
            Conn.Open();

            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    Bulk_Strenght TempData = new Bulk_Strenght();
                    TempData.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    TempData.StrenghtClass = myReader.GetString(myReader.GetOrdinal("StrenghtClass"));
                    // CompStrFb and BulkDensity are read with GetDecimal, so the provider must
                    // return these columns as decimal values or the call throws
                    // InvalidCastException.
                    TempData.CompStrFb = myReader.GetDecimal(myReader.GetOrdinal("CompStrFb"));
                    TempData.BulkDensity = myReader.GetDecimal(myReader.GetOrdinal("BulkDensity"));
                    TempData.BaseMaterialID = myReader.GetInt32(myReader.GetOrdinal("BaseMaterialID"));
                    TempData.DatafileID = myReader.GetInt32(myReader.GetOrdinal("DatafileID"));
                    MyData.Add(TempData);
                }
                myReader.Close();
            }
            finally
            {
                Conn.Close();
            }


            return MyData;

        }


        /// <summary>
        /// Id 7 runs "select * from Bulk_Strenght where id=7". A missing row leaves the defaults,
        /// and with several matching rows the last one read fills the object.
        /// </summary>
        public Bulk_Strenght(Int32 Id, String Filepath)
        {
            String SQL = "select * from Bulk_Strenght where id=" + Id.ToString();

            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                 Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(SQL, Conn);
            Conn.Open();

            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();

                while (myReader.Read())
                {
                    this.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    this.StrenghtClass = myReader.GetString(myReader.GetOrdinal("StrenghtClass"));
                    this.CompStrFb = myReader.GetDecimal(myReader.GetOrdinal("CompStrFb"));
                    this.BulkDensity = myReader.GetDecimal(myReader.GetOrdinal("BulkDensity"));
                    this.BaseMaterialID = myReader.GetInt32(myReader.GetOrdinal("BaseMaterialID"));
                    this.DatafileID = myReader.GetInt32(myReader.GetOrdinal("DatafileID"));
                }
                myReader.Close();
            }
            finally
            {
                Conn.Close();
            }

        }

        public void Insert()
        {
            //Open connection
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                Filepath + ";Persist Security Info=False");
            Conn.Open();

            //Create Insert command
            OleDbCommand myCommand = new OleDbCommand();
            myCommand.Connection = Conn;

            StringBuilder myStringBuilder = new StringBuilder();
            StringBuilder myStringBuilder2 = new StringBuilder();

            // With the properties in declaration order this yields "INSERT INTO
            // Bulk_Strenght(ID,StrenghtClass,CompStrFb,BulkDensity,BaseMaterialID,DatafileID)VALUES(?,?,?,?,?,?)",
            // so the object's ID value is sent along with the rest.
            myStringBuilder.Append("INSERT INTO Bulk_Strenght(");
            myStringBuilder2.Append(")VALUES(");
            myStringBuilder2.Append(""); ;

            //Insert values
            //Cycle all properties
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (pi.Name != "Filepath")
                {
                    object x = pi.GetValue(this, null);
                    myStringBuilder.Append(pi.Name + ",");

                    myStringBuilder2.Append("?,");
                    // Each value is bound in the same iteration as its column because OLE DB
                    // matches ? by position. A null StrenghtClass is sent as an empty string.
                    myCommand.Parameters.AddWithValue(pi.Name, x ?? String.Empty);
                }
            }

            // Both builders end with a comma after the loop, and removing the last character from
            // each closes the lists.
            myStringBuilder2.Remove(myStringBuilder2.Length - 1, 1);
            myStringBuilder.Remove(myStringBuilder.Length - 1, 1);

            myStringBuilder.Append(myStringBuilder2);
            myStringBuilder.Append(")");

            myCommand.CommandText = myStringBuilder.ToString();
            try
            {
                myCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Errors from ExecuteNonQuery are rethrown as a new Exception with the ID and the
                // original message, and the finally closes the connection either way.
                throw new Exception("Error happend in TORNEVAN.Data.Bulk_Strenght - Bulk_Strenght " + "ID: " + this.ID + "\nError message: " + e.Message);
            }
            finally
            {
                Conn.Close();
            }
        }
        #endregion
    }
}
