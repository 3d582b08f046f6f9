/*
 * Maps rows of the FamilyBaseMaterial table in a Jet database file to objects and back. GetAll and
 * the (Id, Filepath) constructor open a connection to the given file, copy each row's columns into
 * properties by column name, and close the connection in a finally block. Insert reverses this
 * through reflection. Every public property except Filepath becomes a column of the same name with
 * a positional parameter, so property names and column names must match exactly. None of the
 * constructors set Filepath, which Insert needs.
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
    public class FamilyBaseMaterial
    {
        /// <summary>
        /// Names the file that Insert writes to. Insert skips it, so it never becomes a column.
        /// </summary>
        public string Filepath { get; set; }

        public int ID { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public int ImageID { get; set; }
        public int DatafileID { get; set; }
        public int MaterialID { get; set; }
        public int FamilyID { get; set; }
        
        
        public FamilyBaseMaterial() { }

        /// <summary>
        /// Same conversion as AnchorBulk_Strenght.ConvertToDecimal. Both '.' and ',' are turned
        /// into the culture's decimal mark before parsing, so under a comma culture "0.5" becomes
        /// "0,5" and yields 0.5. Null, empty or unparsable text gives 0.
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
        /// Returns "." when the current culture formats 1.2 with a dot, and "," otherwise.
        /// </summary>
        public static string decimalseperator()
        {
            string sep = ",";
            if (1.2.ToString().Contains("."))
                sep = ".";
            return sep;
        }


        /// <summary>
        /// Creates a copy of a FamilyBaseMaterial
        /// </summary>
        /// <param name="mat"></param>
        public FamilyBaseMaterial(FamilyBaseMaterial mat)
        {
            // Filepath is not copied, so set it before calling Insert on the copy.
            this.ID = mat.ID;
            this.Name = mat.Name;
            this.Category = mat.Category;
            this.ImageID = mat.ImageID;
            this.DatafileID = mat.DatafileID;
            this.MaterialID = mat.MaterialID;
            this.FamilyID = mat.FamilyID;
        }

        /// <summary>
        /// Gets the FamilyBaseMaterial items from the database
        /// </summary>
         /// <param name="Filepath">The file to load the items from</param>
        /// <returns>List with FamilyBaseMaterial</returns>
        public static List<FamilyBaseMaterial> GetAll(string Filepath)
        {

            // An empty table yields an empty list. A NULL in any column that is read makes its
            // typed getter throw, which ends the call, and the finally still closes the
            // connection.
            List<FamilyBaseMaterial> listofitems = new List<FamilyBaseMaterial>();
            string sqlCommand = "select * from FamilyBaseMaterial";
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand command = new OleDbCommand(sqlCommand, conn);

            conn.Open();
            try
            {
                OleDbDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    FamilyBaseMaterial mat = new FamilyBaseMaterial();

                    mat.ID = dr.GetInt32(dr.GetOrdinal("ID"));
                    mat.Name = dr.GetString(dr.GetOrdinal("Name"));
                    mat.Category = dr.GetString(dr.GetOrdinal("Category"));
                    mat.ImageID = dr.GetInt32(dr.GetOrdinal("ImageID"));
                    mat.DatafileID = dr.GetInt32(dr.GetOrdinal("DatafileID"));
                    mat.MaterialID = dr.GetInt32(dr.GetOrdinal("MaterialID"));
                    mat.FamilyID = dr.GetInt32(dr.GetOrdinal("FamilyID"));


                    listofitems.Add(mat);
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
        /// Initilizes a new FamilyBaseMaterial
        /// </summary>
        /// <param name="Id">FamilyBaseMaterial Id</param>
        /// <param name="Filepath">The file to load the items from</param>
        public FamilyBaseMaterial(int Id, string Filepath)
        {

            // If no row matches, every property stays at its default. With several matches, the
            // last row's values remain. The Filepath argument is never stored in the Filepath
            // property.
            string sqlCommand = "select * from FamilyBaseMaterial where id=" + Id.ToString();
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand command = new OleDbCommand(sqlCommand, conn);

            conn.Open();
            try
            {
                OleDbDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    this.ID = dr.GetInt32(dr.GetOrdinal("ID"));
                    this.Name = dr.GetString(dr.GetOrdinal("Name"));
                    this.Category = dr.GetString(dr.GetOrdinal("Category"));
                    this.ImageID = dr.GetInt32(dr.GetOrdinal("ImageID"));
                    this.DatafileID = dr.GetInt32(dr.GetOrdinal("DatafileID"));
                    this.MaterialID = dr.GetInt32(dr.GetOrdinal("MaterialID"));
                    this.FamilyID = dr.GetInt32(dr.GetOrdinal("FamilyID"));
                }
                dr.Close();
            }
            finally
            {
                conn.Close();
            }
        }



        /// <summary>
        /// Inserts a new FamilyBaseMaterial to the database
        /// </summary>
        public void Insert()
        {

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();
            OleDbCommand command = new OleDbCommand();
            command.Connection = conn;

            StringBuilder sqlCommand = new StringBuilder();
            StringBuilder sqlValues = new StringBuilder();

            sqlCommand.Append("INSERT INTO FamilyBaseMaterial(");
            sqlValues.Append(")VALUES(");

            sqlValues.Append("");

            // Column names and parameters come from the same loop iteration, so they stay aligned
            // whatever order GetProperties returns, and the provider binds the '?' placeholders by
            // position. For this exact class, the 7 properties other than Filepath give 7 columns.
            // A null Name or Category is sent as an empty string.
            foreach (PropertyInfo pi in GetType().GetProperties())
            {
                if (!(pi.Name == "Filepath"))
                {
                    Object o = pi.GetValue(this, null);
                    sqlCommand.Append(pi.Name + ",");
                    sqlValues.Append("?,");
                    if (pi.PropertyType == typeof(string))
                    {
                        command.Parameters.AddWithValue("@" + pi.Name, o ?? string.Empty);
                    }
                    else
                        command.Parameters.AddWithValue("@" + pi.Name, o);
                }
            }
            // Removes the trailing comma from each list. sqlValues already begins with ")VALUES(",
            // so appending it closes the column list, giving "INSERT INTO
            // FamilyBaseMaterial(<seven names>)VALUES(?,?,?,?,?,?,?)".
            sqlValues.Remove(sqlValues.Length - 1, 1);
            sqlCommand.Remove(sqlCommand.Length - 1, 1);

            sqlCommand.Append(sqlValues);
            sqlCommand.Append(")");
            command.CommandText = sqlCommand.ToString();
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying this object's ID and the
                // provider's message. The finally still closes the connection.
                throw new Exception("Error happend in TORNEVAN.Data.FamilyBaseMaterial - FamilyBaseMaterial ID: " + this.ID.ToString() + "\n" + "Error message: " + ex.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        
    }
}
