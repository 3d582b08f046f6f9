/*
 * Maps rows of the BaseMaterial table in a Jet database file to objects holding an ID, name,
 * category and two linked IDs, and inserts objects back as rows. GetAll fills a list and the Id
 * constructor fills one object. Insert builds its statement from the public properties through
 * reflection. Each of these opens and closes its own connection from a file path.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;
using System.Reflection;

namespace PELRETIX.Data
{
    public class BaseMaterial
    {
        #region Properties

        /// <summary>
        /// Needed only by Insert and left out of the inserted columns; the loading constructors do
        /// not set it.
        /// </summary>
        public string Filepath { get; set; }
        public Int32 ID { get; set; }
        public String Name { get; set; }
        public String Category { get; set; }
        public Int32 ImageID { get; set; }
        public Int32 DatafileID { get; set; }
        #endregion
        #region Standalone functions
        public BaseMaterial() { }
        /// <summary>
        /// Copies the five data properties but not Filepath.
        /// </summary>
        public BaseMaterial(BaseMaterial mat)
        {
            this.ID = mat.ID;
            this.Name = mat.Name;
            this.Category = mat.Category;
            this.ImageID = mat.ImageID;
            this.DatafileID = mat.DatafileID;
        }
        /// <summary>
        /// Null, empty or unparsable text gives zero. "3.75" and "3,75" both give 3.75 whatever the
        /// current culture, because both separators are mapped to the one decimalseperator returns.
        /// </summary>
        public static Decimal ConvertToDecimal(String o)
        {
            if (String.IsNullOrEmpty(o)) return Decimal.Zero;

            Decimal madexc = 0;

            o = o.Replace(".", ",");

            if (Decimal.TryParse(o.Replace(",", decimalseperator()), out madexc)) return madexc;

            return Decimal.Zero;

        }

        public static String decimalseperator()
        {
            String deci = ",";
            if (1.2.ToString().Contains("."))
            {
                deci = ".";
            }
            return deci;
        }

        public static List<BaseMaterial> GetAll(String Filepath)
        {
            List<BaseMaterial> MyData = new List<BaseMaterial>();
            String SQL = "select * from BaseMaterial";
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                 Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(SQL, Conn);
            Conn.Open();

            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();

                // Each row becomes one BaseMaterial. A database null in Name or Category makes
                // GetString throw, which aborts the whole read once the finally has closed the
                // connection.
                while (myReader.Read())
                {
                    BaseMaterial TempData = new BaseMaterial();
                    TempData.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    TempData.Name = myReader.GetString(myReader.GetOrdinal("Name"));
                    TempData.Category = myReader.GetString(myReader.GetOrdinal("Category"));
                    TempData.ImageID = myReader.GetInt32(myReader.GetOrdinal("ImageID"));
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
        /// If no row has this id, the object keeps its default values (ID 0, null Name) and no
        /// error is raised. The Filepath argument is not copied into the Filepath property.
        /// </summary>
        public BaseMaterial(Int32 Id, String Filepath)
        {
            String SQL = "select * from BaseMaterial where id=" + Id.ToString();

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
                    this.Name = myReader.GetString(myReader.GetOrdinal("Name"));
                    this.Category = myReader.GetString(myReader.GetOrdinal("Category"));
                    this.ImageID = myReader.GetInt32(myReader.GetOrdinal("ImageID"));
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
            // BaseMaterial(ID,Name,Category,ImageID,DatafileID)VALUES(?,?,?,?,?)". Adding a public
            // property to the class adds a column to the insert, so the table must have a matching
            // column.
            myStringBuilder.Append("INSERT INTO BaseMaterial(");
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
                    // Placeholders are positional, so each column and its value are appended
                    // together in one pass. A null string goes in as an empty string.
                    myCommand.Parameters.AddWithValue(pi.Name, x ?? String.Empty);
                }
            }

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
                // Wraps any failure in a new Exception naming the ID; the finally still closes the
                // connection.
                throw new Exception("Error happend in TORNEVAN.Data.BaseMaterial - BaseMaterial " + "ID: " + this.ID + "\nError message: " + e.Message);
            }
            finally
            {
                Conn.Close();
            }
        }
        #endregion
    }
}
