/*
 * Represents a product family read from the Family table, together with its temperatures, anchors
 * and per-language information rows. GetAll builds one Family per row for a datafile ID and runs
 * further queries for each family's children. When a coating list is passed, it also links the
 * matching SteelCoating. The text and PDF ID properties are computed on every read from
 * family_infos, preferring the selected language and falling back to language 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Helper;

namespace TORNEVAN.Data
{
    public class Family : ICloneable
    {
        /// <summary>
        /// Starts as an empty list, but GetAll replaces it, and Clone sets it to null when the
        /// source list is null.
        /// </summary>
        public List<Temperature> temperatures = new List<Temperature>();

        public List<Anchor> anchors;
        /// <summary>
        /// Null on a new instance; every computed text and PDF ID property reads it and throws
        /// while it is null.
        /// </summary>
        public List<FamilyInformation> family_infos;

        public int ID { get; set; }
        public int DatafileID { get; set; }
        public int UserID { get; set; }
        public int Ceccid { get; set; }
        public bool Clamped { get; set; }
        public decimal Divation { get; set; }
        public int ImgID { get; set; }
        public int InstallationID { get; set; }
        public int LanguageID { get; set; }
        public int Option { get; set; }
        public int ParentID { get; set; }
        public int Sort { get; set; }
        public int Steel { get; set; }
        public bool YesNo { get; set; }
        public int DryWetFlooded { get; set; }
        public bool Seis_Approval { get; set; }
        public bool Euro_Approval { get; set; }
        public bool Etag_Approval { get; set; }
        public bool Fire_Approval { get; set; }

        public bool ClampedInCompr { get; set; }
        public bool NoClampedInCompr { get; set; }

        /// <summary>
        /// These properties hold no state and re-run the language lookup on each access, so they
        /// follow a change of selected language at once.
        /// </summary>
        public string AnchorName { get { return GetAnchorName(); } }
        public string Approval { get { return GetApproval(); } }
        public string Text { get { return GetText(); } }
        public string Type { get { return GetFamilyType(); } }
        public int PdfID { get { return GetPdfID(); } }
        public int PdfApprovalID { get { return GetPdfApprovalID(); } }

        public Anchor Anchor { get; set; }
        public SteelCoating SteelCoating { get; set; }

        /// <summary>
        /// id is the datafile ID. For N family rows this issues 1 + 3N queries, because each family
        /// loads its temperatures, anchors and information separately; the caller owns the
        /// connection, and it is not closed here.
        /// </summary>
        internal static List<Family> GetAll(int connection, int id, List<SteelCoating> steelCoatings = null)
        {
            List<Family> families = new List<Family>();

            string sql = "select * from Family WHERE DatafileID = " + id;

            List<GenericSQLiteRow> rows = HelperSQLite.getSelection(connection, sql).rows;

            foreach (GenericSQLiteRow row in rows)
            {
                Family tempFam = new Family();
                tempFam.ID = row.GetInt("ID");
                tempFam.ParentID = row.GetInt("ParentID");
                tempFam.Option = row.GetInt("Option");
                tempFam.Steel = row.GetInt("Steel");
                tempFam.ImgID = row.GetInt("ImgID");
                tempFam.Divation = row.GetInt("Divation");
                tempFam.Clamped = row.GetBool("Clamped");
                tempFam.DatafileID = row.GetInt("DatafileID");
                tempFam.Ceccid = row.GetInt("CECCID");
                tempFam.InstallationID = row.GetInt("InstallationID");
                tempFam.Sort = row.GetInt("Sort");
                tempFam.YesNo = row.GetBool("YesNo");
                // The column is DryWetFlood while the property is DryWetFlooded.
                tempFam.DryWetFlooded = row.GetInt("DryWetFlood");
                tempFam.Seis_Approval = row.GetBool("Seis_Approval");
                tempFam.Euro_Approval = row.GetBool("Euro_Approval");
                tempFam.Etag_Approval = row.GetBool("Etag_Approval");
                tempFam.Fire_Approval = row.GetBool("Fire_Approval");
                tempFam.ClampedInCompr = row.GetBool("ClampedInCompr");
                tempFam.NoClampedInCompr = row.GetBool("NoClampedInCompr");

                // UserID, LanguageID and the Anchor property are not set from the row and keep
                // their defaults; child rows are loaded only after ID is set, because each of
                // these queries filters on it.
                tempFam.temperatures = Temperature.GetAll(connection, tempFam.ID);
                tempFam.anchors = Anchor.GetAll(connection, tempFam.ID);
                tempFam.family_infos = FamilyInformation.GetAll(connection, tempFam.ID);

                if (steelCoatings != null)
                {
                    // Find yields null when no coating has this ID, and the property also stays
                    // null when no list is passed.
                    tempFam.SteelCoating = steelCoatings.Find(x => x.ID == tempFam.Steel);
                }

                families.Add(tempFam);
            }

            return families;
        }

        /// <summary>
        /// Starts from the language-1 entry, so family_infos must contain one or the .Anchor access
        /// throws; the selected language's entry replaces it only if that entry exists and its
        /// Anchor is non-empty. Example: with entries for languages 1 and 3, and language 3
        /// selected but holding an empty Anchor, the language-1 name is returned.
        /// </summary>
        public string GetAnchorName()
        {
            string name = family_infos.FirstOrDefault(x => x.LanguageID == 1).Anchor;
            
            int langID = Helper.Helper.getSelectedLanguage();

            FamilyInformation infos = family_infos.FirstOrDefault(x => x.LanguageID == langID);
            if (infos != null && infos.Anchor.Length != 0)
            {
                name = infos.Anchor;
            }
            
            return name;
        }

        /// <summary>
        /// Same fallback rule as GetAnchorName, applied to Approval.
        /// </summary>
        public string GetApproval()
        {
            string name = family_infos.FirstOrDefault(x => x.LanguageID == 1).Approval;

            int langID = Helper.Helper.getSelectedLanguage();

            FamilyInformation infos = family_infos.FirstOrDefault(x => x.LanguageID == langID);
            if (infos != null && infos.Approval.Length != 0)
            {
                name = infos.Approval;
            }
            
            return name;
        }

        /// <summary>
        /// Same fallback rule, applied to Type.
        /// </summary>
        public string GetFamilyType()
        {
            string name = family_infos.FirstOrDefault(x => x.LanguageID == 1).Type;

            int langID = Helper.Helper.getSelectedLanguage();

            FamilyInformation infos = family_infos.FirstOrDefault(x => x.LanguageID == langID);
            if (infos != null && infos.Type.Length != 0)
            {
                name = infos.Type;
            }
            
            return name;
        }

        /// <summary>
        /// Same fallback rule, applied to Text.
        /// </summary>
        public string GetText()
        {
            string name = family_infos.FirstOrDefault(x => x.LanguageID == 1).Text;

            int langID = Helper.Helper.getSelectedLanguage();

            FamilyInformation infos = family_infos.FirstOrDefault(x => x.LanguageID == langID);
            if (infos != null && infos.Text.Length != 0)
            {
                name = infos.Text;
            }

            return name;
        }

        /// <summary>
        /// The selected language's PdfID replaces the language-1 PdfID only when that entry's Text
        /// is non-empty, whatever its own PdfID is; with an empty Text the language-1 PdfID is
        /// returned.
        /// </summary>
        public int GetPdfID()
        {
            int id = family_infos.FirstOrDefault(x => x.LanguageID == 1).PdfID;

            int langID = Helper.Helper.getSelectedLanguage();

            FamilyInformation infos = family_infos.FirstOrDefault(x => x.LanguageID == langID);
            if (infos != null && infos.Text.Length != 0)
            {
                id = infos.PdfID;
            }

            return id;
        }

        /// <summary>
        /// Uses the same Text-based test as GetPdfID to choose between the selected language's
        /// PdfApprovalID and the language-1 one.
        /// </summary>
        public int GetPdfApprovalID()
        {
            int id = family_infos.FirstOrDefault(x => x.LanguageID == 1).PdfApprovalID;

            int langID = Helper.Helper.getSelectedLanguage();

            FamilyInformation infos = family_infos.FirstOrDefault(x => x.LanguageID == langID);
            if (infos != null && infos.Text.Length != 0)
            {
                id = infos.PdfApprovalID;
            }

            return id;
        }

        /// <summary>
        /// Lists are rebuilt from cloned items, so adding or removing items in the clone leaves the
        /// original's lists untouched. A null list stays null rather than becoming empty, because
        /// the initializer overrides the temperatures default.
        /// </summary>
        public object Clone()
        {
            var result = new Family
            {
                ID = ID,
                DatafileID = DatafileID,
                UserID = UserID,
                Ceccid = Ceccid,
                Clamped = Clamped,
                Divation = Divation,
                ImgID = ImgID,
                InstallationID = InstallationID,
                LanguageID = LanguageID,
                Option = Option,
                ParentID = ParentID,
                Sort = Sort,
                Steel = Steel,
                YesNo = YesNo,
                DryWetFlooded = DryWetFlooded,
                Seis_Approval = Seis_Approval,
                Euro_Approval = Euro_Approval,
                Etag_Approval = Etag_Approval,
                Fire_Approval = Fire_Approval,
                ClampedInCompr = ClampedInCompr,
                NoClampedInCompr = NoClampedInCompr,
                temperatures = this.temperatures?.Select(t => (Temperature)t.Clone()).ToList(),
                anchors = this.anchors?.Select(a => (Anchor)a.Clone()).ToList(),
                family_infos = this.family_infos?.Select(f => (FamilyInformation)f.Clone()).ToList(),
                Anchor = this.Anchor != null ? (Anchor)this.Anchor.Clone() : null,
                SteelCoating = this.SteelCoating != null ? (SteelCoating)this.SteelCoating.Clone() : null,
            };

            return result;
        }
    }
}
