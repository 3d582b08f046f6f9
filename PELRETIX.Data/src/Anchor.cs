/*
 * Maps rows of the Anchor table, left-joined to AnchorFire, in a Jet database file onto one flat
 * object of decimal, int, double, bool and string properties, and writes such an object back as a
 * new Anchor row. An anchor is loaded either by ID through a constructor or in bulk through
 * GetAll, and both use the same column-by-column mapping, so a column added to one reader must be
 * added to the other. Text1, Text2 and Secondary return a per-language variant chosen through
 * Helper.Helper.selectedLanguage. Insert builds its column list by reflection over the public
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using CommonData;
using Helper;

namespace PELRETIX.Data
{
    public class Anchor
    {
        /// <summary>
        /// These two are public fields, not properties. GetProperties in Insert doesn't see them,
        /// so no column is written for them. The copy constructor doesn't carry them either, so a
        /// copy starts with its own empty list and its own new Assortment.
        /// </summary>
        public List<Assortment> assortments = new List<Assortment>();
        public Assortment Assortment = new Assortment();
        /// <summary>
        /// GetAll creates each instance with this constructor and then fills it from a reader row.
        /// Any property it leaves unset keeps its default value: 0, null or false.
        /// </summary>
        public Anchor()
        {
        }

        /// <summary>
        /// Parses text written with either '.' or ',' as the decimal mark, whatever the current
        /// culture. Both marks are first folded to ',' and then turned into the culture's own
        /// separator taken from decimalseperator. Trace on a culture that formats 1.2 as "1.2":
        /// "3,75" stays "3,75" after the first Replace, becomes "3.75" after the second, and parses
        /// to 3.75. Text that TryParse rejects also returns 0, so a caller can't tell a failed
        /// parse from a real zero.
        /// </summary>
        public static decimal ConvertToDecimal(string o)
        {
            // Null and empty both return 0 before any Replace runs, so Replace is never called on
            // a null string.
            if(string.IsNullOrEmpty(o)) return 0;

            // The value is 0 here; TryParse overwrites it whether it succeeds or not.
            decimal answer = new decimal();

            // Because every '.' becomes ',', text with both marks ends up with two decimal marks
            // after the next Replace. For example, "1.234,5" becomes "1.234.5" on a '.' culture,
            // TryParse rejects it, and the method returns 0.
            o = o.Replace(".", ",");
            // decimal.TryParse with no culture argument uses the current culture, which is why the
            // text is rewritten to that culture's separator first.
            if(decimal.TryParse(o.Replace(",", decimalseperator()), out answer)) return answer;
            return 0;
        }

        /// <summary>
        /// Finds the current culture's decimal separator by formatting the double 1.2 with
        /// ToString, which uses the current culture. For example, en-US gives "1.2" and so ".",
        /// while de-DE gives "1,2" and so ",". The value is recomputed on every call, so a culture
        /// change between calls is picked up.
        /// </summary>
        public static string decimalseperator()
        {
            // "," is the fallback for any culture whose formatted 1.2 has no '.'.
            var sep = ",";
            if(1.2.ToString().Contains(".")) sep = ".";
            return sep;
        }

        /// <summary>
        /// Copies each listed property from ass, one assignment at a time. A property added to the
        /// class is not copied unless a line is added here. Filepath, the two public fields,
        /// C2025FireApproved and the double fire values are not in the list, so they keep their
        /// defaults in the copy. A null ass throws at the first assignment.
        /// </summary>
        public Anchor(Anchor ass)
        {
            ID = ass.ID;
            FamilyID = ass.FamilyID;
            Dim = ass.Dim;
            CminC1620 = ass.CminC1620;
            D0 = ass.D0;
            Dv = ass.Dv;
            GammaMc = ass.GammaMc;
            H0 = ass.H0;
            Hef = ass.Hef;
            Hmin = ass.Hmin;
            HminC1215 = ass.HminC1215;
            HminC1620 = ass.HminC1620;
            ShearGammaMs = ass.ShearGammaMs;
            SminC1215 = ass.SminC1215;
            SminC1620 = ass.SminC1620;
            Sort = ass.Sort;
            TensGammaMs = ass.TensGammaMs;
            TensNrks = ass.TensNrks;
            C1620GammaMc = ass.C1620GammaMc;
            C1620T1 = ass.C1620T1;
            C1620T2 = ass.C1620T2;
            C1620T3 = ass.C1620T3;
            C1620T4 = ass.C1620T4;
            C1620T5 = ass.C1620T5;
            C1215GammaMc = ass.C1215GammaMc;
            C1215T1 = ass.C1215T1;
            C1215T2 = ass.C1215T2;
            C1215T3 = ass.C1215T3;
            C1215T4 = ass.C1215T4;
            C1215T5 = ass.C1215T5;
            BendMrks = ass.BendMrks;
            BendGammaMs = ass.BendGammaMs;
            BCHmin = ass.BCHmin;
            AVrks = ass.AVrks;
            ASmin = ass.ASmin;
            ASmag = ass.ASmag;
            AScrsp = ass.AScrsp;
            AScrn = ass.AScrn;
            ANrks = ass.ANrks;
            ANrkp = ass.ANrkp;
            ANrkpT5 = ass.ANrkpT5;
            ANrkpT4 = ass.ANrkpT4;
            ANrkpT3 = ass.ANrkpT3;
            ANrkpT2 = ass.ANrkpT2;
            ANrkpT1 = ass.ANrkpT1;
            ANrkp = ass.ANrkp;
            Alf = ass.Alf;
            AK = ass.AK;
            AGammavrks = ass.AGammavrks;
            AGammavrkcp = ass.AGammavrkcp;
            AGammavrkc = ass.AGammavrkc;
            AGammanrkp = ass.AGammanrkp;
            AGammanrkc = ass.AGammanrkc;
            AGammanrks = ass.AGammanrks;
            AGammacrsp = ass.AGammacrsp;
            // Text1, Text2 and Secondary are read through their getters, which go through
            // getTranslation. When a non-base language is selected, the copy therefore stores the
            // translated text in its base fields. The per-language properties below copy the
            // stored strings as they are.
            PictureText = ass.PictureText;
            Text1 = ass.Text1;
            Text2 = ass.Text2;
            Secondary = ass.Secondary;
            Secondary2 = ass.Secondary2;
            Secondary3 = ass.Secondary3;
            Secondary4 = ass.Secondary4;
            N0rksp = ass.N0rksp;
            LanguageID = ass.LanguageID;
            ParentID = ass.ParentID;
            UserID = ass.UserID;
            OldID = ass.OldID;
            OldParentID = ass.OldParentID;
            DatafileID = ass.DatafileID;
            SortDim = ass.SortDim;
            Text1DK = ass.Text1DK;
            Text2DK = ass.Text2DK;
            SecondaryDK = ass.SecondaryDK;
            Text1ES = ass.Text1ES;
            Text2ES = ass.Text2ES;
            SecondaryES = ass.SecondaryES;
            Text1FR = ass.Text1FR;
            Text2FR = ass.Text2FR;
            SecondaryFR = ass.SecondaryFR;
            Text1IT = ass.Text1IT;
            Text2IT = ass.Text2IT;
            SecondaryIT = ass.SecondaryIT;
            Text1DE = ass.Text1DE;
            Text2DE = ass.Text2DE;
            SecondaryDE = ass.SecondaryDE;
            Text1NL = ass.Text1NL;
            Text2NL = ass.Text2NL;
            SecondaryNL = ass.SecondaryNL;
            Text1PL = ass.Text1PL;
            Text2PL = ass.Text2PL;
            SecondaryPL = ass.SecondaryPL;
            ACmin = ass.ACmin;
            ACmag = ass.ACmag;
            ACcrsp = ass.ACcrsp;
            ACcrn = ass.ACcrn;
            AC5060 = ass.AC5060;
            AC4050 = ass.AC4050;
            AC3037 = ass.AC3037;
            CB_Smag = ass.CB_Smag;
            CB_Scr = ass.CB_Scr;
            CB_Cmag = ass.CB_Cmag;
            CB_Ccr = ass.CB_Ccr;
            BC_GammaMc = ass.BC_GammaMc;
            BC_C1620_Hmin = ass.BC_C1620_Hmin;
            BC_C1620_GammaMc = ass.BC_C1620_GammaMc;
            BC_C1620_Cmin = ass.BC_C1620_Cmin;
            BC_C1620_Smin = ass.BC_C1620_Smin;
            BCSmin = ass.BCSmin;
            BC_C1620_F0RkT5 = ass.BC_C1620_F0RkT5;
            BC_C1620_F0RkT4 = ass.BC_C1620_F0RkT4;
            BC_C1620_F0RkT3 = ass.BC_C1620_F0RkT3;
            BC_C1620_F0RkT2 = ass.BC_C1620_F0RkT2;
            BC_C1620_F0RkT1 = ass.BC_C1620_F0RkT1;
            BC_C1215_F0RkT5 = ass.BC_C1215_F0RkT5;
            BC_C1215_F0RkT4 = ass.BC_C1215_F0RkT4;
            BC_C1215_F0RkT3 = ass.BC_C1215_F0RkT3;
            BC_C1215_F0RkT2 = ass.BC_C1215_F0RkT2;
            BC_C1215_F0RkT1 = ass.BC_C1215_F0RkT1;
            A_s = ass.A_s;
            BCCmin = ass.BCCmin;
            Cmin = ass.Cmin;
            D = ass.D;
            Df = ass.Df;
            Dnom = ass.Dnom;
            Hnom = ass.Hnom;
            N0rkc1 = ass.N0rkc1;
            NutHeight = ass.NutHeight;
            ShearVrks = ass.ShearVrks;
            txtSort = ass.txtSort;
            MRks = ass.MRks;
            GammaMs = ass.GammaMs;
            CcrN_C1215 = ass.CcrN_C1215;
            CcrN_C1620 = ass.CcrN_C1620;
            BC_F0Rk_C1215 = ass.BC_F0Rk_C1215;
            BC_F0Rk_C1620 = ass.BC_F0Rk_C1620;
        }

        /// <summary>
        /// Loads the anchor whose ID equals Id from the database file at Filepath. The Filepath
        /// argument only builds the connection string; the Filepath property is not assigned here.
        /// Insert reads that property, so it has to be set before Insert is called on an object
        /// made this way.
        /// </summary>
        public Anchor(int Id, string Filepath)
        {
            var languages = new List<Language>();
            CommonData.Language.GetAll(Helper.Helper.REBunpackDirectory);
            // The left join keeps the Anchor row even when AnchorFire has no matching row. In that
            // case the AnchorFire columns come back as DBNull, and the FireC2025Enable test below
            // depends on that. Id is an int, so the text reads, for example, "... where
            // Anchor.id=42".
            string selectstring = "select * from Anchor left join AnchorFire on AnchorFire.anchorID = Anchor.ID where Anchor.id=" + Id;

            // The Jet 4.0 OLE DB provider is available only to 32-bit processes, so the host has
            // to run as 32-bit for Open to succeed.
            var conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            var cmd = new OleDbCommand(selectstring, conn);
            // Open sits before the try, so a failure to open the file propagates directly and the
            // finally block is not involved.
            conn.Open();
            try
            {
                var reader = cmd.ExecuteReader();
                // If several AnchorFire rows share this anchorID, the loop runs once per row and
                // each pass overwrites the properties, so the values from the last row returned
                // win. If no row matches, the loop body never runs, the object keeps its defaults
                // and ID stays 0.
                while(reader.Read())
                {
                    // The qualified name Anchor.ID takes the Anchor table's column in the joined
                    // result rather than any same-named AnchorFire column.
                    ID = reader.GetInt32(reader.GetOrdinal("Anchor.ID"));
                    FamilyID = reader.GetInt32(reader.GetOrdinal("FamilyID"));
                    // Text and integer columns are guarded with IsDBNull and keep their defaults
                    // when empty. Decimal columns, such as the next ones, are read without that
                    // guard, so a DBNull in any of them makes GetDecimal throw. The exception then
                    // leaves the constructor after finally closes the connection.
                    if(!reader.IsDBNull(reader.GetOrdinal("Dim"))) Dim = reader.GetString(reader.GetOrdinal("Dim"));
                    CminC1620 = reader.GetDecimal(reader.GetOrdinal("CminC1620"));
                    D0 = reader.GetDecimal(reader.GetOrdinal("D0"));
                    Dv = reader.GetDecimal(reader.GetOrdinal("Dv"));
                    GammaMc = reader.GetDecimal(reader.GetOrdinal("GammaMc"));
                    H0 = reader.GetDecimal(reader.GetOrdinal("H0"));
                    Hef = reader.GetDecimal(reader.GetOrdinal("Hef"));
                    Hmin = reader.GetDecimal(reader.GetOrdinal("Hmin"));
                    HminC1215 = reader.GetDecimal(reader.GetOrdinal("HminC1215"));
                    HminC1620 = reader.GetDecimal(reader.GetOrdinal("HminC1620"));
                    ShearGammaMs = reader.GetDecimal(reader.GetOrdinal("ShearGammaMs"));
                    SminC1215 = reader.GetDecimal(reader.GetOrdinal("SminC1215"));
                    SminC1620 = reader.GetDecimal(reader.GetOrdinal("SminC1620"));
                    Sort = reader.GetDecimal(reader.GetOrdinal("Sort"));
                    TensGammaMs = reader.GetDecimal(reader.GetOrdinal("TensGammaMs"));
                    TensNrks = reader.GetDecimal(reader.GetOrdinal("TensNrks"));
                    C1620GammaMc = reader.GetDecimal(reader.GetOrdinal("C1620GammaMc"));
                    C1620T1 = reader.GetDecimal(reader.GetOrdinal("C1620T1"));
                    C1620T2 = reader.GetDecimal(reader.GetOrdinal("C1620T2"));
                    C1620T3 = reader.GetDecimal(reader.GetOrdinal("C1620T3"));
                    C1620T4 = reader.GetDecimal(reader.GetOrdinal("C1620T4"));
                    C1620T5 = reader.GetDecimal(reader.GetOrdinal("C1620T5"));
                    C1215GammaMc = reader.GetDecimal(reader.GetOrdinal("C1215GammaMc"));
                    C1215T1 = reader.GetDecimal(reader.GetOrdinal("C1215T1"));
                    C1215T2 = reader.GetDecimal(reader.GetOrdinal("C1215T2"));
                    C1215T3 = reader.GetDecimal(reader.GetOrdinal("C1215T3"));
                    C1215T4 = reader.GetDecimal(reader.GetOrdinal("C1215T4"));
                    C1215T5 = reader.GetDecimal(reader.GetOrdinal("C1215T5"));
                    BendMrks = reader.GetDecimal(reader.GetOrdinal("BendMrks"));
                    BendGammaMs = reader.GetDecimal(reader.GetOrdinal("BendGammaMs"));
                    BCHmin = reader.GetDecimal(reader.GetOrdinal("BCHmin"));
                    AVrks = reader.GetDecimal(reader.GetOrdinal("AVrks"));
                    ASmin = reader.GetDecimal(reader.GetOrdinal("ASmin"));
                    ASmag = reader.GetDecimal(reader.GetOrdinal("ASmag"));
                    AScrsp = reader.GetDecimal(reader.GetOrdinal("AScrsp"));
                    AScrn = reader.GetDecimal(reader.GetOrdinal("AScrn"));
                    ANrks = reader.GetDecimal(reader.GetOrdinal("ANrks"));
                    ANrkp = reader.GetDecimal(reader.GetOrdinal("ANrkp"));
                    ANrkpT5 = reader.GetDecimal(reader.GetOrdinal("ANrkpT5"));
                    ANrkpT4 = reader.GetDecimal(reader.GetOrdinal("ANrkpT4"));
                    ANrkpT3 = reader.GetDecimal(reader.GetOrdinal("ANrkpT3"));
                    ANrkpT2 = reader.GetDecimal(reader.GetOrdinal("ANrkpT2"));
                    ANrkpT1 = reader.GetDecimal(reader.GetOrdinal("ANrkpT1"));
                    ANrkp = reader.GetDecimal(reader.GetOrdinal("ANrkp"));
                    Alf = reader.GetDecimal(reader.GetOrdinal("Alf"));
                    AK = reader.GetDecimal(reader.GetOrdinal("AK"));
                    AGammavrks = reader.GetDecimal(reader.GetOrdinal("AGammavrks"));
                    AGammavrkcp = reader.GetDecimal(reader.GetOrdinal("AGammavrkcp"));
                    AGammavrkc = reader.GetDecimal(reader.GetOrdinal("AGammavrkc"));
                    AGammanrkp = reader.GetDecimal(reader.GetOrdinal("AGammanrkp"));
                    AGammanrkc = reader.GetDecimal(reader.GetOrdinal("AGammanrkc"));
                    AGammanrks = reader.GetDecimal(reader.GetOrdinal("AGammanrks"));
                    AGammacrsp = reader.GetDecimal(reader.GetOrdinal("AGammacrsp"));
                    if(!reader.IsDBNull(reader.GetOrdinal("PictureText"))) PictureText = reader.GetString(reader.GetOrdinal("PictureText"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1"))) Text1 = reader.GetString(reader.GetOrdinal("Text1"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2"))) Text2 = reader.GetString(reader.GetOrdinal("Text2"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Secondary"))) Secondary = reader.GetString(reader.GetOrdinal("Secondary"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Secondary2"))) Secondary2 = reader.GetString(reader.GetOrdinal("Secondary2"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Secondary3"))) Secondary3 = reader.GetString(reader.GetOrdinal("Secondary3"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Secondary4"))) Secondary4 = reader.GetString(reader.GetOrdinal("Secondary4"));
                    N0rksp = reader.GetDecimal(reader.GetOrdinal("N0rksp"));
                    if(!reader.IsDBNull(reader.GetOrdinal("LanguageID"))) LanguageID = reader.GetInt32(reader.GetOrdinal("LanguageID"));
                    if(!reader.IsDBNull(reader.GetOrdinal("ParentID"))) ParentID = reader.GetInt32(reader.GetOrdinal("ParentID"));
                    if(!reader.IsDBNull(reader.GetOrdinal("UserID"))) UserID = reader.GetInt32(reader.GetOrdinal("UserID"));
                    if(!reader.IsDBNull(reader.GetOrdinal("DatafileID"))) DatafileID = reader.GetInt32(reader.GetOrdinal("DatafileID"));
                    // SortDim is read with GetInt32 and widened to the decimal property, so the
                    // column must hold an integer type for the read to succeed.
                    if(!reader.IsDBNull(reader.GetOrdinal("SortDim"))) SortDim = reader.GetInt32(reader.GetOrdinal("SortDim"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1DK"))) Text1DK = reader.GetString(reader.GetOrdinal("Text1DK"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2DK"))) Text2DK = reader.GetString(reader.GetOrdinal("Text2DK"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryDK"))) SecondaryDK = reader.GetString(reader.GetOrdinal("SecondaryDK"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1ES"))) Text1ES = reader.GetString(reader.GetOrdinal("Text1ES"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2ES"))) Text2ES = reader.GetString(reader.GetOrdinal("Text2ES"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryES"))) SecondaryES = reader.GetString(reader.GetOrdinal("SecondaryES"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1FR"))) Text1FR = reader.GetString(reader.GetOrdinal("Text1FR"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2FR"))) Text2FR = reader.GetString(reader.GetOrdinal("Text2FR"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryFR"))) SecondaryFR = reader.GetString(reader.GetOrdinal("SecondaryFR"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1IT"))) Text1IT = reader.GetString(reader.GetOrdinal("Text1IT"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2IT"))) Text2IT = reader.GetString(reader.GetOrdinal("Text2IT"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryIT"))) SecondaryIT = reader.GetString(reader.GetOrdinal("SecondaryIT"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1DE"))) Text1DE = reader.GetString(reader.GetOrdinal("Text1DE"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2DE"))) Text2DE = reader.GetString(reader.GetOrdinal("Text2DE"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryDE"))) SecondaryDE = reader.GetString(reader.GetOrdinal("SecondaryDE"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1NL"))) Text1NL = reader.GetString(reader.GetOrdinal("Text1NL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2NL"))) Text2NL = reader.GetString(reader.GetOrdinal("Text2NL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryNL"))) SecondaryNL = reader.GetString(reader.GetOrdinal("SecondaryNL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1PL"))) Text1PL = reader.GetString(reader.GetOrdinal("Text1PL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2PL"))) Text2PL = reader.GetString(reader.GetOrdinal("Text2PL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryPL"))) SecondaryPL = reader.GetString(reader.GetOrdinal("SecondaryPL"));
                    ACmin = reader.GetDecimal(reader.GetOrdinal("ACmin"));
                    ACmag = reader.GetDecimal(reader.GetOrdinal("ACmag"));
                    ACcrsp = reader.GetDecimal(reader.GetOrdinal("ACcrsp"));
                    ACcrn = reader.GetDecimal(reader.GetOrdinal("ACcrn"));
                    AC5060 = reader.GetDecimal(reader.GetOrdinal("AC5060"));
                    AC4050 = reader.GetDecimal(reader.GetOrdinal("AC4050"));
                    AC3037 = reader.GetDecimal(reader.GetOrdinal("AC3037"));
                    CB_Smag = reader.GetDecimal(reader.GetOrdinal("CB_Smag"));
                    CB_Scr = reader.GetDecimal(reader.GetOrdinal("CB_Scr"));
                    CB_Cmag = reader.GetDecimal(reader.GetOrdinal("CB_Cmag"));
                    CB_Ccr = reader.GetDecimal(reader.GetOrdinal("CB_Ccr"));
                    BC_GammaMc = reader.GetDecimal(reader.GetOrdinal("BC_GammaMc"));
                    BC_C1620_Hmin = reader.GetDecimal(reader.GetOrdinal("BC_C1620_Hmin"));
                    BC_C1620_GammaMc = reader.GetDecimal(reader.GetOrdinal("BC_C1620_GammaMc"));
                    BC_C1620_Cmin = reader.GetDecimal(reader.GetOrdinal("BC_C1620_Cmin"));
                    BC_C1620_Smin = reader.GetDecimal(reader.GetOrdinal("BC_C1620_Smin"));
                    BCSmin = reader.GetDecimal(reader.GetOrdinal("BCSmin"));
                    BC_C1620_F0RkT5 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT5"));
                    BC_C1620_F0RkT4 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT4"));
                    BC_C1620_F0RkT3 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT3"));
                    BC_C1620_F0RkT2 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT2"));
                    BC_C1620_F0RkT1 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT1"));
                    BC_C1215_F0RkT5 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT5"));
                    BC_C1215_F0RkT4 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT4"));
                    BC_C1215_F0RkT3 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT3"));
                    BC_C1215_F0RkT2 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT2"));
                    BC_C1215_F0RkT1 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT1"));
                    A_s = reader.GetDecimal(reader.GetOrdinal("A_s"));
                    BCCmin = reader.GetDecimal(reader.GetOrdinal("BCCmin"));
                    Cmin = reader.GetDecimal(reader.GetOrdinal("Cmin"));
                    D = reader.GetDecimal(reader.GetOrdinal("D"));
                    Df = reader.GetDecimal(reader.GetOrdinal("Df"));
                    Dnom = reader.GetDecimal(reader.GetOrdinal("Dnom"));
                    Hnom = reader.GetDecimal(reader.GetOrdinal("Hnom"));
                    N0rkc1 = reader.GetDecimal(reader.GetOrdinal("N0rkc1"));
                    NutHeight = reader.GetDecimal(reader.GetOrdinal("NutHeight"));
                    ShearVrks = reader.GetDecimal(reader.GetOrdinal("ShearVrks"));
                    txtSort = reader.GetDecimal(reader.GetOrdinal("txtSort"));
                    MRks = reader.GetDecimal(reader.GetOrdinal("MRks"));
                    GammaMs = reader.GetDecimal(reader.GetOrdinal("GammaMs"));
                    CcrN_C1215 = reader.GetDecimal(reader.GetOrdinal("CcrN_C1215"));
                    CcrN_C1620 = reader.GetDecimal(reader.GetOrdinal("CcrN_C1620"));
                    BC_F0Rk_C1215 = reader.GetDecimal(reader.GetOrdinal("BC_F0Rk_C1215"));
                    BC_F0Rk_C1620 = reader.GetDecimal(reader.GetOrdinal("BC_F0Rk_C1620"));
                    // The flag is false in two cases: the join found no AnchorFire row, so the
                    // column is DBNull, or the column holds false. Only when it is true are the
                    // fire values below read; otherwise they all stay 0.
                    C2025FireApproved = !reader.IsDBNull(reader.GetOrdinal("FireC2025Enable")) && reader.GetBoolean(reader.GetOrdinal("FireC2025Enable"));
                    if(C2025FireApproved){
                        // Fire values are read as decimal and converted to double. The four
                        // M0rksfi columns have no DBNull check, so an approved row with one of
                        // them empty throws. Each remaining fire column is skipped when empty and
                        // stays 0.
                        M0rksfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("M0rksfiR30"));
                        M0rksfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("M0rksfiR60"));
                        M0rksfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("M0rksfiR90"));
                        M0rksfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("M0rksfiR120"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_Smin"))) methodA_Smin = (double)reader.GetDecimal(reader.GetOrdinal("methodA_Smin"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_Cmin"))) methodA_Cmin = (double)reader.GetDecimal(reader.GetOrdinal("methodA_Cmin"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrksfiR30"))) methodA_NrksfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrksfiR30"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrksfiR60"))) methodA_NrksfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrksfiR60"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrksfiR90"))) methodA_NrksfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrksfiR90"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrksfiR120"))) methodA_NrksfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrksfiR120"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrkpfiR30"))) methodA_NrkpfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrkpfiR30"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrkpfiR60"))) methodA_NrkpfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrkpfiR60"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrkpfiR90"))) methodA_NrkpfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrkpfiR90"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrkpfiR120"))) methodA_NrkpfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrkpfiR120"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_VrksfiR30"))) methodA_VrksfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_VrksfiR30"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_VrksfiR60"))) methodA_VrksfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_VrksfiR60"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_VrksfiR90"))) methodA_VrksfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_VrksfiR90"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_VrksfiR120"))) methodA_VrksfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_VrksfiR120"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_GammaMfi"))) methodA_GammaMfi = (double)reader.GetDecimal(reader.GetOrdinal("methodA_GammaMfi"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_Gammainst"))) methodA_Gammainst = (double)reader.GetDecimal(reader.GetOrdinal("methodA_Gammainst"));
                        // Columns prefixed methodB_ fill the properties prefixed methodBC_. A
                        // rename on either side has to be made in GetAll as well.
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Scrfi"))) methodBC_Scrfi = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Scrfi"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Ccrfi"))) methodBC_Ccrfi = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Ccrfi"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Smin"))) methodBC_Smin = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Smin"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Cmin"))) methodBC_Cmin = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Cmin"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_GammaMfi"))) methodBC_GammaMfi = (double)reader.GetDecimal(reader.GetOrdinal("methodB_GammaMfi"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Gammainst"))) methodBC_Gammainst = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Gammainst"));
                        if (!reader.IsDBNull(reader.GetOrdinal("methodB_FRkfiR30")))
                            methodBC_FRkfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("methodB_FRkfiR30"));
                        if (!reader.IsDBNull(reader.GetOrdinal("methodB_FRkfiR60")))
                            methodBC_FRkfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("methodB_FRkfiR60"));
                        if (!reader.IsDBNull(reader.GetOrdinal("methodB_FRkfiR90")))
                            methodBC_FRkfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("methodB_FRkfiR90"));
                        if (!reader.IsDBNull(reader.GetOrdinal("methodB_FRkfiR120")))
                            methodBC_FRkfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("methodB_FRkfiR120"));
                    }
                }
                // This Close is reached only when no Get call throws; the finally block closes the
                // connection in both cases.
                reader.Close();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Path to the database file that Insert opens. GetAll sets it on each loaded anchor, and
        /// Insert's column loop skips it, so it is never written as a column.
        /// </summary>
        public string Filepath { get; set; }

        /// <summary>
        /// Insert writes ID as a literal value along with everything else, so the row it writes
        /// carries this same ID.
        /// </summary>
        public int ID { get; set; }

        public int FamilyID { get; set; }

        public string Dim { get; set; }

        /// <summary>
        /// From here through AGammacrsp, both readers fill each decimal from the column of the same
        /// name with no DBNull check. Each of these columns therefore needs a value in every row
        /// read.
        /// </summary>
        public decimal CminC1620 { get; set; }

        public decimal D0 { get; set; }

        public decimal Dv { get; set; }

        public decimal GammaMc { get; set; }

        public decimal H0 { get; set; }

        public decimal Hef { get; set; }

        public decimal Hmin { get; set; }

        public decimal HminC1215 { get; set; }

        public decimal HminC1620 { get; set; }

        public decimal ShearGammaMs { get; set; }

        public decimal SminC1215 { get; set; }

        public decimal SminC1620 { get; set; }

        public decimal Sort { get; set; }

        public decimal TensGammaMs { get; set; }

        public decimal TensNrks { get; set; }

        public decimal C1620GammaMc { get; set; }

        public decimal C1620T1 { get; set; }

        public decimal C1620T2 { get; set; }

        public decimal C1620T3 { get; set; }

        public decimal C1620T4 { get; set; }

        public decimal C1620T5 { get; set; }

        public decimal C1215GammaMc { get; set; }

        public decimal C1215T1 { get; set; }

        public decimal C1215T2 { get; set; }

        public decimal C1215T3 { get; set; }

        public decimal C1215T4 { get; set; }

        public decimal C1215T5 { get; set; }

        public decimal BendMrks { get; set; }

        public decimal BendGammaMs { get; set; }

        public decimal BCHmin { get; set; }

        public decimal AVrks { get; set; }

        public decimal ASmin { get; set; }

        public decimal ASmag { get; set; }

        public decimal AScrsp { get; set; }

        public decimal AScrn { get; set; }

        public decimal ANrks { get; set; }

        public decimal ANrkpT5 { get; set; }

        public decimal ANrkpT4 { get; set; }

        public decimal ANrkpT3 { get; set; }

        public decimal ANrkpT2 { get; set; }

        public decimal ANrkpT1 { get; set; }

        public decimal ANrkp { get; set; }

        public decimal Alf { get; set; }

        public decimal AK { get; set; }

        public decimal AGammavrks { get; set; }

        public decimal AGammavrkcp { get; set; }

        public decimal AGammavrkc { get; set; }

        public decimal AGammanrkp { get; set; }

        public decimal AGammanrkc { get; set; }

        public decimal AGammanrks { get; set; }

        public decimal AGammacrsp { get; set; }

        public string PictureText { get; set; }

        /// <summary>
        /// Holds the base-language text. Text1's setter writes here, and its getter may return a
        /// translated value instead.
        /// </summary>
        private string _text1;
        public string Text1
        {
            get
            {
                // With a selected language whose Code is "DE", this returns Text1DE when that is
                // non-empty, otherwise the base text. Setting Text1 always writes the base field,
                // so a set followed by a get can return a different string.
                return getTranslation("Text1", _text1);
            }
            set
            {
                _text1 = value;
            }
        }

        private string _text2;
        public string Text2
        {
            get
            {
                // Same lookup as Text1, with Text2 plus the language Code as the variant property
                // name.
                return getTranslation("Text2", _text2);
            }
            set
            {
                _text2 = value;
            }
        }

        private string _secondary;
        public string Secondary
        {
            get
            {
                // Same lookup as Text1, with Secondary plus the language Code as the variant
                // property name.
                return getTranslation("Secondary", _secondary);
            }
            set
            {
                _secondary = value;
            }
        }

        /// <summary>
        /// Secondary2 to Secondary4 have no per-language variants and are returned exactly as
        /// stored.
        /// </summary>
        public string Secondary2 { get; set; }

        public string Secondary3 { get; set; }

        public string Secondary4 { get; set; }

        public decimal N0rksp { get; set; }

        public int LanguageID { get; set; }

        public int ParentID { get; set; }

        public int UserID { get; set; }

        /// <summary>
        /// Neither reader fills OldID or OldParentID, so after a load they are 0 unless set in
        /// code. Insert writes them like any other property.
        /// </summary>
        public int OldID { get; set; }

        public int OldParentID { get; set; }

        public int DatafileID { get; set; }

        /// <summary>
        /// Declared decimal, but both readers load it through GetInt32, so it holds whole numbers
        /// after a read.
        /// </summary>
        public decimal SortDim { get; set; }

        /// <summary>
        /// These are the per-language companions of Text1, Text2 and Secondary. getTranslation
        /// finds them by reflection as the base name plus the language Code. Renaming one breaks
        /// its lookup without an error, and the base text is returned instead.
        /// </summary>
        public string Text1DK { get; set; }

        public string Text2DK { get; set; }

        public string SecondaryDK { get; set; }

        public string Text1ES { get; set; }

        public string Text2ES { get; set; }

        public string SecondaryES { get; set; }

        public string Text1FR { get; set; }

        public string Text2FR { get; set; }

        public string SecondaryFR { get; set; }

        public string Text1IT { get; set; }

        public string Text2IT { get; set; }

        public string SecondaryIT { get; set; }

        public string Text1DE { get; set; }

        public string Text2DE { get; set; }

        public string SecondaryDE { get; set; }

        public string Text1NL { get; set; }

        public string Text2NL { get; set; }

        public string SecondaryNL { get; set; }

        public string Text1PL { get; set; }

        public string Text2PL { get; set; }

        public string SecondaryPL { get; set; }

        /// <summary>
        /// These decimals are read without a DBNull guard in both readers, like the earlier block,
        /// and are written by Insert as en-US number literals.
        /// </summary>
        public decimal ACmin { get; set; }

        public decimal ACmag { get; set; }

        public decimal ACcrsp { get; set; }

        public decimal ACcrn { get; set; }

        public decimal AC5060 { get; set; }

        public decimal AC4050 { get; set; }

        public decimal AC3037 { get; set; }

        public decimal CB_Smag { get; set; }

        public decimal CB_Scr { get; set; }

        public decimal CB_Cmag { get; set; }

        public decimal CB_Ccr { get; set; }

        public decimal BC_GammaMc { get; set; }

        public decimal BC_C1620_Hmin { get; set; }

        public decimal BC_C1620_GammaMc { get; set; }

        public decimal BC_C1620_Cmin { get; set; }

        public decimal BC_C1620_Smin { get; set; }

        public decimal BCSmin { get; set; }

        /// <summary>
        /// The T1 to T5 values are kept as separate properties, each read from and written to its
        /// own column.
        /// </summary>
        public decimal BC_C1620_F0RkT5 { get; set; }

        public decimal BC_C1620_F0RkT4 { get; set; }

        public decimal BC_C1620_F0RkT3 { get; set; }

        public decimal BC_C1620_F0RkT2 { get; set; }

        public decimal BC_C1620_F0RkT1 { get; set; }

        public decimal BC_C1215_F0RkT5 { get; set; }

        public decimal BC_C1215_F0RkT4 { get; set; }

        public decimal BC_C1215_F0RkT3 { get; set; }

        public decimal BC_C1215_F0RkT2 { get; set; }

        public decimal BC_C1215_F0RkT1 { get; set; }

        public decimal A_s { get; set; }

        public decimal BCCmin { get; set; }

        public decimal Cmin { get; set; }

        public decimal D { get; set; }

        public decimal Df { get; set; }

        public decimal Dnom { get; set; }

        public decimal Hnom { get; set; }

        public decimal N0rkc1 { get; set; }

        public decimal NutHeight { get; set; }

        public decimal ShearVrks { get; set; }

        public decimal txtSort { get; set; }

        public decimal MRks { get; set; }

        public decimal GammaMs { get; set; }

        public decimal CcrN_C1215 { get; set; }

        public decimal CcrN_C1620 { get; set; }

        public decimal BC_F0Rk_C1215 { get; set; }

        public decimal BC_F0Rk_C1620 { get; set; }

        /// <summary>
        /// True only when the joined AnchorFire row exists and its FireC2025Enable column is true.
        /// It gates the reading of every fire value below. Insert writes it into the SQL text as
        /// True or False.
        /// </summary>
        public bool C2025FireApproved { get; set; }

        /// <summary>
        /// Fire values are double, while the other numeric values are decimal. They default to 0
        /// when the flag is false or their column is empty.
        /// </summary>
        public double M0rksfiR30 { get; set; }

        public double M0rksfiR60 { get; set; }

        public double M0rksfiR90 { get; set; }

        public double M0rksfiR120 { get; set; }

        public double methodA_Smin { get; set; }

        public double methodA_Cmin { get; set; }

        public double methodA_NrksfiR30 { get; set; }

        public double methodA_NrksfiR60 { get; set; }

        public double methodA_NrksfiR90 { get; set; }

        public double methodA_NrksfiR120 { get; set; }

        public double methodA_NrkpfiR30 { get; set; }

        public double methodA_NrkpfiR60 { get; set; }

        public double methodA_NrkpfiR90 { get; set; }

        public double methodA_NrkpfiR120 { get; set; }

        public double methodA_VrksfiR30 { get; set; }

        public double methodA_VrksfiR60 { get; set; }

        public double methodA_VrksfiR90 { get; set; }

        public double methodA_VrksfiR120 { get; set; }

        public double methodA_GammaMfi { get; set; }

        public double methodA_Gammainst { get; set; }

        /// <summary>
        /// Filled from the columns prefixed methodB_, not from columns with these property names.
        /// </summary>
        public double methodBC_Scrfi { get; set; }

        public double methodBC_Ccrfi { get; set; }

        public double methodBC_Smin { get; set; }

        public double methodBC_Cmin { get; set; }

        public double methodBC_GammaMfi { get; set; }

        public double methodBC_Gammainst { get; set; }

        public double methodBC_FRkfiR30 { get; set; }

        public double methodBC_FRkfiR60 { get; set; }

        public double methodBC_FRkfiR90 { get; set; }

        public double methodBC_FRkfiR120 { get; set; }

        /// <summary>
        /// Returns the per-language variant of a base text property, or defaultValue. Language ID 1
        /// returns the base text at once, with no reflection. Otherwise the method looks up the
        /// property named propertyName plus the selected language's Code. If no such property
        /// exists, GetProperty returns null and the chained call throws; if its value is null,
        /// ToString throws. Both are caught and give defaultValue. Example: Code "FR" with Text1FR
        /// empty returns _text1.
        /// </summary>
        private string getTranslation(string propertyName, string defaultValue)
        {
            // selectedLanguage is read on every call, so a getter's result follows language
            // changes without reloading the object.
            if(Helper.Helper.selectedLanguage.ID == 1) return defaultValue;
            string value;
            try
            {
                // GetProperty with only a name is case-sensitive, so Code must match the property
                // suffix exactly, for example "DK" for Text1DK. GetType() is the runtime type, so
                // a subclass's properties are found too.
                value = GetType().GetProperty(propertyName + Helper.Helper.selectedLanguage.Code).GetValue(this, null).ToString();
            }
            catch
            {
                return defaultValue;
            }
            // An empty variant counts as missing, so a blank translation column falls back to the
            // base text rather than showing nothing.
            if(string.IsNullOrEmpty(value)) return defaultValue;
            return value;
        }

        /// <summary>
        /// Writes this object as a new row of the Anchor table in the file named by the Filepath
        /// property. Column names come from GetProperties, so the table needs a column named after
        /// each public property except Filepath. Adding a property adds a column to the INSERT.
        /// Errors from the command are rethrown as a new Exception carrying ID and the original
        /// message, without the original exception attached as InnerException.
        /// </summary>
        public void Insert()
        {
            var oconn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            // Open is outside the try below, so a connection failure propagates unwrapped and the
            // finally block does not run for it.
            oconn.Open();
            var command = new OleDbCommand();
            command.Connection = oconn;

            // sqlP collects the column list and sqlF the values list; they are joined after the
            // loop, giving text such as "INSERT INTO Anchor(ID,FamilyID,...)VALUES(42,7,...)".
            var sqlP = new System.Text.StringBuilder();
            var sqlF = new System.Text.StringBuilder();

            sqlP.Append("INSERT INTO Anchor(");
            sqlF.Append(")VALUES(");
            sqlF.Append("");

            // en-US formatting makes decimal and double values use '.' in the SQL text on any
            // culture. For example, 12.5m becomes "12.5," rather than "12,5,", which would read as
            // two values.
            var guessLanguageUsCulture = new System.Globalization.CultureInfo("en-US");

            // Text1, Text2 and Secondary are read from their private fields here, so the text
            // written is the base-language text.
            foreach(var pi in GetType().GetProperties())
            {
                // Filepath is not a table column; skipping it keeps it out of both lists.
                if(pi.Name == "Filepath") continue;

                var value = pi.GetValue(this, null);
                if(pi.Name == "Text1") value = _text1;
                else if(pi.Name == "Text2") value = _text2;
                else if(pi.Name == "Secondary") value = _secondary;
                // The column name and its value are appended in the same iteration, so the two
                // lists stay aligned whatever order GetProperties returns.
                sqlP.Append(pi.Name + ",");
                if(pi.PropertyType == typeof(string))
                {
                    // OleDb binds '?' placeholders by position, not by name. The @ names are only
                    // labels, and parameters must be added in the same order as their
                    // placeholders, which this loop keeps. A null string is sent as an empty
                    // string.
                    sqlF.Append("?,");
                    command.Parameters.AddWithValue("@" + pi.Name, value ?? string.Empty);
                }
                else
                {
                    // Every non-string property is an int, decimal, double or bool, so none of
                    // these values is null. Each goes into the SQL text unquoted, formatted with
                    // the en-US culture.
                    sqlF.AppendFormat(guessLanguageUsCulture, "{0},", value);
                }
            }

            // Each list ends in a comma after the loop, since many properties are appended;
            // removing one character drops just that comma.
            sqlF.Remove(sqlF.Length - 1, 1);
            sqlP.Remove(sqlP.Length - 1, 1);
            // The values list already starts with ")VALUES(", so appending it closes the column
            // list and opens the values in one step.
            sqlP.Append(sqlF);
            sqlP.Append(")");
            command.CommandText = sqlP.ToString();
            try
            {
                // ExecuteNonQuery throws if the table lacks a column named after a property or a
                // value doesn't fit its column; the catch then rethrows with the anchor ID.
                command.ExecuteNonQuery();
            }
            catch(Exception e)
            {
                throw new Exception("Error happend in PELRETIX.Data.Anchor - Anchor ID: " + ID + "\nError message: " + e.Message);
            }
            finally
            {
                oconn.Close();
            }
        }

        /// <summary>
        /// Loads every Anchor row from the file at Filepath, joined with AnchorFire, into a new
        /// list; an empty table gives an empty list. The join yields one result row per matching
        /// AnchorFire row. An anchor with two fire rows therefore appears twice, and one with none
        /// appears once with C2025FireApproved false.
        /// </summary>
        public static List<Anchor> GetAll(string Filepath)
        {
            var languages = new List<Language>();
            CommonData.Language.GetAll(Helper.Helper.MUunpackDirectory);
            var AL = new List<Anchor>();
            string selectstring = "select * from Anchor left join AnchorFire on AnchorFire.anchorID = Anchor.ID";

            var conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            var cmd = new OleDbCommand(selectstring, conn);
            // As in the ID constructor, Open is outside the try, so a connection failure isn't
            // wrapped with the read-error message.
            conn.Open();
            try
            {
                var reader = cmd.ExecuteReader();
                while(reader.Read())
                {
                    // A new object for each row, so nothing from one row carries into the next; a
                    // column skipped as DBNull keeps its default.
                    var A = new Anchor();
                    // Setting Filepath lets Insert on a loaded anchor write to the same file it
                    // was read from.
                    A.Filepath = Filepath;
                    A.ID = reader.GetInt32(reader.GetOrdinal("Anchor.ID"));
                    A.FamilyID = reader.GetInt32(reader.GetOrdinal("FamilyID"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Dim"))) A.Dim = reader.GetString(reader.GetOrdinal("Dim"));
                    A.CminC1620 = reader.GetDecimal(reader.GetOrdinal("CminC1620"));
                    A.D0 = reader.GetDecimal(reader.GetOrdinal("D0"));
                    A.Dv = reader.GetDecimal(reader.GetOrdinal("Dv"));
                    A.GammaMc = reader.GetDecimal(reader.GetOrdinal("GammaMc"));
                    A.H0 = reader.GetDecimal(reader.GetOrdinal("H0"));
                    A.Hef = reader.GetDecimal(reader.GetOrdinal("Hef"));
                    A.Hmin = reader.GetDecimal(reader.GetOrdinal("Hmin"));
                    A.HminC1215 = reader.GetDecimal(reader.GetOrdinal("HminC1215"));
                    A.HminC1620 = reader.GetDecimal(reader.GetOrdinal("HminC1620"));
                    A.ShearGammaMs = reader.GetDecimal(reader.GetOrdinal("ShearGammaMs"));
                    A.SminC1215 = reader.GetDecimal(reader.GetOrdinal("SminC1215"));
                    A.SminC1620 = reader.GetDecimal(reader.GetOrdinal("SminC1620"));
                    A.Sort = reader.GetDecimal(reader.GetOrdinal("Sort"));
                    A.TensGammaMs = reader.GetDecimal(reader.GetOrdinal("TensGammaMs"));
                    A.TensNrks = reader.GetDecimal(reader.GetOrdinal("TensNrks"));
                    A.C1620GammaMc = reader.GetDecimal(reader.GetOrdinal("C1620GammaMc"));
                    A.C1620T1 = reader.GetDecimal(reader.GetOrdinal("C1620T1"));
                    A.C1620T2 = reader.GetDecimal(reader.GetOrdinal("C1620T2"));
                    A.C1620T3 = reader.GetDecimal(reader.GetOrdinal("C1620T3"));
                    A.C1620T4 = reader.GetDecimal(reader.GetOrdinal("C1620T4"));
                    A.C1620T5 = reader.GetDecimal(reader.GetOrdinal("C1620T5"));
                    A.C1215GammaMc = reader.GetDecimal(reader.GetOrdinal("C1215GammaMc"));
                    A.C1215T1 = reader.GetDecimal(reader.GetOrdinal("C1215T1"));
                    A.C1215T2 = reader.GetDecimal(reader.GetOrdinal("C1215T2"));
                    A.C1215T3 = reader.GetDecimal(reader.GetOrdinal("C1215T3"));
                    A.C1215T4 = reader.GetDecimal(reader.GetOrdinal("C1215T4"));
                    A.C1215T5 = reader.GetDecimal(reader.GetOrdinal("C1215T5"));
                    A.BendMrks = reader.GetDecimal(reader.GetOrdinal("BendMrks"));
                    A.BendGammaMs = reader.GetDecimal(reader.GetOrdinal("BendGammaMs"));
                    A.BCHmin = reader.GetDecimal(reader.GetOrdinal("BCHmin"));
                    A.AVrks = reader.GetDecimal(reader.GetOrdinal("AVrks"));
                    A.ASmin = reader.GetDecimal(reader.GetOrdinal("ASmin"));
                    A.ASmag = reader.GetDecimal(reader.GetOrdinal("ASmag"));
                    A.AScrsp = reader.GetDecimal(reader.GetOrdinal("AScrsp"));
                    A.AScrn = reader.GetDecimal(reader.GetOrdinal("AScrn"));
                    A.ANrks = reader.GetDecimal(reader.GetOrdinal("ANrks"));
                    A.ANrkp = reader.GetDecimal(reader.GetOrdinal("ANrkp"));
                    A.ANrkpT5 = reader.GetDecimal(reader.GetOrdinal("ANrkpT5"));
                    A.ANrkpT4 = reader.GetDecimal(reader.GetOrdinal("ANrkpT4"));
                    A.ANrkpT3 = reader.GetDecimal(reader.GetOrdinal("ANrkpT3"));
                    A.ANrkpT2 = reader.GetDecimal(reader.GetOrdinal("ANrkpT2"));
                    A.ANrkpT1 = reader.GetDecimal(reader.GetOrdinal("ANrkpT1"));
                    A.ANrkp = reader.GetDecimal(reader.GetOrdinal("ANrkp"));
                    A.Alf = reader.GetDecimal(reader.GetOrdinal("Alf"));
                    A.AK = reader.GetDecimal(reader.GetOrdinal("AK"));
                    A.AGammavrks = reader.GetDecimal(reader.GetOrdinal("AGammavrks"));
                    A.AGammavrkcp = reader.GetDecimal(reader.GetOrdinal("AGammavrkcp"));
                    A.AGammavrkc = reader.GetDecimal(reader.GetOrdinal("AGammavrkc"));
                    A.AGammanrkp = reader.GetDecimal(reader.GetOrdinal("AGammanrkp"));
                    A.AGammanrkc = reader.GetDecimal(reader.GetOrdinal("AGammanrkc"));
                    A.AGammanrks = reader.GetDecimal(reader.GetOrdinal("AGammanrks"));
                    A.AGammacrsp = reader.GetDecimal(reader.GetOrdinal("AGammacrsp"));
                    if(!reader.IsDBNull(reader.GetOrdinal("PictureText"))) A.PictureText = reader.GetString(reader.GetOrdinal("PictureText"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1"))) A.Text1 = reader.GetString(reader.GetOrdinal("Text1"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2"))) A.Text2 = reader.GetString(reader.GetOrdinal("Text2"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Secondary"))) A.Secondary = reader.GetString(reader.GetOrdinal("Secondary"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Secondary2"))) A.Secondary2 = reader.GetString(reader.GetOrdinal("Secondary2"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Secondary3"))) A.Secondary3 = reader.GetString(reader.GetOrdinal("Secondary3"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Secondary4"))) A.Secondary4 = reader.GetString(reader.GetOrdinal("Secondary4"));
                    A.N0rksp = reader.GetDecimal(reader.GetOrdinal("N0rksp"));
                    if(!reader.IsDBNull(reader.GetOrdinal("LanguageID"))) A.LanguageID = reader.GetInt32(reader.GetOrdinal("LanguageID"));
                    if(!reader.IsDBNull(reader.GetOrdinal("ParentID"))) A.ParentID = reader.GetInt32(reader.GetOrdinal("ParentID"));
                    if(!reader.IsDBNull(reader.GetOrdinal("UserID"))) A.UserID = reader.GetInt32(reader.GetOrdinal("UserID"));
                    if(!reader.IsDBNull(reader.GetOrdinal("DatafileID"))) A.DatafileID = reader.GetInt32(reader.GetOrdinal("DatafileID"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SortDim"))) A.SortDim = reader.GetInt32(reader.GetOrdinal("SortDim"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1DK"))) A.Text1DK = reader.GetString(reader.GetOrdinal("Text1DK"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2DK"))) A.Text2DK = reader.GetString(reader.GetOrdinal("Text2DK"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryDK"))) A.SecondaryDK = reader.GetString(reader.GetOrdinal("SecondaryDK"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1ES"))) A.Text1ES = reader.GetString(reader.GetOrdinal("Text1ES"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2ES"))) A.Text2ES = reader.GetString(reader.GetOrdinal("Text2ES"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryES"))) A.SecondaryES = reader.GetString(reader.GetOrdinal("SecondaryES"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1FR"))) A.Text1FR = reader.GetString(reader.GetOrdinal("Text1FR"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2FR"))) A.Text2FR = reader.GetString(reader.GetOrdinal("Text2FR"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryFR"))) A.SecondaryFR = reader.GetString(reader.GetOrdinal("SecondaryFR"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1IT"))) A.Text1IT = reader.GetString(reader.GetOrdinal("Text1IT"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2IT"))) A.Text2IT = reader.GetString(reader.GetOrdinal("Text2IT"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryIT"))) A.SecondaryIT = reader.GetString(reader.GetOrdinal("SecondaryIT"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1DE"))) A.Text1DE = reader.GetString(reader.GetOrdinal("Text1DE"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2DE"))) A.Text2DE = reader.GetString(reader.GetOrdinal("Text2DE"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryDE"))) A.SecondaryDE = reader.GetString(reader.GetOrdinal("SecondaryDE"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1NL"))) A.Text1NL = reader.GetString(reader.GetOrdinal("Text1NL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2NL"))) A.Text2NL = reader.GetString(reader.GetOrdinal("Text2NL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryNL"))) A.SecondaryNL = reader.GetString(reader.GetOrdinal("SecondaryNL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text1PL"))) A.Text1PL = reader.GetString(reader.GetOrdinal("Text1PL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("Text2PL"))) A.Text2PL = reader.GetString(reader.GetOrdinal("Text2PL"));
                    if(!reader.IsDBNull(reader.GetOrdinal("SecondaryPL"))) A.SecondaryPL = reader.GetString(reader.GetOrdinal("SecondaryPL"));
                    A.ACmin = reader.GetDecimal(reader.GetOrdinal("ACmin"));
                    A.ACmag = reader.GetDecimal(reader.GetOrdinal("ACmag"));
                    A.ACcrsp = reader.GetDecimal(reader.GetOrdinal("ACcrsp"));
                    A.ACcrn = reader.GetDecimal(reader.GetOrdinal("ACcrn"));
                    A.AC5060 = reader.GetDecimal(reader.GetOrdinal("AC5060"));
                    A.AC4050 = reader.GetDecimal(reader.GetOrdinal("AC4050"));
                    A.AC3037 = reader.GetDecimal(reader.GetOrdinal("AC3037"));
                    A.CB_Smag = reader.GetDecimal(reader.GetOrdinal("CB_Smag"));
                    A.CB_Scr = reader.GetDecimal(reader.GetOrdinal("CB_Scr"));
                    A.CB_Cmag = reader.GetDecimal(reader.GetOrdinal("CB_Cmag"));
                    A.CB_Ccr = reader.GetDecimal(reader.GetOrdinal("CB_Ccr"));
                    A.BC_GammaMc = reader.GetDecimal(reader.GetOrdinal("BC_GammaMc"));
                    A.BC_C1620_Hmin = reader.GetDecimal(reader.GetOrdinal("BC_C1620_Hmin"));
                    A.BC_C1620_GammaMc = reader.GetDecimal(reader.GetOrdinal("BC_C1620_GammaMc"));
                    A.BC_C1620_Cmin = reader.GetDecimal(reader.GetOrdinal("BC_C1620_Cmin"));
                    A.BC_C1620_Smin = reader.GetDecimal(reader.GetOrdinal("BC_C1620_Smin"));
                    A.BCSmin = reader.GetDecimal(reader.GetOrdinal("BCSmin"));
                    A.BC_C1620_F0RkT5 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT5"));
                    A.BC_C1620_F0RkT4 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT4"));
                    A.BC_C1620_F0RkT3 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT3"));
                    A.BC_C1620_F0RkT2 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT2"));
                    A.BC_C1620_F0RkT1 = reader.GetDecimal(reader.GetOrdinal("BC_C1620_F0RkT1"));
                    A.BC_C1215_F0RkT5 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT5"));
                    A.BC_C1215_F0RkT4 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT4"));
                    A.BC_C1215_F0RkT3 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT3"));
                    A.BC_C1215_F0RkT2 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT2"));
                    A.BC_C1215_F0RkT1 = reader.GetDecimal(reader.GetOrdinal("BC_C1215_F0RkT1"));
                    A.A_s = reader.GetDecimal(reader.GetOrdinal("A_s"));
                    A.BCCmin = reader.GetDecimal(reader.GetOrdinal("BCCmin"));
                    A.Cmin = reader.GetDecimal(reader.GetOrdinal("Cmin"));
                    A.D = reader.GetDecimal(reader.GetOrdinal("D"));
                    A.Df = reader.GetDecimal(reader.GetOrdinal("Df"));
                    A.Dnom = reader.GetDecimal(reader.GetOrdinal("Dnom"));
                    A.Hnom = reader.GetDecimal(reader.GetOrdinal("Hnom"));
                    A.N0rkc1 = reader.GetDecimal(reader.GetOrdinal("N0rkc1"));
                    A.NutHeight = reader.GetDecimal(reader.GetOrdinal("NutHeight"));
                    A.ShearVrks = reader.GetDecimal(reader.GetOrdinal("ShearVrks"));
                    A.txtSort = reader.GetDecimal(reader.GetOrdinal("txtSort"));
                    A.MRks = reader.GetDecimal(reader.GetOrdinal("MRks"));
                    A.GammaMs = reader.GetDecimal(reader.GetOrdinal("GammaMs"));
                    A.CcrN_C1215 = reader.GetDecimal(reader.GetOrdinal("CcrN_C1215"));
                    A.CcrN_C1620 = reader.GetDecimal(reader.GetOrdinal("CcrN_C1620"));
                    A.BC_F0Rk_C1215 = reader.GetDecimal(reader.GetOrdinal("BC_F0Rk_C1215"));
                    A.BC_F0Rk_C1620 = reader.GetDecimal(reader.GetOrdinal("BC_F0Rk_C1620"));
                    // An anchor with no AnchorFire row gets DBNull here from the left join, so the
                    // flag is false and none of its fire columns are read.
                    A.C2025FireApproved = !reader.IsDBNull(reader.GetOrdinal("FireC2025Enable")) && reader.GetBoolean(reader.GetOrdinal("FireC2025Enable"));
                    if(A.C2025FireApproved){
                        A.M0rksfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("M0rksfiR30"));
                        A.M0rksfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("M0rksfiR60"));
                        A.M0rksfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("M0rksfiR90"));
                        A.M0rksfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("M0rksfiR120"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_Smin"))) A.methodA_Smin = (double)reader.GetDecimal(reader.GetOrdinal("methodA_Smin"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_Cmin"))) A.methodA_Cmin = (double)reader.GetDecimal(reader.GetOrdinal("methodA_Cmin"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrksfiR30"))) A.methodA_NrksfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrksfiR30"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrksfiR60"))) A.methodA_NrksfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrksfiR60"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrksfiR90"))) A.methodA_NrksfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrksfiR90"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrksfiR120"))) A.methodA_NrksfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrksfiR120"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrkpfiR30"))) A.methodA_NrkpfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrkpfiR30"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrkpfiR60"))) A.methodA_NrkpfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrkpfiR60"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrkpfiR90"))) A.methodA_NrkpfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrkpfiR90"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_NrkpfiR120"))) A.methodA_NrkpfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_NrkpfiR120"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_VrksfiR30"))) A.methodA_VrksfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_VrksfiR30"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_VrksfiR60"))) A.methodA_VrksfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_VrksfiR60"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_VrksfiR90"))) A.methodA_VrksfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_VrksfiR90"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_VrksfiR120"))) A.methodA_VrksfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("methodA_VrksfiR120"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_GammaMfi"))) A.methodA_GammaMfi = (double)reader.GetDecimal(reader.GetOrdinal("methodA_GammaMfi"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodA_Gammainst"))) A.methodA_Gammainst = (double)reader.GetDecimal(reader.GetOrdinal("methodA_Gammainst"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Scrfi"))) A.methodBC_Scrfi = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Scrfi"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Ccrfi"))) A.methodBC_Ccrfi = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Ccrfi"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Smin"))) A.methodBC_Smin = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Smin"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Cmin"))) A.methodBC_Cmin = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Cmin"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_GammaMfi"))) A.methodBC_GammaMfi = (double)reader.GetDecimal(reader.GetOrdinal("methodB_GammaMfi"));
                        if(!reader.IsDBNull(reader.GetOrdinal("methodB_Gammainst"))) A.methodBC_Gammainst = (double)reader.GetDecimal(reader.GetOrdinal("methodB_Gammainst"));
                        if (!reader.IsDBNull(reader.GetOrdinal("methodB_FRkfiR30")))
                            A.methodBC_FRkfiR30 = (double)reader.GetDecimal(reader.GetOrdinal("methodB_FRkfiR30"));
                        if (!reader.IsDBNull(reader.GetOrdinal("methodB_FRkfiR60")))
                            A.methodBC_FRkfiR60 = (double)reader.GetDecimal(reader.GetOrdinal("methodB_FRkfiR60"));
                        if (!reader.IsDBNull(reader.GetOrdinal("methodB_FRkfiR90")))
                            A.methodBC_FRkfiR90 = (double)reader.GetDecimal(reader.GetOrdinal("methodB_FRkfiR90"));
                        if (!reader.IsDBNull(reader.GetOrdinal("methodB_FRkfiR120")))
                            A.methodBC_FRkfiR120 = (double)reader.GetDecimal(reader.GetOrdinal("methodB_FRkfiR120"));
                    }

                    AL.Add(A);
                }
                reader.Close();
            }
            catch(Exception ex)
            {
                // Any failure inside the try is rethrown, including a DBNull in an unguarded
                // decimal column or a missing column name. The new exception keeps only the
                // message text, not the original as InnerException.
                throw new Exception("Error in Anchor parameters read, " + ex.Message);
            }
            finally
            {
                // Runs after both success and the rethrow, so the connection is closed either way.
                conn.Close();
            }

            // Rows come back in the order the provider returns them. The query has no ORDER BY, so
            // a caller that needs Sort or SortDim order has to sort the list itself.
            return AL;
        }
    }
}
