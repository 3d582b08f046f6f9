/*
 * Reads and writes rows of the datafile table in the Jet database file named by Filepath: a name,
 * several image IDs, three temperature values and DryWetFlood. Filepath ties the class together,
 * because Insert, Load and each GetAll… helper open the file it names, so it must be set first.
 * Load and Insert each open and close their own connection. The GetAll… methods pass the path on
 * to the static GetAll of the matching class.
 */
using Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.OleDb;
using System.Data;


namespace PELRETIX.Data
{
    public class Datafile
    {
        /// <summary>
        /// Same check as in AnchorBulk_Strenght: returns "." when the current culture formats 1.2
        /// with a dot, and "," otherwise.
        /// </summary>
        public static string decimalseperator()
        {
            string sep = ",";
            if (1.2.ToString().Contains("."))
                sep = ".";
            return sep;
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public int SplashID { get; set; }
        public int LogoID { get; set; }
        public int PrintLogoID { get; set; }
        public int IntroID { get; set; }        
        public string Filepath { get; set; }

        public double TempService { get; set; }
        public double TempShort { get; set; }
        public double TempLong { get; set; }

        public int DryWetFlood { get; set; }


        public void Insert()
        {

 
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();
            OleDbCommand command = new OleDbCommand();
            command.Connection = conn;
            // The OLE DB provider ignores the '@' names and binds parameters in the order they are
            // added. The AddWithValue calls below must therefore keep the order of the VALUES
            // list, and for the same reason the different letter case of names such as
            // "@printlogoid" has no effect.
            command.CommandText = "INSERT INTO datafile (ID,Name,PrintLogoID,SplashID,IntroID,LogoID,TempLong,TempService,TempShort,DryWetFlood) VALUES(@ID,@Name,@PrintLogoID,@SplashID,@IntroID,@LogoID,@TempLong,@TempService,@TempShort,@DryWetFlood)";
            command.Parameters.AddWithValue("@ID", this.ID);
            command.Parameters.AddWithValue("@Name", this.Name);
            command.Parameters.AddWithValue("@printlogoid", this.PrintLogoID);
            command.Parameters.AddWithValue("@splashid", this.SplashID);
            command.Parameters.AddWithValue("@introid", this.IntroID);
            command.Parameters.AddWithValue("@logoid", this.LogoID);
            command.Parameters.AddWithValue("@TempLong", this.TempLong);
            command.Parameters.AddWithValue("@TempService", this.TempService);
            command.Parameters.AddWithValue("@TempShort", this.TempShort);
            command.Parameters.AddWithValue("@DryWetFlood", this.DryWetFlood);
            command.ExecuteNonQuery();
            conn.Close();
        }

        public List<Family> families = new List<Family>();

        public List<Family> GetAllFamilies()
        {
            // Each call reads from the file Filepath names at that moment. The result is returned,
            // not stored in the families field.
            return Family.GetAll(this.Filepath);
        }

        public List<Assortment> GetAllAssortments()
        {
            return Assortment.GetAll(this.Filepath);
        }

        public List<Anchor> GetAllAnchors()
        {
            return Anchor.GetAll(this.Filepath);
        }

       
        public List<Temperature> GetAllTemperatures()
        {
            return Temperature.GetAll(this.Filepath);
        }

        public Family family = new Family();
        public void Load()
        {
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();
            OleDbCommand command = new OleDbCommand("select * from datafile", conn);
            OleDbDataReader dr = command.ExecuteReader();
            // Every row of the datafile table is read and overwrites the properties, so the last
            // row wins. An empty table leaves the previous values untouched.
            while (dr.Read())
            {

                this.ID = dr.GetInt32(dr.GetOrdinal("id"));
                this.Name = dr.GetString(dr.GetOrdinal("name"));
                // These four ID columns are read as text and parsed with Int32.Parse, so each must
                // hold integer text. A NULL or empty value throws.
                this.PrintLogoID = Int32.Parse(dr.GetString(dr.GetOrdinal("printlogoid")));
                this.SplashID = Int32.Parse(dr.GetString(dr.GetOrdinal("splashid")));
                this.IntroID = Int32.Parse(dr.GetString(dr.GetOrdinal("introid")));
                this.LogoID = Int32.Parse(dr.GetString(dr.GetOrdinal("logoid")));
                // The optional values are reset to 0 first, so a blank column in this row does not
                // keep a value from an earlier row.
                this.TempShort = 0;
                this.TempService = 0;
                this.TempLong = 0;
                this.DryWetFlood = 0;
                // GetValue returns DBNull for NULL, and DBNull's text is empty, so both NULL and
                // empty text leave 0. Any other text is parsed with the current culture, so "20"
                // gives 20.0.
                if (!string.IsNullOrEmpty(dr.GetValue(dr.GetOrdinal("TempLong"))?.ToString() ?? ""))
                    this.TempLong = double.Parse(dr.GetString(dr.GetOrdinal("TempLong")));
                if (!string.IsNullOrEmpty(dr.GetValue(dr.GetOrdinal("TempService"))?.ToString() ?? ""))
                    this.TempService = double.Parse(dr.GetString(dr.GetOrdinal("TempService")));
                if (!string.IsNullOrEmpty(dr.GetValue(dr.GetOrdinal("TempShort"))?.ToString() ?? ""))
                    this.TempShort = double.Parse(dr.GetString(dr.GetOrdinal("TempShort")));
                if (!string.IsNullOrEmpty(dr.GetValue(dr.GetOrdinal("DryWetFlood"))?.ToString() ?? ""))
                    this.DryWetFlood = int.Parse(dr.GetString(dr.GetOrdinal("DryWetFlood"))); 
            }
            dr.Close();
            command.Dispose();
            conn.Close();

        }
    }
}
