/*
 * Maps rows of the AnchorBaseMaterial table in a Jet database file to objects, and writes objects
 * back as new rows. GetAll reads every row into a list, the Id constructor loads one row into the
 * new object, and Insert builds an INSERT from the object's public properties through reflection.
 * Each of these opens its own OLE DB connection from a file path and closes it before returning,
 * so no connection is shared between calls. The fire values are read only when the row's
 * FireEnable column is true, and FireApproved is stored under that column name in both directions.
 * ConvertToDecimal and decimalseperator are static helpers that turn text written with either
 * separator into a Decimal.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Text;
using System.Reflection;

namespace PELRETIX.Data
{
    public class AnchorBaseMaterial
    {
        /// <summary>
        /// Database file path used only by Insert. Insert skips it when building columns, and
        /// neither GetAll nor the Id constructor sets it, so callers must assign it before calling
        /// Insert.
        /// </summary>
        public string Filepath { get; set; }
        #region Properties
        public Int32 ID { get; set; }
        public String Name { get; set; }
        public Boolean Enable { get; set; }
        public String Category { get; set; }
        public Int32 ImageID { get; set; }
        public Int32 FamilyID { get; set; }
        public Int32 DatafileID { get; set; }

        public Int32 AnchorID { get; set; }
        public Int32 MaterialID { get; set; }
        public Decimal Hmin { get; set; }
        public Decimal Cmin { get; set; }
        public Decimal Smin1ag { get; set; }
        public Decimal Smin2ag { get; set; }
        public Decimal Smin1fe { get; set; }
        public Decimal Smin2fe { get; set; }
        public Decimal Smin { get; set; }
        public Decimal SminAg { get; set; }
        public Decimal PssScr { get; set; }
        public Decimal PssCcr { get; set; }
        public Boolean FireApproved { get; set; }
        public Double Fire_Scrfi { get; set; }
        public Double Fire_Ccrfi { get; set; }
        public Double Fire_Smin { get; set; }
        public Double Fire_Cmin { get; set; }
        public Double Fire_GammaMfi { get; set; }
        public Double Fire_Gammainst { get; set; }
        #endregion
        #region Standalone functions
        public AnchorBaseMaterial() { }
        /// <summary>
        /// Copies every data property from mat one by one, but not Filepath, so the copy needs its
        /// own Filepath before Insert. A null mat throws NullReferenceException at the first read.
        /// </summary>
        public AnchorBaseMaterial(AnchorBaseMaterial mat)
        {
            this.ID = mat.ID;
            this.Name = mat.Name;
            this.Enable = mat.Enable;
            this.Category = mat.Category;
            this.ImageID = mat.ImageID;
            this.FamilyID = mat.FamilyID;
            this.DatafileID = mat.DatafileID;
            this.AnchorID = mat.AnchorID;
            this.MaterialID = mat.MaterialID;
            this.Hmin = mat.Hmin;
            this.Cmin = mat.Cmin;
            this.Smin1ag = mat.Smin1ag;
            this.Smin2ag = mat.Smin2ag;
            this.Smin1fe = mat.Smin1fe;
            this.Smin2fe = mat.Smin2fe;
            this.Smin = mat.Smin;
            this.SminAg = mat.SminAg;
            this.PssScr = mat.PssScr;
            this.PssCcr = mat.PssCcr;
            this.FireApproved = mat.FireApproved;
            this.Fire_Scrfi = mat.Fire_Scrfi;
            this.Fire_Ccrfi = mat.Fire_Ccrfi;
            this.Fire_Smin = mat.Fire_Smin;
            this.Fire_Cmin = mat.Fire_Cmin;
            this.Fire_GammaMfi = mat.Fire_GammaMfi;
            this.Fire_Gammainst = mat.Fire_Gammainst;
        }

        #endregion
        #region Standalone functions

        //Convert to decimal
        public static Decimal ConvertToDecimal(String o)
        {
            // Null or empty text yields zero rather than an error, and so does any text that fails
            // to parse below.
            if (String.IsNullOrEmpty(o)) return Decimal.Zero;

            Decimal madexc = 0;

            // Both separators are first folded to a comma, and then the comma is swapped for the
            // culture's separator. So "2.5" and "2,5" both give 2.5: on a culture that writes 1.2
            // as "1.2" the text becomes "2.5", otherwise it stays "2,5".
            o = o.Replace(".", ",");

            if (Decimal.TryParse(o.Replace(",", decimalseperator()), out madexc)) return madexc;

            return Decimal.Zero;

        }

        /// <summary>
        /// Formats the double 1.2 with the current culture and returns "." if the result contains a
        /// dot; every other culture gets ",".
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

        public static List<AnchorBaseMaterial> GetAll(String Filepath)
        {
            List<AnchorBaseMaterial> MyData = new List<AnchorBaseMaterial>();
            String SQL = "select * from AnchorBaseMaterial";
            // The path is concatenated straight into a Jet 4.0 connection string. The connection
            // is opened before the try, so if Open throws, the exception reaches the caller
            // directly with nothing left to close.
            OleDbConnection Conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                 Filepath + ";Persist Security Info=False");
            OleDbCommand myCommand = new OleDbCommand(SQL, Conn);
            Conn.Open();

            try
            {
                OleDbDataReader myReader = myCommand.ExecuteReader();

                // Builds one object per row, in the order the reader returns them, and an empty
                // table gives an empty list. GetOrdinal finds each column by name, so column order
                // in the table does not matter, but a missing column throws
                // IndexOutOfRangeException.
                while (myReader.Read())
                {
                    AnchorBaseMaterial TempData = new AnchorBaseMaterial();
                    TempData.ID = myReader.GetInt32(myReader.GetOrdinal("ID"));
                    TempData.Name = myReader.GetString(myReader.GetOrdinal("Name"));
                    TempData.Enable = myReader.GetBoolean(myReader.GetOrdinal("Enable"));
                    TempData.Category = myReader.GetString(myReader.GetOrdinal("Category"));
                    TempData.ImageID = myReader.GetInt32(myReader.GetOrdinal("ImageID"));
                    TempData.FamilyID = myReader.GetInt32(myReader.GetOrdinal("FamilyID"));
                    TempData.DatafileID = myReader.GetInt32(myReader.GetOrdinal("DatafileID"));
                    TempData.AnchorID = myReader.GetInt32(myReader.GetOrdinal("AnchorID"));
                    TempData.MaterialID = myReader.GetInt32(myReader.GetOrdinal("MaterialID"));
                    TempData.Hmin = myReader.GetDecimal(myReader.GetOrdinal("Hmin"));
                    TempData.Cmin = myReader.GetDecimal(myReader.GetOrdinal("Cmin"));
                    TempData.Smin1ag = myReader.GetDecimal(myReader.GetOrdinal("Smin1ag"));
                    TempData.Smin2ag = myReader.GetDecimal(myReader.GetOrdinal("Smin2ag"));
                    TempData.Smin1fe = myReader.GetDecimal(myReader.GetOrdinal("Smin1fe"));
                    TempData.Smin2fe = myReader.GetDecimal(myReader.GetOrdinal("Smin2fe"));
                    TempData.Smin = myReader.GetDecimal(myReader.GetOrdinal("Smin"));
                    TempData.SminAg = myReader.GetDecimal(myReader.GetOrdinal("SminAg"));
                    TempData.PssScr = myReader.GetDecimal(myReader.GetOrdinal("PssScr"));
                    TempData.PssCcr = myReader.GetDecimal(myReader.GetOrdinal("PssCcr"));
                    TempData.FireApproved = myReader.GetBoolean(myReader.GetOrdinal("FireEnable"));
                    // Fire columns are only read when FireEnable is true; otherwise the six Fire_
                    // properties keep their default 0. They are read as decimals and converted to
                    // Double here.
                    if (TempData.FireApproved)
                    {
                        TempData.Fire_Scrfi = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Scrfi"));
                        TempData.Fire_Ccrfi = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Ccrfi"));
                        TempData.Fire_Smin = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Smin"));
                        TempData.Fire_Cmin = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Cmin"));
                        TempData.Fire_GammaMfi = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_GammaMfi"));
                        TempData.Fire_Gammainst = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Gammainst"));
                    }
                    MyData.Add(TempData);
                }
                myReader.Close();
            }
            finally
            {
                // Runs even if reading throws, so the connection is released; the reader is closed
                // before this only on the normal path.
                Conn.Close();
            }


            return MyData;

        }


        /// <summary>
        /// Loads the row whose id equals Id, e.g. Id 42 builds "select * from AnchorBaseMaterial
        /// where id=42". If no row matches, all properties stay at their defaults and no error is
        /// raised; if several matched, the last one read would win. The Filepath argument is used
        /// only for the connection and is not stored in the Filepath property.
        /// </summary>
        public AnchorBaseMaterial(Int32 Id, String Filepath)
        {
            String SQL = "select * from AnchorBaseMaterial where id=" + Id.ToString();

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
                    this.Enable = myReader.GetBoolean(myReader.GetOrdinal("Enable"));
                    this.Category = myReader.GetString(myReader.GetOrdinal("Category"));
                    this.ImageID = myReader.GetInt32(myReader.GetOrdinal("ImageID"));
                    this.FamilyID = myReader.GetInt32(myReader.GetOrdinal("FamilyID"));
                    this.DatafileID = myReader.GetInt32(myReader.GetOrdinal("DatafileID"));
                    this.AnchorID = myReader.GetInt32(myReader.GetOrdinal("AnchorID"));
                    this.MaterialID = myReader.GetInt32(myReader.GetOrdinal("MaterialID"));
                    this.Hmin = myReader.GetDecimal(myReader.GetOrdinal("Hmin"));
                    this.Cmin = myReader.GetDecimal(myReader.GetOrdinal("Cmin"));
                    this.Smin1ag = myReader.GetDecimal(myReader.GetOrdinal("Smin1ag"));
                    this.Smin2ag = myReader.GetDecimal(myReader.GetOrdinal("Smin2ag"));
                    this.Smin1fe = myReader.GetDecimal(myReader.GetOrdinal("Smin1fe"));
                    this.Smin2fe = myReader.GetDecimal(myReader.GetOrdinal("Smin2fe"));
                    this.Smin = myReader.GetDecimal(myReader.GetOrdinal("Smin"));
                    this.SminAg = myReader.GetDecimal(myReader.GetOrdinal("SminAg"));
                    this.PssScr = myReader.GetDecimal(myReader.GetOrdinal("PssScr"));
                    this.PssCcr = myReader.GetDecimal(myReader.GetOrdinal("PssCcr"));
                    this.FireApproved = myReader.GetBoolean(myReader.GetOrdinal("FireEnable"));
                    if (this.FireApproved)
                    {
                        this.Fire_Scrfi = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Scrfi"));
                        this.Fire_Ccrfi = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Ccrfi"));
                        this.Fire_Smin = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Smin"));
                        this.Fire_Cmin = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Cmin"));
                        this.Fire_GammaMfi = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_GammaMfi"));
                        this.Fire_Gammainst = (Double)myReader.GetDecimal(myReader.GetOrdinal("Fire_Gammainst"));
                    }
                }
                myReader.Close();
            }
            finally
            {
                Conn.Close();
            }

        }

        /// <summary>
        /// Every public property except Filepath becomes a column named after the property,
        /// including the Fire_ values; FireApproved is stored in the column FireEnable. Filepath must be set before calling.
        /// </summary>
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

            // The column list and the placeholder list are built side by side in two builders and
            // joined at the end, e.g. "INSERT INTO
            // AnchorBaseMaterial(ID,Name,...)VALUES(?,?,...)".
            myStringBuilder.Append("INSERT INTO AnchorBaseMaterial(");
            myStringBuilder2.Append(")VALUES(");
            myStringBuilder2.Append(""); ;

            //Insert values
            //Cycle all properties
            foreach (PropertyInfo pi in this.GetType().GetProperties())
            {
                if (pi.Name != "Filepath")
                {
                    object x = pi.GetValue(this, null);
                    myStringBuilder.Append((pi.Name == "FireApproved" ? "FireEnable" : pi.Name) + ",");

                    myStringBuilder2.Append("?,");
                    // OLE DB matches ? placeholders by position, not by name, so each parameter is
                    // added in the same iteration as its column. A null value, such as an unset
                    // Name or Category, is sent as an empty string.
                    myCommand.Parameters.AddWithValue(pi.Name, x ?? String.Empty);
                }
            }

            // Drops the trailing comma the loop leaves on each list.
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
                // Any database error is rethrown as a plain Exception carrying this ID and the
                // original message. The original exception is not attached as the inner exception.
                throw new Exception("Error happend in TORNEVAN.Data.AnchorBaseMaterial - AnchorBaseMaterial " + "ID: " + this.ID + "\nError message: " + e.Message);
            }
            finally
            {
                Conn.Close();
            }
        }
        #endregion
    }
}
