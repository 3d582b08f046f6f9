using Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TORNEVAN.Data
{
    /// <summary>
    /// The class Anchor provides get-and set-methods for all properties of the anchor.
    /// </summary>
    public class Anchor : ICloneable
    {
        /// <summary>
        /// The id of the anchor.
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// The id of the anchor's family.
        /// </summary>
        public int FamilyID { get; set; }

        /// <summary>
        /// The id of the file the anchor is saved in.
        /// </summary>
        public int DatafileID { get; set; }

        /// <summary>
        /// The id of the anchor's parent anchor.
        /// </summary>
        public int ParentID { get; set; }

        /// <summary>
        /// The anchor's 'As' value.
        /// </summary>
        public decimal As { get; set; }

        /// <summary>
        /// The anchor's 'Cccr' value.
        /// </summary>
        public decimal Cccr { get; set; }

        /// <summary>
        /// The anchor's 'Ccmin' value.
        /// </summary>
        public decimal Ccmin { get; set; }

        /// <summary>
        /// The anchor's 'Ccr' value.
        /// </summary>
        public decimal Ccr { get; set; }

        /// <summary>
        /// The anchor's 'Ccrn' value.
        /// </summary>
        public decimal Ccrn { get; set; }

        /// <summary>
        /// The anchor's 'Ccrsp' value.
        /// </summary>
        public decimal Ccrsp { get; set; }

        /// <summary>
        /// The anchor's 'Cmin' value.
        /// </summary>
        public decimal Cmin { get; set; }

        /// <summary>
        /// The anchor's 'D' value.
        /// </summary>
        public decimal D { get; set; }

        /// <summary>
        /// The anchor's 'Df' value.
        /// </summary>
        public decimal Df { get; set; }

        /// <summary>
        /// The anchor's 'Dim' value.
        /// </summary>
        public string Dim { get; set; }

        /// <summary>
        /// The anchor's 'Dnom' value.
        /// </summary>
        public decimal Dnom { get; set; }

        /// <summary>
        /// The anchor's 'Ds' value.
        /// </summary>
        public decimal Ds { get; set; }

        /// <summary>
        /// The anchor's 'Fcrk' value.
        /// </summary>
        public decimal Fcrk { get; set; }

        /// <summary>
        /// The anchor's 'Frk' value.
        /// </summary>
        public decimal Frk { get; set; }

        /// <summary>
        /// The anchor's 'Gammacrsp' value.
        /// </summary>
        public decimal Gammacrsp { get; set; }

        /// <summary>
        /// The anchor's 'Gammafrk' value.
        /// </summary>
        public decimal Gammafrk { get; set; }

        /// <summary>
        /// The anchor's 'Gammam0rks' value.
        /// </summary>
        public decimal Gammam0rks { get; set; }

        /// <summary>
        /// The anchor's 'Gammanrkc' value.
        /// </summary>
        public decimal Gammanrkc { get; set; }

        /// <summary>
        /// The anchor's 'Gammanrkp' value.
        /// </summary>
        public decimal Gammanrkp { get; set; }

        /// <summary>
        /// The anchor's 'Gammanrks' value.
        /// </summary>
        public decimal Gammanrks { get; set; }

        /// <summary>
        /// The anchor's 'Gammavrkc' value.
        /// </summary>
        public decimal Gammavrkc { get; set; }

        /// <summary>
        /// The anchor's 'Gammavrkcp' value.
        /// </summary>
        public decimal Gammavrkcp { get; set; }

        /// <summary>
        /// The anchor's 'Gammavrks' value.
        /// </summary>
        public decimal Gammavrks { get; set; }

        /// <summary>
        /// The anchor's 'H1' value.
        /// </summary>
        public decimal H1 { get; set; }

        /// <summary>
        /// The anchor's 'Heff' value.
        /// </summary>
        public decimal Heff { get; set; }

        /// <summary>
        /// The anchor's 'Hmin' value.
        /// </summary>
        public decimal Hmin { get; set; }

        /// <summary>
        /// The anchor's 'Hnom' value.
        /// </summary>
        public decimal Hnom { get; set; }

        /// <summary>
        /// The anchor's 'If' value.
        /// </summary>
        public decimal If { get; set; }

        /// <summary>
        /// The anchor's 'K' value.
        /// </summary>
        public decimal K { get; set; }

        /// <summary>
        /// The anchor's 'M0rks' value.
        /// </summary>
        public decimal M0rks { get; set; }

        /// <summary>
        /// The anchor's 'N0rkc1' value.
        /// </summary>
        public decimal N0rkc1 { get; set; }

        /// <summary>
        /// The anchor's 'N0rksp_div3' value.
        /// </summary>
        public string N0rksp_div3 { get; set; }

        /// <summary>
        /// The anchor's 'N0rksp_euro' value.
        /// </summary>
        public string N0rksp_euro { get; set; }

        /// <summary>
        /// The anchor's 'SortDim' value.
        /// </summary>
        public decimal SortDim { get; set; }

        /// <summary>
        /// The anchor's 'Ncrkp' value.
        /// </summary>
        public decimal Ncrkp { get; set; }

        /// <summary>
        /// The anchor's 'Note' value.
        /// </summary>
        public decimal Note { get; set; }

        /// <summary>
        /// The anchor's 'Nrkp' value.
        /// </summary>
        public decimal Nrkp { get; set; }

        /// <summary>
        /// The anchor's 'Nrks' value.
        /// </summary>
        public decimal Nrks { get; set; }

        /// <summary>
        /// The anchor's 'NutHeight' value.
        /// </summary>
        public decimal NutHeight { get; set; }

        /// <summary>
        /// The anchor's 'Pfile' value.
        /// </summary>
        public decimal Pfile { get; set; }

        /// <summary>
        /// The anchor's 'PictureText' value.
        /// </summary>
        public string PictureText { get; set; }

        /// <summary>
        /// The anchor's 'Psic3037' value.
        /// </summary>
        public decimal Psic3037 { get; set; }

        /// <summary>
        /// The anchor's 'Psic4050' value.
        /// </summary>        
        public decimal Psic4050 { get; set; }

        /// <summary>
        /// The anchor's 'Psic5060' value.
        /// </summary>
        public decimal Psic5060 { get; set; }

        /// <summary>
        /// The anchor's 'Psic3037c' value.
        /// </summary>
        public decimal Psic3037c { get; set; }

        /// <summary>
        /// The anchor's 'Psic4050c' value.
        /// </summary>
        public decimal Psic4050c { get; set; }

        /// <summary>
        /// The anchor's 'Psic5060c' value.
        /// </summary>
        public decimal Psic5060c { get; set; }

        /// <summary>
        /// The anchor's 'Sccr' value.
        /// </summary>
        public decimal Sccr { get; set; }

        /// <summary>
        /// The anchor's 'Scmin' value.
        /// </summary>
        public decimal Scmin { get; set; }

        /// <summary>
        /// The anchor's 'Scr' value.
        /// </summary>
        public decimal Scr { get; set; }

        /// <summary>
        /// The anchor's 'Scrn' value.
        /// </summary>
        public decimal Scrn { get; set; }

        /// <summary>
        /// The anchor's 'Scrsp' value.
        /// </summary>
        public decimal Scrsp { get; set; }

        /// <summary>
        /// The anchor's 'Secondary2' value.
        /// </summary>
        public string Secondary2 { get; set; }

        /// <summary>
        /// The anchor's 'Secondary3' value.
        /// </summary>
        public string Secondary3 { get; set; }

        /// <summary>
        /// The anchor's 'Secondary4' value.
        /// </summary>
        public string Secondary4 { get; set; }

        /// <summary>
        /// The anchor's 'Smin' value.
        /// </summary>
        public decimal Smin { get; set; }

        /// <summary>
        /// The anchor's 'Sw' value.
        /// </summary>
        public decimal Sw { get; set; }

        /// <summary>
        /// The anchor's 'Tinst' value. 
        /// </summary>
        public decimal Tinst { get; set; }

        /// <summary>
        /// The anchor's 'Vrks' value.
        /// </summary>
        public decimal Vrks { get; set; }

        /// <summary>
        /// The list of temperatures of the anchor. 
        /// </summary>
        public List<AnchorTemperature> temperatures;

        /// <summary>
        /// The list of assortments of the anchor.
        /// </summary>
        public List<Assortment> assortments;

        /// <summary>
        /// The list of text information of the anchor in the available languages.
        /// </summary>
        public List<AnchorInformation> anchor_infos;

        /// <summary>
        /// The anchor's first text. Used for dimension based selection, as the table technical.
        /// </summary>
        /// <remarks>
        /// This text refers to the first text for the anchor in the current language. 
        /// Hence, when 'get' is called the method GetText1 is called, which uses the current language.
        /// </remarks>
        public string Text1 { get { return GetText1(); } }


        /// <summary>
        /// The anchor's second text. Used for dimension based selection, as the table technical. 
        /// </summary>
        /// <remarks>
        /// This text refers to the second text for the anchor in the current language. 
        /// Hence, when 'get' is called the method GetText2 is called, which uses the current language.
        /// </remarks>
        public string Text2 { get { return GetText2(); } }

        /// <summary>
        /// The anchor's secondary text. Used for dimension based selection, as the table technical.
        /// </summary>
        /// <remarks>
        /// This text refers to the secondary text for the anchor in the current language. 
        /// Hence, when 'get' is called the method GetSecondary is called, which uses the current language.
        /// </remarks>
        public string Secondary { get { return GetSecondary(); } }

        /// <summary>
        /// A description of how the anchor is splitted.
        /// </summary>
        public string DefineSplitting { get; set; }

        /// <summary>
        /// The minimum hef.
        /// </summary>
        public int hminb { get; set; }

        public int H0 { get; set; }

        /// <summary>
        /// The minimal value of the range effective embedment depth.
        /// </summary>
        public int hefminb { get; set; }

        /// <summary>
        /// The maximum value of the range effective embedment depth.
        /// </summary>
        public int hefmaxb { get; set; }

        /// <summary>
        /// The anchor's 'hefd' value.
        /// </summary>
        public int hefd { get; set; }      

        /// <summary>
        /// Determiens whether the anchor has Seismic approval or not.
        /// </summary>
        public bool Seis_Approved { get; set; }

        /// <summary>
        /// Determines whether the anchor is in seismic category C1 or not.
        /// </summary>
        public bool Seis_C1 { get; set; }

        /// <summary>
        /// Determines whether the anchor is in seismic category C2 or not.
        /// </summary>
        public bool Seis_C2 { get; set; }

        /// <summary>
        /// The anchor's 'Nrks_seis_C1' value.
        /// </summary>
        public double Nrks_seis_C1 { get; set; }

        /// <summary>
        /// The anchor's 'Nrks_seis_C2' value.
        /// </summary>
        public double Nrks_seis_C2 { get; set; }

        /// <summary>
        /// The anchor's 'Gammanrks_seis' value.
        /// </summary>
        public double Gammanrks_seis{ get; set; }

        /// <summary>
        /// The anchor's 'Nrkp_seis_C1' value.
        /// </summary>
        public double Nrkp_seis_C1 { get; set; }

        /// <summary>
        /// The anchor's 'Nrkp_seis_C2' value.
        /// </summary>
        public double Nrkp_seis_C2 { get; set; }

        /// <summary>
        /// The anchor's 'Gammanrkp_seis' value.
        /// </summary>
        public double Gammanrkp_seis { get; set; }

        /// <summary>
        /// The anchor's 'Gammanrkc_seis' value.
        /// </summary>
        public double Gammanrkc_seis { get; set; }

        /// <summary>
        /// The anchor's 'Gammacrspc_seis' value.
        /// </summary>
        public double Gammacrspc_seis { get; set; }

        /// <summary>
        /// The anchor's 'Gammacrspcf_seis' value.
        /// </summary>
        public double Gammacrspcf_seis { get; set; }

        /// <summary>
        /// The anchor's 'Vrks_seis_C1' value.
        /// </summary>        
        public double Vrks_seis_C1 { get; set; }

        /// <summary>
        /// The anchor's 'Vrks_seis_C2' value.
        /// </summary>
        public double Vrks_seis_C2 { get; set; }

        /// <summary>
        /// The anchor's 'Gammavrks_seis' value.
        /// </summary>
        public double Gammavrks_seis { get; set; }

        /// <summary>
        /// The anchor's 'K_seis' value.
        /// </summary>
        public double K_seis { get; set; }

        /// <summary>
        /// The anchor's 'Gammavrkcp_seis' value.
        /// </summary>
        public double Gammavrkcp_seis { get; set; }

        /// <summary>
        /// The anchor's 'Gammavrkc_seis' value
        /// </summary>
        public double Gammavrkc_seis { get; set; }

        /// <summary>
        /// Determines whether the anchor has seismic undercut approval or not. 
        /// </summary>
        public bool Undercut_seis { get; set; }

        /// <summary>
        /// Determines whether the anchor has seismic method B approval or not.
        /// </summary>
        public bool MethodB_seis { get; set; }

        /// <summary>
        /// The anchor's 'Gamma2_seis' value.
        /// </summary>
        public double Gamma2_seis { get; set; }

        /// <summary>
        /// The anchor's 'Gamma2drywet_seis' value.
        /// </summary>
        public double Gamma2drywet_seis { get; set; }

        /// <summary>
        /// The anchor's 'Gamma2flooded_seis' value.
        /// </summary>
        public double Gamma2flooded_seis { get; set; }

        /// <summary>
        /// The anchor's 'Psic3037_seis' value.
        /// </summary>
        public double Psic3037_seis { get; set; }

        /// <summary>
        /// The anchor's 'Psic4050_seis' value.
        /// </summary>
        public double Psic4050_seis { get; set; }

        /// <summary>
        /// The anchor's 'Psic5060_seis' value.
        /// </summary>
        public double Psic5060_seis { get; set; }

        /// <summary>
        /// The anchor's 'psi0sus1' value.
        /// </summary>
        public double psi0sus1 { get; set; }

        /// <summary>
        /// The anchor's 'psi0sus2' value.
        /// </summary>
        public double psi0sus2 { get; set; }

        /// <summary>
        /// The anchor's 'psi0sus3' value.
        /// </summary>
        public double psi0sus3 { get; set; }

        /// <summary>
        /// The anchor's 'psi0sus4' value.
        /// </summary>
        public double psi0sus4 { get; set; }

        /// <summary>
        /// The anchor's 'psi0sus5' value.
        /// </summary>
        public double psi0sus5 { get; set; }

        /// <summary>
        /// The anchor's 'kucrn' value.
        /// </summary>
        public double kucrn { get; set; }

        /// <summary>
        /// The anchor's 'kcrn' value.
        /// </summary>
        public double kcrn { get; set; }

        /// <summary>
        /// The anchor's 'k51' value.
        /// </summary>
        public double k51 { get; set; }

        /// <summary>
        /// Determines whether the anchor has fire aproval or not.
        /// </summary>
        public bool Fire_Approved { get; set; }

        /// <summary>
        /// The fire anchor's 'Smin' value.
        /// </summary>        
        public double Fire_Smin { get; set; }

        /// <summary>
        /// The fire anchor's 'NrksfiR30' value.
        /// </summary>
        public double Fire_NrksfiR30 { get; set; }

        /// <summary>
        /// The fire anchor's 'NrksfiR60' value.
        /// </summary>
        public double Fire_NrksfiR60 { get; set; }

        /// <summary>
        /// The fire anchor's 'NrksfiR90' value.
        /// </summary>
        public double Fire_NrksfiR90 { get; set; }

        /// <summary>
        /// The fire anchor's 'NrksfiR120' value.
        /// </summary>
        public double Fire_NrksfiR120 { get; set; }

        /// <summary>
        /// The fire anchor's 'NrkpfiR30' value.
        /// </summary>
        public double Fire_NrkpfiR30 { get; set; }

        /// <summary>
        /// The fire anchor's 'NrkpfiR60' value.
        /// </summary>
        public double Fire_NrkpfiR60 { get; set; }

        /// <summary>
        /// The fire anchor's 'NrkpfiR90' value.
        /// </summary>
        public double Fire_NrkpfiR90 { get; set; }

        /// <summary>
        /// The fire anchor's 'NrkpfiR120' value.
        /// </summary>
        public double Fire_NrkpfiR120 { get; set; }

        /// <summary>
        /// The fire anchor's 'tRkR30' value.
        /// </summary>
        public double Fire_tRkR30 { get; set; }
        public double Fire_tRkR60 { get; set; }
        public double Fire_tRkR90 { get; set; }
        public double Fire_tRkR120 { get; set; }

        /// <summary>
        /// The fire anchor's 'VrksfiR30' value.
        /// </summary>
        public double Fire_VrksfiR30 { get; set; }
        public double Fire_VrksfiR60 { get; set; }
        public double Fire_VrksfiR90 { get; set; }
        public double Fire_VrksfiR120 { get; set; }

        /// <summary>
        /// The fire anchor's 'M0rksfiR30' value.
        /// </summary>
        public double Fire_M0rksfiR30 { get; set; }
        public double Fire_M0rksfiR60 { get; set; }
        public double Fire_M0rksfiR90 { get; set; }
        public double Fire_M0rksfiR120 { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_GamaMfi' value.
        /// </summary>
        public double Fire_GamaMfi { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_Gammainst' value.
        /// </summary>
        public double Fire_Gammainst { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_Gammainstdrywet' value.
        /// </summary>
        public double Fire_Gammainstdrywet { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_Gammainstflooded' value.
        /// </summary>
        public double Fire_Gammainstflooded { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_Scrfi' value.
        /// </summary>
        public double Fire_Scrfi { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_Ccrfi' value.
        /// </summary>
        public double Fire_Ccrfi { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_FRkfiR30' value.
        /// </summary>
        public double Fire_FRkfiR30 { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_FRkfiR60' value.
        /// </summary>
        public double Fire_FRkfiR60 { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_FRkfiR90' value.
        /// </summary>
        public double Fire_FRkfiR90 { get; set; }

        /// <summary>
        /// The fire anchor's 'Fire_FRkfiR120' value.
        /// </summary>
        public double Fire_FRkfiR120 { get; set; }

        /// <summary>
        /// The anchor's 'oped1' value.
        /// </summary>
        public bool oped1 { get; set; }

        /// <summary>
        /// The anchor's 'oped2' value.
        /// </summary>
        public bool oped2 { get; set; }

        /// <summary>
        /// The anchor's 'oped3' value.
        /// </summary>
        public bool oped3 { get; set; }

        /// <summary>
        /// The anchor's 'opsp' value.
        /// </summary>
        public bool opsp { get; set; }

        /// <summary>
        /// The anchor's 'ophef' value.
        /// </summary>
        public bool ophef { get; set; }

        /// <summary>
        /// The anchor's 'Ccrncalcbfactor1' value.
        /// </summary>
        public decimal Ccrncalcbfactor1 { get; set; }

        /// <summary>
        /// The anchor's 'Ccrncalcbfactor2' value.
        /// </summary>
        public decimal Ccrncalcbfactor2 { get; set; }

        /// <summary>
        /// The anchor's 'Ccrncalcbfactor3' value.
        /// </summary>
        public decimal Ccrncalcbfactor3 { get; set; }

        /// <summary>
        /// The anchor's 'Ccrncalcbfactor4' value.
        /// </summary>
        public decimal Ccrncalcbfactor4 { get; set; }

        /// <summary>
        /// The anchor's 'Scrspcalcmab' value.
        /// </summary>
        public decimal Scrspcalcmab { get; set; }

        /// <summary>
        /// The anchor's 'Scrspcalcmib' value.
        /// </summary>
        public decimal Scrspcalcmib { get; set; }

        /// <summary>
        /// The anchor's 'Ccrncalcb' value.
        /// </summary>
        public decimal Ccrncalcb { get; set; }

        /// <summary>
        /// The anchor's 'Scrspcalcb' value.
        /// </summary>
        public decimal Scrspcalcb { get; set; }

        /// <summary>
        /// The anchor's 'hefcalc' value.
        /// </summary>
        public double hefcalc { get; set; }

        /// <summary>
        /// The anchor's 'scrNp' value.
        /// </summary>
        public double scrNp { get; set; }

        /// <summary>
        /// The anchor's 'ccrNp' value.
        /// </summary>
        public double ccrNp { get; set; }

        /// <summary>
        /// The anchor's 'Gammacrspf' value.
        /// </summary>
        public double Gammacrspf { get; set; }

        /// <summary>
        /// The anchor's 'Gammacrspcf' value.
        /// </summary>
        public double Gammacrspcf { get; set; }

        /// <summary>
        /// The anchor's 'Gammacrspc' value.
        /// </summary>
        public double Gammacrspc { get; set; }

        /// <summary>
        /// The anchor's selected long term temperature.
        /// </summary>
        public double LongTermTemperature { get; set; }

        /// <summary>
        /// The anchor's selected short term temperature.
        /// </summary>
        public double ShortTermTemperature { get; set; }

        /// <summary>
        /// The minimum edge spacing given for the anchor in the current dimension.
        /// </summary>
        public int MinSpacingEdge { get; set; }
        
        /// <summary>
        /// The key for the selected temperature of the anchor.
        /// </summary>
        public int SelectedTempKey { get; set; }


        /* For calculator usage */

        /// <summary>
        /// The assortment of the anchor selected in the assortment step of the calculator.
        /// </summary>
        public Assortment Assortment { get; set; }

        /// <summary>
        /// The temperature selected in the now stage step of the calculator. 
        /// </summary>
        public AnchorTemperature SelectedTemperature { get; set; }

        /// <summary>
        /// The temperature selected for cracked conditions in the now stage step of the calculator.
        /// </summary>
        public AnchorTemperature SelectedCrackedTemperature { get; set; }

      
        /// <summary>
        /// Gives the list of all anchors that belongs to a specific family.
        /// </summary>
        /// <param name="connection">Reference to the database.</param>
        /// <param name="familyID">The id of the family.</param>
        /// <returns>The list of all anchor that belongs to the specified family.</returns>
        internal static List<Anchor> GetAll(int connection, int familyID)
        {
            // Stays empty when the family has no anchors; null is never returned.
            var ret = new List<Anchor>();

            // The anchor_fire and anchor_seis joins are LEFT JOINs, so an anchor with no fire or
            // seismic row is still returned, with those columns empty. Anchor_ID is aliased
            // because the joined tables bring their own ID columns and a plain "ID" would be
            // ambiguous.
            string query = "SELECT *, anchor.ID as Anchor_ID FROM anchor " +
                "LEFT JOIN anchor_fire ON anchor_fire.anchorID = anchor.ID " +
                "LEFT JOIN anchor_seis ON anchor_seis.anchorID = anchor.ID " +
                "WHERE anchor.FamilyID = " + familyID;

            // familyID is an int, so joining it into the query text can only produce a number.
            var sel = HelperSQLite.getSelection(connection, query);

            //Create an anchor object for each row in the query and add it to the return list
            foreach (var row in sel.rows)
            {
                Anchor anchor = new Anchor();

                // Reads the aliased column, not "ID", so the anchor table's key is used and not a
                // joined table's.
                anchor.ID = row.GetInt("Anchor_ID", true);

                anchor.FamilyID = row.GetInt("FamilyID", true);
                anchor.DatafileID = row.GetInt("DatafileID", true);
                anchor.ParentID = row.GetInt("ParentID", true);

                anchor.Dim = row.GetString("Dim", true);

                anchor.Scmin = row.GetDecimal("Scmin", false);
                anchor.Sccr = row.GetDecimal("Sccr", false);
                anchor.Ccmin = row.GetDecimal("Ccmin", false);
                anchor.Cccr = row.GetDecimal("Cccr", false);

                anchor.Smin = row.GetDecimal("Smin", false);
                anchor.Scr = row.GetDecimal("Scr", false);

                anchor.Cmin = row.GetDecimal("Cmin", false);
                anchor.Ccr = row.GetDecimal("Ccr", false);

                anchor.Fcrk = row.GetDecimal("Fcrk", false);
                anchor.Frk = row.GetDecimal("Frk", false);

                anchor.Nrks = row.GetDecimal("Nrks", false);
                anchor.Gammanrks = row.GetDecimal("Gammanrks", false);

                anchor.Ncrkp = row.GetDecimal("Ncrkp", false);
                anchor.Nrkp = row.GetDecimal("Nrkp", false);
                anchor.Gammanrkp = row.GetDecimal("Gammanrkp", false);

                anchor.Scrsp = row.GetDecimal("Scrsp", false);
                anchor.Ccrsp = row.GetDecimal("Ccrsp", false);
                anchor.Gammacrsp = row.GetDecimal("Gammacrsp", false);

                anchor.Scrn = row.GetDecimal("Scrn", false);
                anchor.Ccrn = row.GetDecimal("Ccrn", false);
                anchor.Gammanrkc = row.GetDecimal("Gammanrkc", false);

                anchor.Vrks = row.GetDecimal("Vrks", false);
                anchor.Gammavrks = row.GetDecimal("Gammavrks", false);

                anchor.M0rks = row.GetDecimal("M0rks", false);
                anchor.Gammam0rks = row.GetDecimal("Gammam0rks", false);

                anchor.K = row.GetDecimal("K", false);

                anchor.Gammavrkcp = row.GetDecimal("Gammavrkcp", false);

                anchor.If = row.GetDecimal("If", false);

                anchor.Gammavrkc = row.GetDecimal("Gammavrkc", false);

                anchor.As = row.GetDecimal("As", false);

                anchor.Gammafrk = row.GetDecimal("Gammafrk", false);

                anchor.Psic3037 = row.GetDecimal("Psic3037", false);
                anchor.Psic4050 = row.GetDecimal("Psic4050", false);
                anchor.Psic5060 = row.GetDecimal("Psic5060", false);

                anchor.D = row.GetDecimal("D", false);

                anchor.Dnom = row.GetDecimal("Dnom", false);

                anchor.Ds = row.GetDecimal("Ds", false);

                anchor.H1 = row.GetDecimal("H1", false);

                anchor.Hnom = row.GetDecimal("Hnom", false);

                anchor.H1 = row.GetDecimal("H1", false);

                anchor.Heff = row.GetDecimal("Heff", false);

                anchor.Df = row.GetDecimal("Df", false);

                anchor.Tinst = row.GetDecimal("Tinst", false);

                anchor.Hmin = row.GetDecimal("Hmin", false);

                anchor.Sw = row.GetDecimal("Sw", false);

                anchor.NutHeight = row.GetDecimal("NutHeight", false);

                anchor.N0rkc1 = row.GetDecimal("N0rkc1", false);

                // Column names differ from property names in case or wording in several places
                // (n0rksp_div3, psic3037c, Ccrnalcb1..4, hmin2), so a rename on either side must
                // be made in both.
                anchor.N0rksp_div3 = row.GetString("n0rksp_div3", true);

                anchor.SortDim = row.GetDecimal("SortDim", true);

                anchor.Gammacrspc = row.GetDouble("Gammacrspc", false);
                anchor.Gammacrspf = row.GetDouble("Gammacrspf", false);
                anchor.Gammacrspcf = row.GetDouble("Gammacrspcf", false);

                anchor.Psic3037c = row.GetDecimal("psic3037c", true);
                anchor.Psic4050c = row.GetDecimal("psic4050c", true);
                anchor.Psic5060c = row.GetDecimal("psic5060c", true);

                //Seismic

                anchor.Seis_Approved = row.GetBool("Seis_Approved", true);

                // The seismic values are only read when the anchor is approved; otherwise they
                // keep their default false or 0, which matches the empty columns a missing
                // anchor_seis row leaves.
                if (anchor.Seis_Approved)
                {
                    anchor.Seis_C1 = row.GetBool("Seis_C1", false);
                    anchor.Seis_C2 = row.GetBool("Seis_C2", false);

                    anchor.Nrks_seis_C1 = row.GetDouble("Nrks_seis_C1", false);
                    anchor.Nrks_seis_C2 = row.GetDouble("Nrks_seis_C2", false);
                    anchor.Gammanrks_seis = row.GetDouble("Gammanrks_seis", false);

                    anchor.Nrkp_seis_C1 = row.GetDouble("Nrkp_seis_C1", false);
                    anchor.Nrkp_seis_C2 = row.GetDouble("Nrkp_seis_C2", false);
                    anchor.Gammanrkp_seis = row.GetDouble("Gammanrkp_seis", false);

                    anchor.Gammanrkc_seis = row.GetDouble("Gammanrkc_seis", false);

                    anchor.Gammacrspc_seis = row.GetDouble("Gammacrspc_seis", false);
                    anchor.Gammacrspcf_seis = row.GetDouble("Gammacrspcf_seis", false);

                    anchor.Vrks_seis_C1 = row.GetDouble("Vrks_seis_C1", false);
                    anchor.Vrks_seis_C2 = row.GetDouble("Vrks_seis_C2", false);
                    anchor.Gammavrks_seis = row.GetDouble("Gammavrks_seis", false);

                    anchor.K_seis = row.GetDouble("K_seis", false);
                    anchor.Gammavrkcp_seis = row.GetDouble("Gammavrkcp_seis", false);
                    anchor.Gammavrkc_seis = row.GetDouble("Gammavrkc_seis", false);


                    anchor.Undercut_seis = row.GetBool("Undercut_seis", false);
                    anchor.MethodB_seis = row.GetBool("MethodB_seis", false);

                    anchor.Gamma2_seis = row.GetDouble("Gamma2_seis", false);
                    anchor.Gamma2drywet_seis = row.GetDouble("Gamma2drywet_seis", false);
                    anchor.Gamma2flooded_seis = row.GetDouble("Gamma2flooded_seis", false);

                    anchor.Psic5060_seis = row.GetDouble("Psic5060_seis", false);
                    anchor.Psic3037_seis = row.GetDouble("Psic3037_seis", false);
                    anchor.Psic4050_seis = row.GetDouble("Psic4050_seis", false);

                }

                //Sustained
                anchor.psi0sus1 = row.GetDouble("psi0sus1", true);
                anchor.psi0sus2 = row.GetDouble("psi0sus2", true);
                anchor.psi0sus3 = row.GetDouble("psi0sus3", true);
                anchor.psi0sus4 = row.GetDouble("psi0sus4", true);
                anchor.psi0sus5 = row.GetDouble("psi0sus5", true);

                anchor.kucrn = row.GetDouble("kucrn", false);
                anchor.kcrn = row.GetDouble("kcrn", false);
                anchor.k51 = row.GetDouble("k51", false);

                anchor.N0rksp_euro = row.GetString("n0rksp_euro", true);


                //Fire
                anchor.Fire_Approved = row.GetBool("Fire_Approved", true);

                // The fire values are only read when the anchor is approved; otherwise they keep
                // their default 0, matching the empty columns a missing anchor_fire row leaves.
                if (anchor.Fire_Approved)
                {
                    anchor.Fire_Smin = row.GetDouble("Fire_Smin", false);

                    anchor.Fire_NrksfiR30 = row.GetDouble("Fire_NrksfiR30", false);
                    anchor.Fire_NrksfiR60 = row.GetDouble("Fire_NrksfiR60", false);
                    anchor.Fire_NrksfiR90 = row.GetDouble("Fire_NrksfiR90", false);
                    anchor.Fire_NrksfiR120 = row.GetDouble("Fire_NrksfiR120", false);

                    anchor.Fire_NrkpfiR30 = row.GetDouble("Fire_NrkpfiR30", false);
                    anchor.Fire_NrkpfiR60 = row.GetDouble("Fire_NrkpfiR60", false);
                    anchor.Fire_NrkpfiR90 = row.GetDouble("Fire_NrkpfiR90", false);
                    anchor.Fire_NrkpfiR120 = row.GetDouble("Fire_NrkpfiR120", false);

                    anchor.Fire_tRkR30 = row.GetDouble("Fire_tRkR30", false);
                    anchor.Fire_tRkR60 = row.GetDouble("Fire_tRkR60", false);
                    anchor.Fire_tRkR90 = row.GetDouble("Fire_tRkR90", false);
                    anchor.Fire_tRkR120 = row.GetDouble("Fire_tRkR120", false);

                    anchor.Fire_VrksfiR30 = row.GetDouble("Fire_VrksfiR30", false);
                    anchor.Fire_VrksfiR60 = row.GetDouble("Fire_VrksfiR60", false);
                    anchor.Fire_VrksfiR90 = row.GetDouble("Fire_VrksfiR90", false);
                    anchor.Fire_VrksfiR120 = row.GetDouble("Fire_VrksfiR120", false);

                    anchor.Fire_M0rksfiR30 = row.GetDouble("Fire_M0rksfiR30", false);
                    anchor.Fire_M0rksfiR60 = row.GetDouble("Fire_M0rksfiR60", false);
                    anchor.Fire_M0rksfiR90 = row.GetDouble("Fire_M0rksfiR90", false);
                    anchor.Fire_M0rksfiR120 = row.GetDouble("Fire_M0rksfiR120", false);

                    anchor.Fire_GamaMfi = row.GetDouble("Fire_GamaMfi", false);

                    anchor.Fire_Gammainst = row.GetDouble("Fire_Gammainst", false);

                    anchor.Fire_Gammainstdrywet = row.GetDouble("Fire_Gammainstdrywet", false);
                    anchor.Fire_Gammainstflooded = row.GetDouble("Fire_Gammainstflooded", false);

                    anchor.Fire_Scrfi = row.GetDouble("Fire_Scrfi", false);
                    anchor.Fire_Ccrfi = row.GetDouble("Fire_Ccrfi", false);

                    anchor.Fire_FRkfiR30 = row.GetDouble("Fire_FRkfiR30", false);
                    anchor.Fire_FRkfiR60 = row.GetDouble("Fire_FRkfiR60", false);
                    anchor.Fire_FRkfiR90 = row.GetDouble("Fire_FRkfiR90", false);
                    anchor.Fire_FRkfiR120 = row.GetDouble("Fire_FRkfiR120", false);
                }

                //Define splitting
                anchor.oped1 = false;
                anchor.oped2 = false;
                anchor.oped3 = false;
                anchor.opsp = false;
                anchor.ophef = false;     
                
                // Exactly one of oped1, oped2, oped3, opsp and ophef ends up true. Codes "1" to
                // "4" choose oped2, opsp, ophef and oped3 in that order, and any other value,
                // including an empty one, chooses oped1. The switch compares text, so the stored
                // value must be exactly "1" to "4" with no padding.
                switch (row.GetString("definesplitting", true))
                {
                    case "1":
                        anchor.oped1 = false;
                        anchor.oped2 = true;
                        anchor.oped3 = false;
                        anchor.opsp = false;
                        anchor.ophef = false;
                        break;
                    case "2":
                        anchor.oped1 = false;
                        anchor.oped2 = false;
                        anchor.oped3 = false;
                        anchor.opsp = true;
                        anchor.ophef = false;
                        break;
                    case "3":
                        anchor.oped1 = false;
                        anchor.oped2 = false;
                        anchor.oped3 = false;
                        anchor.opsp = false;
                        anchor.ophef = true;
                        break;
                    case "4":
                        anchor.oped1 = false;
                        anchor.oped2 = false;
                        anchor.oped3 = true;
                        anchor.opsp = false;
                        anchor.ophef = false;
                        break;
                    // oped3 is not assigned here; it is still false from the reset above.
                    default:
                        anchor.oped1 = true;
                        anchor.oped2 = false;
                        anchor.opsp = false;
                        anchor.ophef = false;
                        break;
                }
                

                anchor.Ccrncalcbfactor1 = row.GetDecimal("Ccrncalcb1", false);
                anchor.Ccrncalcbfactor2 = row.GetDecimal("Ccrncalcb2", false);
                anchor.Ccrncalcbfactor3 = row.GetDecimal("Ccrncalcb3", false);
                anchor.Ccrncalcbfactor4 = row.GetDecimal("Ccrncalcb4", false);

                anchor.Scrspcalcmab = row.GetDecimal("Scrspcalcmab", false);
                anchor.Scrspcalcmib = row.GetDecimal("Scrspcalcmib", false);

                anchor.Ccrncalcb = row.GetDecimal("Ccrncalcb", false);
                anchor.Scrspcalcb = row.GetDecimal("Scrspcalcb", false);

                anchor.hefcalc = row.GetDouble("hefcalc", false);
                anchor.hefminb = row.GetInt("hefminb", true);
                anchor.hefmaxb = row.GetInt("hefmaxb", true);
                // hminb is read from the hmin2 column, not from a column named hminb.
                anchor.hminb = row.GetInt("hmin2", true);

                anchor.MinSpacingEdge = row.GetInt("MinSpacingEdge", true);

                //GET TEMPERATURES
                anchor.temperatures = AnchorTemperature.GetAll(connection, anchor.ID);

                //GET ASSORTMENTS
                anchor.assortments = Assortment.GetAll(connection, anchor.ID);

                //GET TEXT INFORMATION
                anchor.anchor_infos = AnchorInformation.GetAll(connection, anchor.ID);                

                ret.Add(anchor);
            }

            return ret;
        }


        /* Methods for obtaining info text in users language. Every info text is in english 
         * default but may also be loaded with different language. 
         */

        /// <summary>
        /// Gives the first text of the anchor object in users language. If the users language isn't available
        /// the English default text is used. 
        /// </summary>
        /// <returns></returns>
        public string GetText1()
        {
            string ret = "";

            // anchor_infos must be set before this getter runs; GetAll always assigns it, but an
            // Anchor built with new and never loaded leaves it null, and reading Count then
            // throws.
            if (anchor_infos.Count > 0)
            {
                // When anchor_infos is not empty but has no entry with LanguageID 1,
                // FirstOrDefault returns null and reading Text1 throws, so every anchor with any
                // text rows needs a language 1 row. When the list is empty the result stays an
                // empty string unless the selected language row supplies one.
                ret = anchor_infos.FirstOrDefault((x) => x.LanguageID == 1).Text1;
            }

            // The language is read on every call, so Text1 follows a language switch without
            // reloading the anchor.
            int langID = Helper.Helper.getSelectedLanguage();

            AnchorInformation local_anchor_info = anchor_infos.FirstOrDefault((x) => x.LanguageID == langID);

            // An entry in the selected language only replaces the language 1 text when its Text1
            // is non-empty, so a blank translation falls back to the default instead of hiding it.
            // A null Text1 on the matching entry throws here.
            if (local_anchor_info != null && local_anchor_info.Text1.Length > 0)
            {
                ret = local_anchor_info.Text1;
            }

            return ret;
        }

        /// <summary>
        /// Gives the second text of the anchor object in users language. If the users language isn't available
        /// the English default text is used. 
        /// </summary>
        /// <returns></returns>
        public string GetText2()
        {
            string ret = "";

            if (anchor_infos.Count > 0)
            {
                // Same rule as in GetText1: with rows present but none for language 1, this throws
                // on null.
                ret = anchor_infos.FirstOrDefault((x) => x.LanguageID == 1).Text2;
            }

            int langID = Helper.Helper.getSelectedLanguage();

            AnchorInformation local_anchor_info = anchor_infos.FirstOrDefault((x) => x.LanguageID == langID);

            // An empty Text2 in the selected language keeps the language 1 text; a null Text2
            // throws.
            if (local_anchor_info != null && local_anchor_info.Text2.Length > 0)
            {
                ret = local_anchor_info.Text2;
            }

            return ret;
        }
        /// <summary>
        /// Gives the secondary text of the anchor object in users language. If the users language isn't available
        /// the English default text is used. 
        /// </summary>
        /// <returns></returns>
        public string GetSecondary()
        {
            string ret = "";

            if (anchor_infos.Count > 0)
            {
                // Same rule as in GetText1: with rows present but none for language 1, this throws
                // on null.
                ret = anchor_infos.FirstOrDefault((x) => x.LanguageID == 1).Secondary;
            }

            int langID = Helper.Helper.getSelectedLanguage();

            AnchorInformation local_anchor_info = anchor_infos.FirstOrDefault((x) => x.LanguageID == langID);

            // An empty Secondary in the selected language keeps the language 1 text; a null
            // Secondary throws.
            if (local_anchor_info != null && local_anchor_info.Secondary.Length > 0)
            {
                ret = local_anchor_info.Secondary;
            }

            return ret;
        }
        


        /// <summary>
        /// Returns a deep copy of the anchor object.
        /// </summary>
        /// <returns>A deep copy of the anchor object.</returns>
        public object Clone()
        {
            // Value-type and string members are copied by assignment. Strings are immutable, so
            // sharing them between the copy and the original is harmless. Text1, Text2 and
            // Secondary are not copied because they are computed from anchor_infos.
            Anchor ret = new Anchor
            {
                ID = this.ID,
                FamilyID = this.FamilyID,
                DatafileID = this.DatafileID,
                ParentID = this.ParentID,

                As = this.As,
                Cccr = this.Cccr,
                Ccmin = this.Ccmin,
                Ccr = this.Ccr,
                Ccrn = this.Ccrn,
                Ccrsp = this.Ccrsp,
                Cmin = this.Cmin,
                D = this.D,
                Df = this.Df,
                Dim = this.Dim,
                Dnom = this.Dnom,
                Ds = this.Ds,
                Fcrk = this.Fcrk,
                Frk = this.Frk,
                Gammacrsp = this.Gammacrsp,
                Gammafrk = this.Gammafrk,
                Gammam0rks = this.Gammam0rks,

                Gammanrkc = this.Gammanrkc,
                Gammanrkp = this.Gammanrkp,
                Gammanrks = this.Gammanrks,
                Gammavrkc = this.Gammavrkc,
                Gammavrkcp = this.Gammavrkcp,
                Gammavrks = this.Gammavrks,
                H1 = this.H1,
                Heff = this.Heff,

                Hmin = this.Hmin,
                Hnom = this.Hnom,
                If = this.If,
                K = this.K,
                M0rks = this.M0rks,

                N0rkc1 = this.N0rkc1,
                N0rksp_div3 = this.N0rksp_div3,
                N0rksp_euro = this.N0rksp_euro,
                SortDim = this.SortDim,
                Ncrkp = this.Ncrkp,
                Note = this.Note,
                Nrkp = this.Nrkp,
                Nrks = this.Nrks,
                NutHeight = this.NutHeight,
                Pfile = this.Pfile,
                PictureText = this.PictureText,
                Psic3037 = this.Psic3037,
                Psic4050 = this.Psic4050,
                Psic5060 = this.Psic5060,
                Psic3037c = this.Psic3037c,
                Psic4050c = this.Psic4050c,
                Psic5060c = this.Psic5060c,

                Sccr = this.Sccr,
                Scmin = this.Scmin,
                Scr = this.Scr,
                Scrn = this.Scrn,
                Scrsp = this.Scrsp,
                Secondary2 = this.Secondary2,
                Secondary3 = this.Secondary3,
                Secondary4 = this.Secondary4,
                SelectedTempKey = this.SelectedTempKey,
                Smin = this.Smin,
                Sw = this.Sw,
                Tinst = this.Tinst,
                Vrks = this.Vrks,

                DefineSplitting = this.DefineSplitting,
                hminb = this.hminb,
                H0 = this.H0,

                hefminb = this.hefminb,
                hefmaxb = this.hefmaxb,
                hefd = this.hefd,
                Seis_Approved = this.Seis_Approved,
                Seis_C1 = this.Seis_C1,
                Seis_C2 = this.Seis_C2,
                Nrks_seis_C1 = this.Nrks_seis_C1,
                Nrks_seis_C2 = this.Nrks_seis_C2,
                Gammanrks_seis = this.Gammanrks_seis,
                Nrkp_seis_C1 = this.Nrkp_seis_C1,
                Nrkp_seis_C2 = this.Nrkp_seis_C2,
                Gammanrkp_seis = this.Gammanrkp_seis,
                Gammanrkc_seis = this.Gammanrkc_seis,
                Gammacrspc_seis = this.Gammacrspc_seis,
                Gammacrspcf_seis = this.Gammacrspcf_seis,
                Vrks_seis_C1 = this.Vrks_seis_C1,
                Vrks_seis_C2 = this.Vrks_seis_C2,
                Gammavrks_seis = this.Gammavrks_seis,
                K_seis = this.K_seis,
                Gammavrkcp_seis = this.Gammavrkcp_seis,
                Gammavrkc_seis = this.Gammavrkc_seis,
                Undercut_seis = this.Undercut_seis,
                MethodB_seis = this.MethodB_seis,
                Gamma2_seis = this.Gamma2_seis,
                Gamma2drywet_seis = this.Gamma2drywet_seis,
                Gamma2flooded_seis = this.Gamma2flooded_seis,
                Psic3037_seis = this.Psic3037_seis,
                Psic4050_seis = this.Psic4050_seis,
                Psic5060_seis = this.Psic5060_seis,

                psi0sus1 = this.psi0sus1,
                psi0sus2 = this.psi0sus2,
                psi0sus3 = this.psi0sus3,
                psi0sus4 = this.psi0sus4,
                psi0sus5 = this.psi0sus5,

                kucrn = this.kucrn,
                kcrn = this.kcrn,
                k51 = this.k51,
                Fire_Approved = this.Fire_Approved,

                Fire_Smin = this.Fire_Smin,
                Fire_NrksfiR30 = this.Fire_NrksfiR30,
                Fire_NrksfiR60 = this.Fire_NrksfiR60,
                Fire_NrksfiR90 = this.Fire_NrksfiR90,
                Fire_NrksfiR120 = this.Fire_NrksfiR120,
                Fire_NrkpfiR30 = this.Fire_NrkpfiR30,
                Fire_NrkpfiR60 = this.Fire_NrkpfiR60,
                Fire_NrkpfiR90 = this.Fire_NrkpfiR90,
                Fire_NrkpfiR120 = this.Fire_NrkpfiR120,
                Fire_tRkR30 = this.Fire_tRkR30,
                Fire_tRkR60 = this.Fire_tRkR60,
                Fire_tRkR90 = this.Fire_tRkR90,
                Fire_tRkR120 = this.Fire_tRkR120,
                Fire_VrksfiR30 = this.Fire_VrksfiR30,
                Fire_VrksfiR60 = this.Fire_VrksfiR60,
                Fire_VrksfiR90 = this.Fire_VrksfiR90,
                Fire_VrksfiR120 = this.Fire_VrksfiR120,
                Fire_M0rksfiR30 = this.Fire_M0rksfiR30,
                Fire_M0rksfiR60 = this.Fire_M0rksfiR60,
                Fire_M0rksfiR90 = this.Fire_M0rksfiR90,
                Fire_M0rksfiR120 = this.Fire_M0rksfiR120,
                Fire_GamaMfi = this.Fire_GamaMfi,
                Fire_Gammainst = this.Fire_Gammainst,
                Fire_Gammainstdrywet = this.Fire_Gammainstdrywet,
                Fire_Gammainstflooded = this.Fire_Gammainstflooded,
                Fire_Scrfi = this.Fire_Scrfi,
                Fire_Ccrfi = this.Fire_Ccrfi,
                Fire_FRkfiR30 = this.Fire_FRkfiR30,
                Fire_FRkfiR60 = this.Fire_FRkfiR60,
                Fire_FRkfiR90 = this.Fire_FRkfiR90,
                Fire_FRkfiR120 = this.Fire_FRkfiR120,

                oped1 = this.oped1,
                oped2 = this.oped2,
                oped3 = this.oped3,
                opsp = this.opsp,
                ophef = this.ophef,
                Ccrncalcbfactor1 = this.Ccrncalcbfactor1,
                Ccrncalcbfactor2 = this.Ccrncalcbfactor2,
                Ccrncalcbfactor3 = this.Ccrncalcbfactor3,
                Ccrncalcbfactor4 = this.Ccrncalcbfactor4,
                Scrspcalcmab = this.Scrspcalcmab,
                Scrspcalcmib = this.Scrspcalcmib,
                Ccrncalcb = this.Ccrncalcb,
                Scrspcalcb = this.Scrspcalcb,

                hefcalc = this.hefcalc,
                scrNp = this.scrNp,
                ccrNp = this.ccrNp,
                Gammacrspf = this.Gammacrspf,
                Gammacrspcf = this.Gammacrspcf,
                Gammacrspc = this.Gammacrspc,



                LongTermTemperature = this.LongTermTemperature,
                ShortTermTemperature = this.ShortTermTemperature,
                MinSpacingEdge = this.MinSpacingEdge

            };

            // Each list gets a new list of cloned elements, so changing an element of the copy
            // leaves the original unchanged. A null list stays null instead of becoming empty.
            ret.temperatures = this.temperatures == null ? null : this.temperatures.Select(t => (AnchorTemperature)t.Clone()).ToList();
            ret.assortments = this.assortments == null ? null : this.assortments.Select(a => (Assortment)a.Clone()).ToList();
            ret.anchor_infos = this.anchor_infos == null ? null : this.anchor_infos.Select(a => (AnchorInformation)a.Clone()).ToList();

            // The selections made in the calculator are cloned separately from the lists. The
            // copy's SelectedTemperature is therefore a different object from any element of its
            // temperatures list, even when the original held the same instance in both.
            ret.Assortment = this.Assortment != null ? (Assortment)this.Assortment.Clone() : null;
            ret.SelectedTemperature = this.SelectedTemperature != null ? (AnchorTemperature)this.SelectedTemperature.Clone() : null;
            ret.SelectedCrackedTemperature = this.SelectedCrackedTemperature != null ? (AnchorTemperature)this.SelectedCrackedTemperature.Clone() : null;

            return ret;
        }
    }
}
