/*
 * Maps rows of the Family, Language and LanguageText tables in a Jet database file to plain
 * objects and writes them back, opening each connection through OleDb with the file path in the
 * connection string. Family objects are filled column by column from a reader, either one row by
 * ID in the constructor or all rows in GetAll. Family.Insert writes an object back by reflecting
 * over its public properties, so the property names must match the table's column names. Three
 * Family properties return a translation picked by reflection from the language currently selected
 * in PELRETIX.Helper.Helper. LanguageText can also write in bulk: Open prepares one insert
 * command, Insert runs it once per row after the object's values are set, and Close ends the
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;

namespace PELRETIX.Data
{
    /// <summary>
    /// One row of the Family table. Its public properties mirror the table's columns one to one for
    /// Insert, while the public fields hold related objects that this class never stores.
    /// </summary>
    public class Family
    {
        /// <summary>
        /// This is a public field, not a property, so Insert leaves it out.
        /// </summary>
        public CalcData calcOutputData;

        /// <summary>
        /// Path of the database file Insert connects to. It is the one public property Insert
        /// skips, so it is never written as a column. GetAll sets it on each row it returns, while
        /// the (Id, Filepath) constructor leaves it unset.
        /// </summary>
        public string Filepath { get; set; }
        /// <summary>
        /// Insert writes Divation and YesNo as columns like every other public property, but
        /// neither the constructor nor GetAll reads them, so on loaded objects they stay at 0 and
        /// false.
        /// </summary>
        public decimal Divation { get; set; }
        public bool YesNo { get; set; }

        /// <summary>
        /// The backing field holds the text as loaded or assigned. The getter may substitute a
        /// translation, so code that needs the stored value has to read this field.
        /// </summary>
        private string _approval;
        /// <summary>
        /// Setting stores the value as given. Reading passes it to getTranslation with the key
        /// "Approval", so with language Code "FR" the getter returns ApprovalFR whenever that is
        /// non-empty.
        /// </summary>
        public string Approval { get { return getTranslation("Approval", _approval); } set { _approval = value; } }
        private string _type;
        public string Type { get { return getTranslation("Type", _type); } set { _type = value; } }
        private string _anchorname;
        /// <summary>
        /// The lookup key here is "Anchor", not the property name, so translations come from
        /// AnchorDK, AnchorIT and the other Anchor columns.
        /// </summary>
        public string Anchorname { get { return getTranslation("Anchor", _anchorname); } set { _anchorname = value; } }
        public string Steel { get; set; }
        public int ImgID { get; set; }
        public int PdfID { get; set; }
        public int PdfApprovalID { get; set; }
        public int DatafileID { get; set; }
        public string Assessment { get; set; }
        public string TextUK { get; set; }
        public int InstallationID { get; set; }
        public string AnchorType { get; set; }
        public string DesignMethods { get; set; }
        public int Sort { get; set; }
        public bool C1215 { get; set; }
        public bool C1620 { get; set; }
        public bool C2025 { get; set; }
        public bool PrestressedSlabs { get; set; }
        public bool UseCategoryA { get; set; }
        public bool UseCategoryB { get; set; }
        public bool UseCategoryC { get; set; }
        public bool UseCategoryD { get; set; }
        public int LanguageID { get; set; }
        public int ParentID { get; set; }
        public int UserId { get; set; }
        public int ID { get; set; }
        public int OldID { get; set; }
        public int OldParentID { get; set; }
        /// <summary>
        /// getTranslation finds these per-language properties by appending the selected language's
        /// Code to "Anchor", "Approval" or "Type". The Text* properties share the suffix pattern,
        /// but no getter in this class looks them up.
        /// </summary>
        public string AnchorDK { get; set; }
        public string ApprovalDK { get; set; }
        public string TypeDK { get; set; }
        public string TextDK { get; set; }
        public string AnchorIT { get; set; }
        public string ApprovalIT { get; set; }
        public string TypeIT { get; set; }
        public string TextIT { get; set; }
        public string AnchorES { get; set; }
        public string ApprovalES { get; set; }
        public string TypeES { get; set; }
        public string TextES { get; set; }
        public string AnchorFR { get; set; }
        public string ApprovalFR { get; set; }
        public string TypeFR { get; set; }
        public string TextFR { get; set; }
        public string AnchorDE { get; set; }
        public string ApprovalDE { get; set; }
        public string TypeDE { get; set; }
        public string TextDE { get; set; }
        public string AnchorNL { get; set; }
        public string ApprovalNL { get; set; }
        public string TypeNL { get; set; }
        public string TextNL { get; set; }
        public string AnchorPL { get; set; }
        public string ApprovalPL { get; set; }
        public string TypePL { get; set; }
        public string TextPL { get; set; }
        public int PDFIDDK { get; set; }
        public int PDFIDIT { get; set; }
        public int PDFIDES { get; set; }
        public int PDFIDFR { get; set; }
        public int PDFIDDE { get; set; }
        public int PDFIDNL { get; set; }
        public int PDFIDPL { get; set; }
        public int PDFAppIdDK { get; set; }
        public int PDFAppIdFR { get; set; }
        public int PDFAppIdIT { get; set; }
        public int PDFAppIdES { get; set; }
        public int PDFAppIdDE { get; set; }
        public int PDFAppIdNL { get; set; }
        public int PDFAppIdPL { get; set; }
        public string SaveText1 { get; set; }
        public string SaveText2 { get; set; }
        public string SaveSecText { get; set; }
        public bool Fire_Approval { get; set; }


        /// <summary>
        /// Builds a property name from the key and the selected language's Code and reads that
        /// property by reflection. Language ID 1 returns the stored value at once. Any failure in
        /// the lookup is caught and also yields the stored value, such as a name with no matching
        /// property (GetProperty returns null) or a null property value. An empty translation
        /// yields the stored value too.
        /// </summary>
        private string getTranslation(string propertyName, string defaultValue)
        {
            // This check sits outside the try, so a selected language must be set before any of
            // the three translated getters is read.
            if (PELRETIX.Helper.Helper.selectedLanguage.ID == 1) return defaultValue;

            string result;
            try
            {
                // Example: key "Type" with Code "DE" reads the TypeDE property. With a Code for
                // which no property exists, the null PropertyInfo throws here and the catch
                // returns the default.
                result = this.GetType().GetProperty(propertyName + PELRETIX.Helper.Helper.selectedLanguage.Code).GetValue(this, null).ToString();
            }
            catch
            {
                return defaultValue;
            }

            // An unfilled translation column, for example an empty TypeNL, shows the stored Type
            // text instead of a blank.
            if (string.IsNullOrEmpty(result)) return defaultValue;
            else return result;
        }

        /// <summary>
        /// These three are public fields, not properties, so Insert's reflection never includes
        /// them. Each instance starts with its own empty list and new objects.
        /// </summary>
        public List<Anchor> anchors = new List<Anchor>();
        public Anchor Anchor = new Anchor();
        public BaseMaterial baseMaterial = new BaseMaterial();

        /// <summary>
        /// Creates an empty Family for the caller to fill, as GetAll does for each row.
        /// </summary>
        public Family()
        {

        }

        /// <summary>
        /// Loads one Family row by ID from the given file through the property setters, so
        /// Approval, Type and Anchorname land in their backing fields untranslated. If no row
        /// matches, every property keeps its default. The Filepath argument only opens the
        /// connection and is not stored in the Filepath property, so Insert on this object needs
        /// Filepath set first.
        /// </summary>
        public Family(int Id, string Filepath)
        {
            // The ID is an int, so the concatenated text is always a plain number.
            string sql = "select * from Family where id=" + Id.ToString();

            OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand command = new OleDbCommand(sql, connection);
            connection.Open();
            try
            {
                OleDbDataReader dataReader = command.ExecuteReader();
                // Every column read here must hold a non-null value of the matching type, as
                // GetString, GetInt32 and GetBoolean throw on DBNull or on a column of another
                // type.
                while (dataReader.Read())
                {
                    Approval = dataReader.GetString(dataReader.GetOrdinal("Approval"));
                    Type = dataReader.GetString(dataReader.GetOrdinal("Type"));
                    Anchorname = dataReader.GetString(dataReader.GetOrdinal("Anchorname"));
                    Steel = dataReader.GetString(dataReader.GetOrdinal("Steel"));
                    ImgID = dataReader.GetInt32(dataReader.GetOrdinal("ImgID"));
                    PdfID = dataReader.GetInt32(dataReader.GetOrdinal("PdfID"));
                    PdfApprovalID = dataReader.GetInt32(dataReader.GetOrdinal("PdfApprovalID"));
                    DatafileID = dataReader.GetInt32(dataReader.GetOrdinal("DatafileID"));
                    Assessment = dataReader.GetString(dataReader.GetOrdinal("Assessment"));
                    TextUK = dataReader.GetString(dataReader.GetOrdinal("TextUK"));
                    InstallationID = dataReader.GetInt32(dataReader.GetOrdinal("InstallationID"));
                    AnchorType = dataReader.GetString(dataReader.GetOrdinal("AnchorType"));
                    DesignMethods = dataReader.GetString(dataReader.GetOrdinal("DesignMethods"));
                    Sort = dataReader.GetInt32(dataReader.GetOrdinal("Sort"));
                    C1215 = dataReader.GetBoolean(dataReader.GetOrdinal("C1215"));
                    C1620 = dataReader.GetBoolean(dataReader.GetOrdinal("C1620"));
                    C2025 = dataReader.GetBoolean(dataReader.GetOrdinal("C2025"));
                    PrestressedSlabs = dataReader.GetBoolean(dataReader.GetOrdinal("PrestressedSlabs"));
                    UseCategoryA = dataReader.GetBoolean(dataReader.GetOrdinal("UseCategoryA"));
                    UseCategoryB = dataReader.GetBoolean(dataReader.GetOrdinal("UseCategoryB"));
                    UseCategoryC = dataReader.GetBoolean(dataReader.GetOrdinal("UseCategoryC"));
                    UseCategoryD = dataReader.GetBoolean(dataReader.GetOrdinal("UseCategoryD"));
                    LanguageID = dataReader.GetInt32(dataReader.GetOrdinal("LanguageID"));
                    ParentID = dataReader.GetInt32(dataReader.GetOrdinal("ParentID"));
                    UserId = dataReader.GetInt32(dataReader.GetOrdinal("UserId"));
                    ID = dataReader.GetInt32(dataReader.GetOrdinal("ID"));
                    OldID = dataReader.GetInt32(dataReader.GetOrdinal("OldID"));
                    OldParentID = dataReader.GetInt32(dataReader.GetOrdinal("OldParentID"));
                    AnchorDK = dataReader.GetString(dataReader.GetOrdinal("AnchorDK"));
                    ApprovalDK = dataReader.GetString(dataReader.GetOrdinal("ApprovalDK"));
                    TypeDK = dataReader.GetString(dataReader.GetOrdinal("TypeDK"));
                    TextDK = dataReader.GetString(dataReader.GetOrdinal("TextDK"));
                    AnchorIT = dataReader.GetString(dataReader.GetOrdinal("AnchorIT"));
                    ApprovalIT = dataReader.GetString(dataReader.GetOrdinal("ApprovalIT"));
                    TypeIT = dataReader.GetString(dataReader.GetOrdinal("TypeIT"));
                    TextIT = dataReader.GetString(dataReader.GetOrdinal("TextIT"));
                    AnchorES = dataReader.GetString(dataReader.GetOrdinal("AnchorES"));
                    ApprovalES = dataReader.GetString(dataReader.GetOrdinal("ApprovalES"));
                    TypeES = dataReader.GetString(dataReader.GetOrdinal("TypeES"));
                    TextES = dataReader.GetString(dataReader.GetOrdinal("TextES"));
                    AnchorFR = dataReader.GetString(dataReader.GetOrdinal("AnchorFR"));
                    ApprovalFR = dataReader.GetString(dataReader.GetOrdinal("ApprovalFR"));
                    TypeFR = dataReader.GetString(dataReader.GetOrdinal("TypeFR"));
                    TextFR = dataReader.GetString(dataReader.GetOrdinal("TextFR"));
                    AnchorDE = dataReader.GetString(dataReader.GetOrdinal("AnchorDE"));
                    ApprovalDE = dataReader.GetString(dataReader.GetOrdinal("ApprovalDE"));
                    TypeDE = dataReader.GetString(dataReader.GetOrdinal("TypeDE"));
                    TextDE = dataReader.GetString(dataReader.GetOrdinal("TextDE"));
                    AnchorNL = dataReader.GetString(dataReader.GetOrdinal("AnchorNL"));
                    ApprovalNL = dataReader.GetString(dataReader.GetOrdinal("ApprovalNL"));
                    TypeNL = dataReader.GetString(dataReader.GetOrdinal("TypeNL"));
                    TextNL = dataReader.GetString(dataReader.GetOrdinal("TextNL"));
                    AnchorPL = dataReader.GetString(dataReader.GetOrdinal("AnchorPL"));
                    ApprovalPL = dataReader.GetString(dataReader.GetOrdinal("ApprovalPL"));
                    TypePL = dataReader.GetString(dataReader.GetOrdinal("TypePL"));
                    TextPL = dataReader.GetString(dataReader.GetOrdinal("TextPL"));
                    PDFIDDK = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDDK"));
                    PDFIDIT = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDIT"));
                    PDFIDES = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDES"));
                    PDFIDFR = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDFR"));
                    PDFIDDE = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDDE"));
                    PDFIDNL = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDNL"));
                    PDFIDPL = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDPL"));
                    PDFAppIdDK = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdDK"));
                    PDFAppIdES = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdES"));
                    PDFAppIdFR = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdFR"));
                    PDFAppIdIT = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdIT"));
                    PDFAppIdDE = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdDE"));
                    PDFAppIdNL = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdNL"));
                    PDFAppIdPL = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdPL"));
                    SaveText1 = dataReader.GetString(dataReader.GetOrdinal("SaveText1"));
                    SaveText2 = dataReader.GetString(dataReader.GetOrdinal("SaveText2"));
                    SaveSecText = dataReader.GetString(dataReader.GetOrdinal("SaveSecText"));
                    Fire_Approval = dataReader.GetBoolean(dataReader.GetOrdinal("Fire_Approval"));
                }
                dataReader.Close();
            }
            finally
            {
                // Closes the connection even when a read throws.
                connection.Close();
            }
        }

        /// <summary>
        /// Writes this object as a new Family row in the file at Filepath. The column list and the
        /// value list are built in one pass over the public properties, so they stay aligned
        /// whatever order reflection returns them in. Each column name is the property name itself.
        /// </summary>
        public void Insert()
        {
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();

            OleDbCommand insertCommand = new OleDbCommand();
            insertCommand.Connection = conn;

            StringBuilder sql = new StringBuilder();
            StringBuilder values = new StringBuilder();
            sql.Append("INSERT INTO Family(");
            values.Append(")VALUES(");
            values.Append("");

            // Every public property except Filepath becomes a column, Divation and YesNo included,
            // so the Family table needs a column for each. Adding a public property to this class
            // adds a column to the insert.
            foreach (System.Reflection.PropertyInfo property in this.GetType().GetProperties())
            {
                if (property.Name != "Filepath")
                {
                    // Approval, Type and Anchorname are read from their backing fields, so the
                    // default text is written rather than the translation for the selected language.
                    var value = property.Name == "Approval" ? _approval
                        : property.Name == "Type" ? _type
                        : property.Name == "Anchorname" ? _anchorname
                        : property.GetValue(this, null);

                    sql.Append(property.Name + ",");
                    // OleDb binds ? placeholders by position, not by name, so each parameter must
                    // be added in the same iteration as its placeholder. The @ names are only
                    // labels.
                    values.Append("?,");
                    // Null strings are sent as empty strings. The other properties are value
                    // types, so their value is never null.
                    if (property.PropertyType == typeof(string)) insertCommand.Parameters.AddWithValue("@" + property.Name, value ?? string.Empty);
                    else insertCommand.Parameters.AddWithValue("@" + property.Name, value);
                }
            }

            // Both builders end with a trailing comma after the loop. Example with two columns:
            // sql holds "INSERT INTO Family(Approval,Type," and values holds ")VALUES(?,?,". After
            // trimming and appending, the text is "INSERT INTO Family(Approval,Type)VALUES(?,?)".
            values.Remove(values.Length - 1, 1);
            sql.Remove(sql.Length - 1, 1);
            sql.Append(values);
            sql.Append(")");

            insertCommand.CommandText = sql.ToString();
            try
            {
                insertCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // The failure is rethrown as a plain Exception whose message carries this object's
                // ID and the provider's message, so callers can tell which family failed.
                throw new Exception("Error happend in TORNEVAN.Data.Family - Family ID: " + this.ID + "\nError message: " + ex.Message);
            }
            finally
            {
                // Runs whether or not the insert failed.
                conn.Close();
            }
        }

        /// <summary>
        /// Reads every Family row from the file into a new list, one object per row, in the order
        /// the reader returns them. Each object gets Filepath set to the same file, so it can be
        /// written back with Insert. An empty table gives an empty list.
        /// </summary>
        public static List<Family> GetAll(string filepath)
        {
            List<CommonData.Language> language = new List<CommonData.Language>();
            CommonData.Language.GetAll(PELRETIX.Helper.Helper.MUunpackDirectory);

            string sql = "select * from Family";

            OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filepath + ";Persist Security Info=False");
            OleDbCommand command = new OleDbCommand(sql, connection);
            List<Family> results = new List<Family>();
            connection.Open();
            try
            {
                OleDbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    // Uses the same column mapping and the same DBNull rule as the single-row
                    // constructor, so a change to the column set must be made in both places.
                    Family result = new Family();
                    result.Filepath = filepath;
                    result.Approval = dataReader.GetString(dataReader.GetOrdinal("Approval"));
                    result.Type = dataReader.GetString(dataReader.GetOrdinal("Type"));
                    result.Anchorname = dataReader.GetString(dataReader.GetOrdinal("Anchorname"));
                    result.Steel = dataReader.GetString(dataReader.GetOrdinal("Steel"));
                    result.ImgID = dataReader.GetInt32(dataReader.GetOrdinal("ImgID"));
                    result.PdfID = dataReader.GetInt32(dataReader.GetOrdinal("PdfID"));
                    result.PdfApprovalID = dataReader.GetInt32(dataReader.GetOrdinal("PdfApprovalID"));
                    result.DatafileID = dataReader.GetInt32(dataReader.GetOrdinal("DatafileID"));
                    result.Assessment = dataReader.GetString(dataReader.GetOrdinal("Assessment"));
                    result.TextUK = dataReader.GetString(dataReader.GetOrdinal("TextUK"));
                    result.InstallationID = dataReader.GetInt32(dataReader.GetOrdinal("InstallationID"));
                    result.AnchorType = dataReader.GetString(dataReader.GetOrdinal("AnchorType"));
                    result.DesignMethods = dataReader.GetString(dataReader.GetOrdinal("DesignMethods"));
                    result.Sort = dataReader.GetInt32(dataReader.GetOrdinal("Sort"));
                    result.C1215 = dataReader.GetBoolean(dataReader.GetOrdinal("C1215"));
                    result.C1620 = dataReader.GetBoolean(dataReader.GetOrdinal("C1620"));
                    result.C2025 = dataReader.GetBoolean(dataReader.GetOrdinal("C2025"));
                    result.PrestressedSlabs = dataReader.GetBoolean(dataReader.GetOrdinal("PrestressedSlabs"));
                    result.UseCategoryA = dataReader.GetBoolean(dataReader.GetOrdinal("UseCategoryA"));
                    result.UseCategoryB = dataReader.GetBoolean(dataReader.GetOrdinal("UseCategoryB"));
                    result.UseCategoryC = dataReader.GetBoolean(dataReader.GetOrdinal("UseCategoryC"));
                    result.UseCategoryD = dataReader.GetBoolean(dataReader.GetOrdinal("UseCategoryD"));
                    result.LanguageID = dataReader.GetInt32(dataReader.GetOrdinal("LanguageID"));
                    result.ParentID = dataReader.GetInt32(dataReader.GetOrdinal("ParentID"));
                    result.UserId = dataReader.GetInt32(dataReader.GetOrdinal("UserId"));
                    result.ID = dataReader.GetInt32(dataReader.GetOrdinal("ID"));
                    result.OldID = dataReader.GetInt32(dataReader.GetOrdinal("OldID"));
                    result.OldParentID = dataReader.GetInt32(dataReader.GetOrdinal("OldParentID"));
                    result.AnchorDK = dataReader.GetString(dataReader.GetOrdinal("AnchorDK"));
                    result.ApprovalDK = dataReader.GetString(dataReader.GetOrdinal("ApprovalDK"));
                    result.TypeDK = dataReader.GetString(dataReader.GetOrdinal("TypeDK"));
                    result.TextDK = dataReader.GetString(dataReader.GetOrdinal("TextDK"));
                    result.AnchorIT = dataReader.GetString(dataReader.GetOrdinal("AnchorIT"));
                    result.ApprovalIT = dataReader.GetString(dataReader.GetOrdinal("ApprovalIT"));
                    result.TypeIT = dataReader.GetString(dataReader.GetOrdinal("TypeIT"));
                    result.TextIT = dataReader.GetString(dataReader.GetOrdinal("TextIT"));
                    result.AnchorES = dataReader.GetString(dataReader.GetOrdinal("AnchorES"));
                    result.ApprovalES = dataReader.GetString(dataReader.GetOrdinal("ApprovalES"));
                    result.TypeES = dataReader.GetString(dataReader.GetOrdinal("TypeES"));
                    result.TextES = dataReader.GetString(dataReader.GetOrdinal("TextES"));
                    result.AnchorFR = dataReader.GetString(dataReader.GetOrdinal("AnchorFR"));
                    result.ApprovalFR = dataReader.GetString(dataReader.GetOrdinal("ApprovalFR"));
                    result.TypeFR = dataReader.GetString(dataReader.GetOrdinal("TypeFR"));
                    result.TextFR = dataReader.GetString(dataReader.GetOrdinal("TextFR"));
                    result.AnchorDE = dataReader.GetString(dataReader.GetOrdinal("AnchorDE"));
                    result.ApprovalDE = dataReader.GetString(dataReader.GetOrdinal("ApprovalDE"));
                    result.TypeDE = dataReader.GetString(dataReader.GetOrdinal("TypeDE"));
                    result.TextDE = dataReader.GetString(dataReader.GetOrdinal("TextDE"));
                    result.AnchorNL = dataReader.GetString(dataReader.GetOrdinal("AnchorNL"));
                    result.ApprovalNL = dataReader.GetString(dataReader.GetOrdinal("ApprovalNL"));
                    result.TypeNL = dataReader.GetString(dataReader.GetOrdinal("TypeNL"));
                    result.TextNL = dataReader.GetString(dataReader.GetOrdinal("TextNL"));
                    result.AnchorPL = dataReader.GetString(dataReader.GetOrdinal("AnchorPL"));
                    result.ApprovalPL = dataReader.GetString(dataReader.GetOrdinal("ApprovalPL"));
                    result.TypePL = dataReader.GetString(dataReader.GetOrdinal("TypePL"));
                    result.TextPL = dataReader.GetString(dataReader.GetOrdinal("TextPL"));
                    result.PDFIDDK = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDDK"));
                    result.PDFIDIT = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDIT"));
                    result.PDFIDES = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDES"));
                    result.PDFIDFR = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDFR"));
                    result.PDFIDDE = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDDE"));
                    result.PDFIDNL = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDNL"));
                    result.PDFIDPL = dataReader.GetInt32(dataReader.GetOrdinal("PDFIDPL"));
                    result.PDFAppIdDK = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdDK"));
                    result.PDFAppIdES = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdES"));
                    result.PDFAppIdIT = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdIT"));
                    result.PDFAppIdFR = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdFR"));
                    result.PDFAppIdDE = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdDE"));
                    result.PDFAppIdNL = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdNL"));
                    result.PDFAppIdPL = dataReader.GetInt32(dataReader.GetOrdinal("PDFAppIdPL"));
                    result.SaveText1 = dataReader.GetString(dataReader.GetOrdinal("SaveText1"));
                    result.SaveText2 = dataReader.GetString(dataReader.GetOrdinal("SaveText2"));
                    result.SaveSecText = dataReader.GetString(dataReader.GetOrdinal("SaveSecText"));
                    result.Fire_Approval = dataReader.GetBoolean(dataReader.GetOrdinal("Fire_Approval"));

                    results.Add(result);
                }
                dataReader.Close();
                // Returning inside the try still runs the finally, so the connection is closed
                // after the list is handed back.
                return results;
            }
            finally
            {
                connection.Close();
            }
        }
    }

    /// <summary>
    /// Maps rows of the Language table to ID, Name (from the LanguageName column) and Flag.
    /// Filepath must be set before Insert or Load.
    /// </summary>
    public class Language
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Flag { get; set; }
        public string Filepath { get; set; }
        public Exception Error { get; set; }

        /// <summary>
        /// Adds this language as one row. The three parameters are added in the same order as the
        /// placeholders, which matters because OleDb binds by position.
        /// </summary>
        public void Insert()
        {
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();

            OleDbCommand insertCommand = new OleDbCommand();
            insertCommand.Connection = conn;

            insertCommand.CommandText = "INSERT INTO [Language] " +
                "(ID,LanguageName,Flag) " +
                "VALUES(@ID,@LanguageName,@Flag)";

            insertCommand.Parameters.AddWithValue("@ID", this.ID);
            insertCommand.Parameters.AddWithValue("@LanguageName", this.Name);
            insertCommand.Parameters.AddWithValue("@Flag", this.Flag);

            insertCommand.ExecuteNonQuery();

            conn.Close();
        }

        /// <summary>
        /// Reads the whole Language table into this one object. Each row overwrites the fields, so
        /// afterwards they hold the last row read. With no rows they keep their previous values.
        /// </summary>
        public void Load()
        {
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();

            OleDbCommand loadCommand = new OleDbCommand("select * from Language", conn);

            OleDbDataReader rd = loadCommand.ExecuteReader();

            while (rd.Read())
            {
                // GetOrdinal falls back to a case-insensitive match, so "id" finds the ID column.
                this.ID = rd.GetInt32(rd.GetOrdinal("id"));
                this.Name = rd.GetString(rd.GetOrdinal("LanguageName"));
                this.Flag = rd.GetString(rd.GetOrdinal("Flag"));
            }

            rd.Close();

            loadCommand.Dispose();

            conn.Close();
        }

        /// <summary>
        /// Returns one Language per row of the table, and an empty list for an empty table. The
        /// finally closes the connection even if a read fails.
        /// </summary>
        public static List<Language> GetAll(string Filepath)
        {
            List<Language> Language = new List<Language>();

            string sql = "select * from [Language]";

            OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand command = new OleDbCommand(sql, connection);
            connection.Open();
            try
            {
                OleDbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    Language result = new Language();
                    result.ID = dataReader.GetInt32(dataReader.GetOrdinal("ID"));
                    result.Flag = dataReader.GetString(dataReader.GetOrdinal("Flag"));
                    result.Name = dataReader.GetString(dataReader.GetOrdinal("LanguageName"));
                    Language.Add(result);
                }
                dataReader.Close();
            }
            finally
            {
                connection.Close();
            }

            return Language;
        }
    }

    /// <summary>
    /// Maps rows of the LanguageText table, whose LanguageText column is held in Text. Besides Load
    /// and GetAll, it can write many rows over one connection. Call Open once, then for each row
    /// set ID, LanguageId, WordKey, Text and the four flags on this same instance and call Insert.
    /// Finish with Close.
    /// </summary>
    public class LanguageText
    {
        public int ID { get; set; }
        public int LanguageId { get; set; }
        public string WordKey { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// The four flags are stored as Boolean columns of the same names and are only copied in
        /// and out here.
        /// </summary>
        public bool tornevan { get; set; }
        public bool muf { get; set; }
        public bool zaldetix { get; set; }
        public bool wcp { get; set; }

        public string Filepath { get; set; }

        /********** Fast writing **********/
        public OleDbConnection conn { get; set; }
        /// <summary>
        /// Open sets this command and every Insert reuses it. It stays null until Open runs, so
        /// calling Insert before Open fails on a null command.
        /// </summary>
        public OleDbCommand cmd { get; set; }

        /// <summary>
        /// Opens the connection kept in conn and prepares the insert command kept in cmd. The local
        /// variables share the properties' names and are copied into them, and those copies are
        /// what Insert and Close later use.
        /// </summary>
        public void Open()
        {
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();
            this.conn = conn;

            OleDbCommand cmd = new OleDbCommand();
            cmd.Connection = conn;

            cmd.CommandText = "INSERT INTO LanguageText " +
                "(ID,LanguageId,WordKey,LanguageText,tornevan,muf,zaldetix,wcp) " +
                "VALUES(@ID,@LanguageId,@WordKey,@LanguageText,@tornevan,@muf,@zaldetix,@wcp)";

            // The parameters are added in placeholder order, and Insert fills them by index 0 to 7
            // in that same order. A new column must be added at the same position in both methods.
            cmd.Parameters.Add("@ID", OleDbType.Integer, 32);
            cmd.Parameters.Add("@LanguageId", OleDbType.Integer, 32);
            // WordKey is declared as a text parameter, matching the string property; 255 is the
            // largest Jet text column size.
            cmd.Parameters.Add("@WordKey", OleDbType.VarWChar, 255);
            // Prepare requires a non-zero Size on variable-length parameters, which is why WordKey
            // and LanguageText are declared with sizes.
            cmd.Parameters.Add("@LanguageText", OleDbType.LongVarChar, 3000);
            cmd.Parameters.Add("@tornevan", OleDbType.Boolean);
            cmd.Parameters.Add("@muf", OleDbType.Boolean);
            cmd.Parameters.Add("@zaldetix", OleDbType.Boolean);
            cmd.Parameters.Add("@wcp", OleDbType.Boolean);

            // Preparing once lets each Insert run the same command with only new parameter values.
            cmd.Prepare();
            this.cmd = cmd;
        }

        /// <summary>
        /// Closes and disposes the connection opened by Open. cmd still refers to that connection
        /// afterwards, so Open must be called again before any further Insert.
        /// </summary>
        public void Close()
        {
            OleDbConnection conn = this.conn;
            conn.Close();
            conn.Dispose();
        }

        /// <summary>
        /// Copies this object's current values into the prepared parameters and runs the insert, so
        /// one call writes one row. Example: after Open, set ID 7, LanguageId 2, WordKey and Text,
        /// then call Insert. Change the values and call Insert again for the next row.
        /// </summary>
        public void Insert()
        {
            OleDbCommand cmd = this.cmd;
            cmd.Parameters[0].Value = this.ID;
            cmd.Parameters[1].Value = this.LanguageId;
            cmd.Parameters[2].Value = this.WordKey;
            cmd.Parameters[3].Value = this.Text;
            cmd.Parameters[4].Value = this.tornevan;
            cmd.Parameters[5].Value = this.muf;
            cmd.Parameters[6].Value = this.zaldetix;
            cmd.Parameters[7].Value = this.wcp;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Like Language.Load, reads the whole table into this object, so the fields end at the
        /// last row read.
        /// </summary>
        public void Load()
        {
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();

            // Load opens its own connection from Filepath and does not use the conn kept for fast
            // writing.
            OleDbCommand loadCommand = new OleDbCommand("select * from LanguageText", conn);

            OleDbDataReader rd = loadCommand.ExecuteReader();

            while (rd.Read())
            {
                this.ID = rd.GetInt32(rd.GetOrdinal("id"));
                this.LanguageId = rd.GetInt32(rd.GetOrdinal("LanguageId"));
                this.WordKey = rd.GetString(rd.GetOrdinal("WordKey"));
                this.Text = rd.GetString(rd.GetOrdinal("LanguageText"));
                this.tornevan = rd.GetBoolean(rd.GetOrdinal("tornevan"));
                this.muf = rd.GetBoolean(rd.GetOrdinal("muf"));
                this.zaldetix = rd.GetBoolean(rd.GetOrdinal("zaldetix"));
                this.wcp = rd.GetBoolean(rd.GetOrdinal("wcp"));
            }

            rd.Close();

            loadCommand.Dispose();

            conn.Close();
        }

        /// <summary>
        /// Returns every text row in table order.
        /// </summary>
        public static List<LanguageText> GetAll(string Filepath)
        {
            List<LanguageText> LanguageText = new List<LanguageText>();

            string sql = "select * from LanguageText";

            OleDbConnection connection = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand command = new OleDbCommand(sql, connection);
            connection.Open();
            try
            {
                OleDbDataReader dataReader = command.ExecuteReader();
                while (dataReader.Read())
                {
                    LanguageText result = new LanguageText();
                    // Every column read here must be non-null, as the typed getters throw on
                    // DBNull.
                    result.ID = dataReader.GetInt32(dataReader.GetOrdinal("id"));
                    result.LanguageId = dataReader.GetInt32(dataReader.GetOrdinal("LanguageId"));
                    result.WordKey = dataReader.GetString(dataReader.GetOrdinal("WordKey"));
                    result.Text = dataReader.GetString(dataReader.GetOrdinal("LanguageText"));
                    result.tornevan = dataReader.GetBoolean(dataReader.GetOrdinal("tornevan"));
                    result.muf = dataReader.GetBoolean(dataReader.GetOrdinal("muf"));
                    result.zaldetix = dataReader.GetBoolean(dataReader.GetOrdinal("zaldetix"));
                    result.wcp = dataReader.GetBoolean(dataReader.GetOrdinal("wcp"));
                    LanguageText.Add(result);
                }
                dataReader.Close();
            }
            finally
            {
                connection.Close();
            }

            // The list is returned after the finally has closed the connection, and it is empty
            // when the table has no rows.
            return LanguageText;
        }
    }
}
