/*
 * Maps rows of the AnchorBulk_Strenght table in a Jet database file to objects and back. GetAll
 * and the (Id, Filepath) constructor each open their own connection to the file, run a select,
 * copy each row's columns into properties by column name, and close the connection in a finally
 * block. Insert goes the other way. It walks the public properties by reflection and builds a
 * column list and a matching list of positional placeholders, binding each value as a parameter in
 * the same step. Filepath is the only state Insert needs besides the row values, and none of the
 * constructors set it, so callers must assign it before inserting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;
using System.Reflection;

namespace PELRETIX.Data
{
    /// <summary>
    /// One row of the AnchorBulk_Strenght table; its public properties other than Filepath map
    /// one-to-one to column names (FireApproved to FireEnable), which Insert relies on.
    /// </summary>
    public class AnchorBulk_Strenght
    {
        /// <summary>
        /// Names the database file that Insert writes to. Insert skips it when building the column
        /// list, so it never becomes a column.
        /// </summary>
        public string Filepath { get; set; }

        public int ID { get; set; }
        public string StrenghtClass { get; set; }
        public decimal CompStrFb { get; set; }
        public decimal BulkDensity { get; set; }
        public int AnchorID { get; set; }
        public int AnchorBaseMatID { get; set; }
        public int BulkDensityID { get; set; }
        public int BaseMaterialID { get; set; }
        public int FamilyID { get; set; }
        public int DatafileID { get; set; }
        public bool Enable { get; set; }
        public decimal FrkT1 { get; set; }
        public decimal FrkT2 { get; set; }
        public decimal FrkT3 { get; set; }
        public decimal FrkT4 { get; set; }
        public decimal FrkT5 { get; set; }
        public decimal GammaMc { get; set; }
        public decimal F0Rk { get; set; }
        public bool FireApproved { get; set; }
        /// <summary>
        /// The four fire values are read from the database only when FireApproved is true.
        /// Otherwise they keep their default of 0 after loading, but Insert still writes whatever
        /// they hold.
        /// </summary>
        public double Fire_FRkfiR30 { get; set; }
        public double Fire_FRkfiR60 { get; set; }
        public double Fire_FRkfiR90 { get; set; }
        public double Fire_FRkfiR120 { get; set; }

        public AnchorBulk_Strenght() { }


        /// <summary>
        /// Accepts either '.' or ',' as the decimal mark. Every '.' becomes ',', then every ','
        /// becomes the mark that decimalseperator reports, and the result is parsed with the
        /// current culture. Under a culture that formats 1.2 as "1.2", both "2,75" and "2.75"
        /// become "2.75" and yield 2.75. Null, empty or unparsable text gives 0. Grouped text such
        /// as "1.234,5" also gives 0, because it ends up with two decimal marks and fails to parse.
        /// </summary>
        public static decimal ConvertToDecimal(string o)
        {
            if (string.IsNullOrEmpty(o))
                return 0;

            decimal d = 0;
            o = o.Replace(".", ",");

            if (decimal.TryParse(o.Replace(",", decimalseperator()), out d))
                return d;
            return 0;

        }
        /// <summary>
        /// Finds the current culture's decimal mark by formatting the double 1.2. It returns "." if
        /// the text contains a dot and "," otherwise, so a culture using any other mark is also
        /// reported as ",".
        /// </summary>
        public static string decimalseperator()
        {
            string sep = ",";
            if (1.2.ToString().Contains("."))
                sep = ".";
            return sep;
        }

        /// <summary>
        /// Creates a copy of an AnchorBulk_Strenght
        /// </summary>
        /// <param name="abs"></param>
        public AnchorBulk_Strenght(AnchorBulk_Strenght abs)
        {
            // Copies every column property, but Filepath is not copied and stays null in the new
            // object.
            this.ID = abs.ID;
            this.StrenghtClass = abs.StrenghtClass;
            this.CompStrFb = abs.CompStrFb;
            this.BulkDensity = abs.BulkDensity;
            this.AnchorID = abs.AnchorID;
            this.AnchorBaseMatID = abs.AnchorBaseMatID;
            this.BulkDensityID = abs.BulkDensityID;
            this.BaseMaterialID = abs.BaseMaterialID;
            this.FamilyID = abs.FamilyID;
            this.DatafileID = abs.DatafileID;
            this.Enable = abs.Enable;
            this.FrkT1 = abs.FrkT1;
            this.FrkT2 = abs.FrkT2;
            this.FrkT3 = abs.FrkT3;
            this.FrkT4 = abs.FrkT4;
            this.FrkT5 = abs.FrkT5;
            this.GammaMc = abs.GammaMc;
            this.F0Rk = abs.F0Rk;
            this.FireApproved = abs.FireApproved;
            this.Fire_FRkfiR30 = abs.Fire_FRkfiR30;
            this.Fire_FRkfiR60 = abs.Fire_FRkfiR60;
            this.Fire_FRkfiR90 = abs.Fire_FRkfiR90;
            this.Fire_FRkfiR120 = abs.Fire_FRkfiR120;
        }

        /// <summary>
        /// Gets the AnchorBulk_Strenght items from the database
        /// </summary>
         /// <param name="Filepath">The file to load the items from</param>
        /// <returns>List with AnchorBulk_Strenght</returns>
        public static List<AnchorBulk_Strenght> GetAll(string Filepath)
        {

            // An empty table gives an empty list. Each column is fetched by name with a typed
            // getter, so a NULL or a differently typed column in any row throws and the call
            // returns no partial list.
            List<AnchorBulk_Strenght> listofitems = new List<AnchorBulk_Strenght>();
            string sqlCommand = "select * from AnchorBulk_Strenght";
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand command = new OleDbCommand(sqlCommand, conn);

            // The connection opens before the try, so the finally only ever closes a connection
            // that did open.
            conn.Open();
            try
            {
                OleDbDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    AnchorBulk_Strenght s = new AnchorBulk_Strenght();

                    s.ID = dr.GetInt32(dr.GetOrdinal("ID"));
                    s.StrenghtClass = dr.GetString(dr.GetOrdinal("StrenghtClass"));
                    s.CompStrFb = dr.GetDecimal(dr.GetOrdinal("CompStrFb"));
                    s.BulkDensity = dr.GetDecimal(dr.GetOrdinal("BulkDensity"));
                    s.AnchorID = dr.GetInt32(dr.GetOrdinal("AnchorID"));
                    s.AnchorBaseMatID = dr.GetInt32(dr.GetOrdinal("AnchorBaseMatID"));
                    s.BulkDensityID = dr.GetInt32(dr.GetOrdinal("BulkDensityID"));
                    s.BaseMaterialID = dr.GetInt32(dr.GetOrdinal("BaseMaterialID"));
                    s.FamilyID = dr.GetInt32(dr.GetOrdinal("FamilyID"));
                    s.DatafileID = dr.GetInt32(dr.GetOrdinal("DatafileID"));
                    s.Enable = dr.GetBoolean(dr.GetOrdinal("Enable"));
                    s.FrkT1 = dr.GetDecimal(dr.GetOrdinal("FrkT1"));
                    s.FrkT2 = dr.GetDecimal(dr.GetOrdinal("FrkT2"));
                    s.FrkT3 = dr.GetDecimal(dr.GetOrdinal("FrkT3"));
                    s.FrkT4 = dr.GetDecimal(dr.GetOrdinal("FrkT4"));
                    s.FrkT5 = dr.GetDecimal(dr.GetOrdinal("FrkT5"));
                    s.GammaMc = dr.GetDecimal(dr.GetOrdinal("GammaMc"));
                    s.F0Rk = dr.GetDecimal(dr.GetOrdinal("F0Rk"));

                    // The column is FireEnable while the property is FireApproved; Insert maps
                    // the property name back to this column.
                    s.FireApproved = dr.GetBoolean(dr.GetOrdinal("FireEnable"));
                    if (s.FireApproved)
                    {
                        // The fire columns are read as decimal and converted to double, which can
                        // round values with more significant digits than a double holds.
                        s.Fire_FRkfiR30 = (double)dr.GetDecimal(dr.GetOrdinal("Fire_FRkfiR30"));
                        s.Fire_FRkfiR60 = (double)dr.GetDecimal(dr.GetOrdinal("Fire_FRkfiR60"));
                        s.Fire_FRkfiR90 = (double)dr.GetDecimal(dr.GetOrdinal("Fire_FRkfiR90"));
                        s.Fire_FRkfiR120 = (double)dr.GetDecimal(dr.GetOrdinal("Fire_FRkfiR120"));
                    }

                    listofitems.Add(s);
                }
                dr.Close();
            }
            finally
            {

                conn.Close();
            }
            return listofitems;
        }

        /// <summary>
        /// Initilizes a new AnchorBulk_Strenght
        /// </summary>
        /// <param name="Id">AnchorBulk_Strenght Id</param>
        /// <param name="Filepath">The file to load the items from</param>
        public AnchorBulk_Strenght(int Id, string Filepath)
        {

            // If no row matches, every property keeps its default (0, null or false). If several
            // rows match, the while loop leaves the last row's values. The Filepath argument only
            // names the file to read and is not stored in the Filepath property.
            string sqlCommand = "select * from AnchorBulk_Strenght where id=" + Id.ToString();
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand command = new OleDbCommand(sqlCommand, conn);

            conn.Open();
            try
            {
                OleDbDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    ID = dr.GetInt32(dr.GetOrdinal("ID"));
                    this.StrenghtClass = dr.GetString(dr.GetOrdinal("StrenghtClass"));
                    this.CompStrFb = dr.GetDecimal(dr.GetOrdinal("CompStrFb"));
                    this.BulkDensity = dr.GetDecimal(dr.GetOrdinal("BulkDensity"));
                    this.AnchorID = dr.GetInt32(dr.GetOrdinal("AnchorID"));
                    this.AnchorBaseMatID = dr.GetInt32(dr.GetOrdinal("AnchorBaseMatID"));
                    this.BulkDensityID = dr.GetInt32(dr.GetOrdinal("BulkDensityID"));
                    this.BaseMaterialID = dr.GetInt32(dr.GetOrdinal("BaseMaterialID"));
                    this.FamilyID = dr.GetInt32(dr.GetOrdinal("FamilyID"));
                    this.DatafileID = dr.GetInt32(dr.GetOrdinal("DatafileID"));
                    this.Enable = dr.GetBoolean(dr.GetOrdinal("Enable"));
                    this.FrkT1 = dr.GetDecimal(dr.GetOrdinal("FrkT1"));
                    this.FrkT2 = dr.GetDecimal(dr.GetOrdinal("FrkT2"));
                    this.FrkT3 = dr.GetDecimal(dr.GetOrdinal("FrkT3"));
                    this.FrkT4 = dr.GetDecimal(dr.GetOrdinal("FrkT4"));
                    this.FrkT5 = dr.GetDecimal(dr.GetOrdinal("FrkT5"));
                    this.GammaMc = dr.GetDecimal(dr.GetOrdinal("GammaMc"));
                    this.F0Rk = dr.GetDecimal(dr.GetOrdinal("F0Rk"));

                    this.FireApproved = dr.GetBoolean(dr.GetOrdinal("FireEnable"));
                    if (this.FireApproved)
                    {
                        this.Fire_FRkfiR30 = (double)dr.GetDecimal(dr.GetOrdinal("Fire_FRkfiR30"));
                        this.Fire_FRkfiR60 = (double)dr.GetDecimal(dr.GetOrdinal("Fire_FRkfiR60"));
                        this.Fire_FRkfiR90 = (double)dr.GetDecimal(dr.GetOrdinal("Fire_FRkfiR90"));
                        this.Fire_FRkfiR120 = (double)dr.GetDecimal(dr.GetOrdinal("Fire_FRkfiR120"));
                    }
                }
                dr.Close();
            }
            finally
            {
                conn.Close();
            }
        }



        /// <summary>
        /// Inserts a new AnchorBulk_Strenght to the database
        /// </summary>
        public void Insert()
        {

            // Uses this.Filepath, so it must be set before the call.
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();
            OleDbCommand command = new OleDbCommand();
            command.Connection = conn;
            
            StringBuilder sqlCommand = new StringBuilder();
            StringBuilder sqlValues = new StringBuilder();

            sqlCommand.Append("INSERT INTO AnchorBulk_Strenght(");
            sqlValues.Append(")VALUES(");

            sqlValues.Append("");

            // Each column name and its parameter are added in the same loop iteration, so column i
            // always lines up with placeholder i and parameter i, whatever order reflection
            // returns. The OLE DB provider binds '?' placeholders by position, so the '@' names do
            // not affect binding. For an instance of this exact class, 23 properties remain once
            // Filepath is skipped, which gives 23 columns and 23 placeholders.
            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                if (!(pi.Name == "Filepath"))
                {
                    Object o = pi.GetValue(this, null);
                    sqlCommand.Append((pi.Name == "FireApproved" ? "FireEnable" : pi.Name) + ",");
                    sqlValues.Append("?,");
                    // Only string properties can be null here, and a null one is sent as an empty
                    // string. The other properties of this class are value types and always carry
                    // a value.
                    if (pi.PropertyType == typeof(string))
                    {
                        command.Parameters.AddWithValue("@" + pi.Name, o ?? string.Empty);
                    }
                    else
                        command.Parameters.AddWithValue("@" + pi.Name, o);
                }
            }
            // After the loop, both builders end with a trailing comma, and one is removed from
            // each.
            sqlValues.Remove(sqlValues.Length - 1, 1);
            sqlCommand.Remove(sqlCommand.Length - 1, 1);

            // sqlValues begins with ")VALUES(", so appending it closes the column list, and the
            // final ")" closes the value list. The result is "INSERT INTO
            // AnchorBulk_Strenght(<names>)VALUES(?,…,?)".
            sqlCommand.Append(sqlValues);
            sqlCommand.Append(")");
            command.CommandText = sqlCommand.ToString();
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception whose message carries this object's
                // ID and the provider's message. The finally still closes the connection.
                throw new Exception("Error happend in TORNEVAN.Data.AnchorBulk_Strenght - AnchorBulk_Strenght ID: " + this.ID.ToString() + "\n" + "Error message: " + ex.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        
    }
}
