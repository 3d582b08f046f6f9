/*
 * Holds one article row of an Assortment table in a Jet database file: a base article number and
 * name, plus one column pair per language. Reading Artnr or Realname goes through getTranslation,
 * which finds the column for the selected language by reflection and falls back to the base text.
 * GetAll and the Id constructor load rows through OleDb and parse the numeric columns from
 * strings. Insert writes an instance back as a new row. ConvertToDecimal and decimalseperator
 * bring decimal text into the current culture's form before it is parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace PELRETIX.Data
{
    public class Assortment
    {
        #region Class variables
        /// <summary>
        /// Base-language article number. The Artnr getter uses it only as a fallback, while Insert
        /// writes it directly.
        /// </summary>
        string _artnr;
        string _realname;
        #endregion

        #region Class properties
        /// <summary>
        /// Database file used by Insert. GetAll sets it, but the Id constructor and the copy
        /// constructor do not.
        /// </summary>
        public string Filepath { get; set; }
        public int ID { get; set; }
        public int AnchorID { get; set; }
        public int LanguageID { get; set; }
        public int ParentID { get; set; }
        public string Artnr
        {
            get
            {
                #region Loop translation values for Artnr

                // With a selected language whose Code is "DK", this reads the ArtNrDK property.
                return getTranslation("ArtNr", _artnr);

                #endregion
            }
            set
            {
                _artnr = value;
            }
        }
        public string Letter { get; set; }
        public string Realname
        {
            get
            {
                #region Loop translation values for Realname

                // With a selected language whose Code is "FR", this reads RealnameFR, and the base
                // name when that is empty.
                return getTranslation("Realname", _realname);

                #endregion
            }
            set
            {
                _realname = value;
            }
        }
        public decimal Tfix { get; set; }
        public decimal Tfixmax { get; set; }
        public decimal Tfixmin { get; set; }
        public string ArtNrDK { get; set; }
        public string RealnameDK { get; set; }
        public string ArtNrES { get; set; }
        public string RealnameES { get; set; }
        public string ArtNrIT { get; set; }
        public string RealnameIT { get; set; }
        public string ArtNrFR { get; set; }
        public string RealnameFR { get; set; }
        public string ArtNrDE { get; set; }
        public string RealnameDE { get; set; }
        public string ArtNrNL { get; set; }
        public string RealnameNL { get; set; }
        public string ArtNrPL { get; set; }
        public string RealnamePL { get; set; }
        #endregion

        // Falls back to the default value if the translation value is missing or empty
        string getTranslation(string propertyName, string defaultValue)
        {
            // Language ID 1 is the language stored in the base columns, so its text is returned
            // without a lookup.
            if (Helper.Helper.selectedLanguage.ID == 1)
            {
                return defaultValue;
            }

            string str;

            // get the value of the property for the selected language
            try
            {
                // The property name is the prefix joined with the language Code, and GetProperty
                // matches case-sensitively. "ArtNr" + "DK" finds ArtNrDK, but a code in other
                // letter case finds nothing.
                str = GetType().GetProperty(propertyName + Helper.Helper.selectedLanguage.Code).GetValue(this, null).ToString();
            }
            catch
            {
                //no values available, return the default value
                return defaultValue;
            }

            // A translation that is null or empty never hides the base text.
            if (string.IsNullOrEmpty(str))
            {
                // if return value is empty, return default value 
                return defaultValue;

            }
            else
            {
                return str;
            }
        }

        #region Constructor
        public Assortment() { }
        /// <summary>
        /// Artnr and Realname are read through their getters. The copy therefore stores the texts
        /// shown under the language selected at copy time as its base texts, not necessarily ass's
        /// stored ones. Filepath is not copied.
        /// </summary>
        public Assortment(Assortment ass)
        {
            this.AnchorID = ass.AnchorID;
            this.Artnr = ass.Artnr;
            this.Letter = ass.Letter;
            this.Realname = ass.Realname;
            this.Tfix = ass.Tfix;
            this.Tfixmax = ass.Tfixmax;
            this.Tfixmin = ass.Tfixmin;
            this.LanguageID = ass.LanguageID;
            this.ParentID = ass.ParentID;
            this.ID = ass.ID;
            this.RealnameDK = ass.RealnameDK;
            this.ArtNrDK = ass.ArtNrDK;
            this.RealnameES = ass.RealnameES;
            this.ArtNrES = ass.ArtNrES;
            this.RealnameIT = ass.RealnameIT;
            this.ArtNrIT = ass.ArtNrIT;
            this.RealnameFR = ass.RealnameFR;
            this.ArtNrFR = ass.ArtNrFR;
            this.RealnameDE = ass.RealnameDE;
            this.ArtNrDE = ass.ArtNrDE;
            this.RealnameNL = ass.RealnameNL;
            this.ArtNrNL = ass.ArtNrNL;
            this.RealnamePL = ass.RealnamePL;
            this.ArtNrPL = ass.ArtNrPL;
        }
        #endregion

        #region Decimal.Parse helpers
        public static decimal ConvertToDecimal(string o)
        {
            // Null or empty text gives 0 instead of an exception.
            if (string.IsNullOrEmpty(o))
            {
                return 0;
            }

            decimal dOut = 0;
            o.Contains(",");
            o.Contains(".");
            // Both marks become a comma, and then every comma becomes the culture's separator, so
            // "2.5" and "2,5" parse alike. Under a "." culture, "2.5" → "2,5" → "2.5" → 2.5. A
            // failed parse also gives 0, so 0 cannot be told apart from bad input.
            o = o.Replace(".", ",");
            if (decimal.TryParse(o.Replace(",", decimalseperator()), out dOut))
            {
                return dOut;
            }
            else
            {
                return 0;
            }
        }
        public static string decimalseperator()
        {
            string s = ",";
            // Formats 1.2 with the current culture and looks for ".". Every culture that uses some
            // other mark gets ",".
            if (1.2.ToString().Contains("."))
            {
                s = ".";
            }

            return s;
        }
        #endregion

        /// <summary>
        /// Loads only the base-language rows (languageid '1'); translations come from the
        /// per-language columns on the same row. Letter and the NL and PL columns are read as well.
        /// </summary>
        public static List<Assortment> GetAll(string Filepath)
        {
            List<CommonData.Language> all = new List<CommonData.Language>();
            all = CommonData.Language.GetAll(Helper.Helper.MUunpackDirectory);
            List<Assortment> assortments = new List<Assortment>();
            // The language id is compared as the text '1', so rows in other languages are not
            // loaded as items of their own.
            string commandstring = "select * from Assortment where languageid='1'";
            OleDbConnection oleDbCon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand oleDbCmd = new OleDbCommand(commandstring, oleDbCon);
            // The connection is opened before the try, so if Open fails it throws without reaching
            // the finally.
            oleDbCon.Open();
            try
            {
                // Every column is read with GetString, so each must be text and non-null.
                // int.Parse throws on text that is not a whole number. Either failure ends the
                // loop and propagates after the finally closes the connection.
                OleDbDataReader oleDbReader = oleDbCmd.ExecuteReader();
                // execute the reader
                while (oleDbReader.Read())
                {
                    // handle the data
                    Assortment ass = new Assortment();
                    // Kept so that Insert on a loaded item writes to the same file.
                    ass.Filepath = Filepath;
                    ass.AnchorID = int.Parse(oleDbReader.GetString(oleDbReader.GetOrdinal("AnchorID")));
                    // Goes through the setter into _artnr, so the raw base text is kept and
                    // translation happens only on read.
                    ass.Artnr = oleDbReader.GetString(oleDbReader.GetOrdinal("artnr"));
                    ass.Realname = oleDbReader.GetString(oleDbReader.GetOrdinal("realname"));
                    ass.Tfix = ConvertToDecimal(oleDbReader.GetString(oleDbReader.GetOrdinal("tfix")));
                    ass.Tfixmax = ConvertToDecimal(oleDbReader.GetString(oleDbReader.GetOrdinal("tfixmax")));
                    ass.Tfixmin = ConvertToDecimal(oleDbReader.GetString(oleDbReader.GetOrdinal("tfixmin")));
                    ass.LanguageID = int.Parse(oleDbReader.GetString(oleDbReader.GetOrdinal("LanguageID")));
                    ass.ParentID = int.Parse(oleDbReader.GetString(oleDbReader.GetOrdinal("ParentID")));
                    ass.ID = int.Parse(oleDbReader.GetString(oleDbReader.GetOrdinal("ID")));
                    ass.ArtNrDK = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrDK"));
                    ass.RealnameDK = oleDbReader.GetString(oleDbReader.GetOrdinal("realnameDK"));
                    ass.ArtNrES = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrES"));
                    ass.RealnameES = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamees"));
                    ass.ArtNrIT = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrit"));
                    ass.RealnameIT = oleDbReader.GetString(oleDbReader.GetOrdinal("realnameit"));
                    ass.ArtNrFR = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrfr"));
                    ass.RealnameFR = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamefr"));
                    ass.ArtNrDE = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrde"));
                    ass.RealnameDE = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamede"));
                    ass.ArtNrNL = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrnl"));
                    ass.RealnameNL = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamenl"));
                    ass.ArtNrPL = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrpl"));
                    ass.RealnamePL = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamepl"));
                    ass.Letter = oleDbReader.GetString(oleDbReader.GetOrdinal("letter"));

                    assortments.Add(ass);
                }

                oleDbReader.Close();
            }
            finally
            {
                oleDbCon.Close();
            }

            return assortments;
        }

        /// <summary>
        /// The parameter named Filepath hides the property, so the property stays null here and
        /// must be set before Insert. If no row matches, every property keeps its default. If
        /// several rows match, the last one read wins.
        /// </summary>
        public Assortment(int Id, string Filepath)
        {
            // Unlike GetAll, this query does not filter by language id and takes whichever rows
            // carry this id.
            string commandstring = "select * from Assortment where id=" + Id;
            OleDbConnection oleDbCon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand oleDbCmd = new OleDbCommand(commandstring, oleDbCon);
            oleDbCon.Open();
            try
            {
                OleDbDataReader oleDbReader = oleDbCmd.ExecuteReader();
                // execute the reader
                while (oleDbReader.Read())
                {
                    // handle the data
                    AnchorID = int.Parse(oleDbReader.GetString(oleDbReader.GetOrdinal("AnchorID")));
                    // Assigned through the setter, so _artnr receives the stored base text.
                    Artnr = oleDbReader.GetString(oleDbReader.GetOrdinal("artnr"));
                    Letter = oleDbReader.GetString(oleDbReader.GetOrdinal("letter"));
                    Realname = oleDbReader.GetString(oleDbReader.GetOrdinal("realname"));
                    // Tfix goes through ConvertToDecimal, which accepts either decimal mark.
                    Tfix = ConvertToDecimal(oleDbReader.GetString(oleDbReader.GetOrdinal("tfix")));
                    Tfixmax = ConvertToDecimal(oleDbReader.GetString(oleDbReader.GetOrdinal("tfixmax")));
                    Tfixmin = ConvertToDecimal(oleDbReader.GetString(oleDbReader.GetOrdinal("tfixmin")));
                    LanguageID = int.Parse(oleDbReader.GetString(oleDbReader.GetOrdinal("LanguageID")));
                    ParentID = int.Parse(oleDbReader.GetString(oleDbReader.GetOrdinal("ParentID")));
                    ID = int.Parse(oleDbReader.GetString(oleDbReader.GetOrdinal("ID")));
                    ArtNrDK = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrdk"));
                    RealnameDK = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamedk"));
                    ArtNrES = oleDbReader.GetString(oleDbReader.GetOrdinal("artnres"));
                    RealnameES = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamees"));
                    ArtNrFR = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrfr"));
                    RealnameFR = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamefr"));
                    ArtNrIT = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrit"));
                    RealnameIT = oleDbReader.GetString(oleDbReader.GetOrdinal("realnameit"));
                    ArtNrDE = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrde"));
                    RealnameDE = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamede"));
                    ArtNrNL = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrnl"));
                    RealnameNL = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamenl"));
                    ArtNrPL = oleDbReader.GetString(oleDbReader.GetOrdinal("artnrpl"));
                    RealnamePL = oleDbReader.GetString(oleDbReader.GetOrdinal("realnamepl"));
                }

                oleDbReader.Close();
            }
            finally
            {
                oleDbCon.Close();
            }
        }

        /// <summary>
        /// Writes this entry as a new row using Filepath, which must already be set. The base
        /// columns take the stored base texts of Artnr and Realname, whatever language is selected.
        /// </summary>
        public void Insert()
        {
            // Uses the Filepath property, which has to be set first on objects made by the Id
            // constructor or the copy constructor.
            OleDbConnection oleDbCon = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + Filepath + ";Persist Security Info=False");
            oleDbCon.Open();
            OleDbCommand insertQuery = new OleDbCommand();
            insertQuery.Connection = oleDbCon;
            insertQuery.CommandText = "INSERT INTO assortment (ID,AnchorID,LanguageID,ParentID,artnr,letter,realname,tfix,tfixmax,tfixmin,artnrdk,realnamedk,artnres,realnamees,artnrfr,realnamefr,artnrit,realnameit,artnrde,realnamede,artnrnl,realnamenl,artnrpl,realnamepl) VALUES(@ID,@AnchorID,@LanguageID,@ParentID,@artnr,@letter,@realname,@tfix,@tfixmax,@tfixmin,@artnrdk,@realnamedk,@artnres,@realnamees,@artnrfr,@realnamefr,@artnrit,@realnameit,@artnrde,@realnamede,@artnrnl,@realnamenl,@artnrpl,@realnamepl)";
            // The second argument to AddWithValue is the DbType value itself, passed as the first
            // value and replaced at once through .Value. OleDb binds parameters by position, so
            // the order of these Add calls must match the order of the VALUES list.
            insertQuery.Parameters.AddWithValue("@ID", System.Data.DbType.Int64).Value = ID;
            insertQuery.Parameters.AddWithValue("@AnchorID", System.Data.DbType.Int64).Value = AnchorID;
            insertQuery.Parameters.AddWithValue("@LanguageID", System.Data.DbType.Int64).Value = LanguageID;
            insertQuery.Parameters.AddWithValue("@ParentID", System.Data.DbType.Int64).Value = ParentID;
            insertQuery.Parameters.AddWithValue("@artnr", System.Data.DbType.String).Value = _artnr;
            insertQuery.Parameters.AddWithValue("@letter", System.Data.DbType.String).Value = Letter;
            insertQuery.Parameters.AddWithValue("@realname", System.Data.DbType.String).Value = _realname;
            // Tfix, Tfixmax and Tfixmin are decimals, so the parameter values are decimal values
            // whatever DbType appears in the call.
            insertQuery.Parameters.AddWithValue("@tfix", System.Data.DbType.Int64).Value = Tfix;
            insertQuery.Parameters.AddWithValue("@tfixmax", System.Data.DbType.Int64).Value = Tfixmax;
            insertQuery.Parameters.AddWithValue("@tfixmin", System.Data.DbType.Int64).Value = Tfixmin;
            insertQuery.Parameters.AddWithValue("@artnrdk", System.Data.DbType.String).Value = ArtNrDK;
            insertQuery.Parameters.AddWithValue("@realnamedk", System.Data.DbType.String).Value = RealnameDK;
            insertQuery.Parameters.AddWithValue("@artnres", System.Data.DbType.String).Value = ArtNrES;
            insertQuery.Parameters.AddWithValue("@realnamees", System.Data.DbType.String).Value = RealnameES;
            insertQuery.Parameters.AddWithValue("@artnrfr", System.Data.DbType.String).Value = ArtNrFR;
            insertQuery.Parameters.AddWithValue("@realnamefr", System.Data.DbType.String).Value = RealnameFR;
            insertQuery.Parameters.AddWithValue("@artnrit", System.Data.DbType.String).Value = ArtNrIT;
            insertQuery.Parameters.AddWithValue("@realnameit", System.Data.DbType.String).Value = RealnameIT;
            insertQuery.Parameters.AddWithValue("@artnrde", System.Data.DbType.String).Value = ArtNrDE;
            insertQuery.Parameters.AddWithValue("@realnamede", System.Data.DbType.String).Value = RealnameDE;
            insertQuery.Parameters.AddWithValue("@artnrnl", System.Data.DbType.String).Value = ArtNrNL;
            insertQuery.Parameters.AddWithValue("@realnamenl", System.Data.DbType.String).Value = RealnameNL;
            insertQuery.Parameters.AddWithValue("@artnrpl", System.Data.DbType.String).Value = ArtNrPL;
            insertQuery.Parameters.AddWithValue("@realnamepl", System.Data.DbType.String).Value = RealnamePL;
            insertQuery.ExecuteNonQuery();
            oleDbCon.Close();
        }
    }
}
