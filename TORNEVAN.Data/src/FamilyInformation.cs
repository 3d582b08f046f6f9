/*
 * Loads the family_information rows that belong to one family and lets callers copy them. GetAll
 * filters by familyID on an open connection handle that it neither opens nor closes, and builds
 * one object per returned row. Clone copies all nine properties into a new object.
 */
using System;
using System.Collections.Generic;
using Helper;

namespace TORNEVAN.Data {
    public class FamilyInformation : ICloneable {
        public int ID { get; set; }
        public int FamilyID { get; set; }
        public int LanguageID { get; set; }
        public string Approval { get; set; }
        public string Type { get; set; }
        public string Anchor { get; set; }
        public string Text { get; set; }
        public int PdfID { get; set; }
        public int PdfApprovalID { get; set; }

        static internal List<FamilyInformation> GetAll(int connection, int familyID) {
            List<FamilyInformation> familyInformations = new List<FamilyInformation>();

            // familyID is an int, so the concatenated text is only digits and an optional minus
            // sign. For example, familyID 12 ends the query with familyID = 12, and an ID that
            // matches no rows yields an empty list.
            string select = "select * from family_information WHERE familyID = " + familyID;
            HelperSQLite.SelectResult res = HelperSQLite.getSelection(connection, select);
            foreach (GenericSQLiteRow row in res.rows) {
                FamilyInformation familyInformation = new FamilyInformation();
                familyInformation.ID = row.GetInt("ID", true);
                familyInformation.FamilyID = row.GetInt("familyID", true);
                familyInformation.LanguageID = row.GetInt("languageID", true);
                familyInformation.Approval = row.GetString("Approval", true);
                familyInformation.Type = row.GetString("Type", true);
                familyInformation.Anchor = row.GetString("Anchor", true);
                familyInformation.Text = row.GetString("Text", true);
                familyInformation.PdfID = row.GetInt("PdfID", true);
                familyInformation.PdfApprovalID = row.GetInt("PdfApprovalID", true);
                familyInformations.Add(familyInformation);
            }

            return familyInformations;
        }

        public object Clone() {
            // Every property is an int or a string, and strings are immutable, so later edits to
            // the original cannot change this copy.
            return new FamilyInformation() { ID = ID, FamilyID = FamilyID, LanguageID = LanguageID, Approval = Approval, Type = Type, Anchor = Anchor, Text = Text, PdfID = PdfID, PdfApprovalID = PdfApprovalID };

        }
    }
}
