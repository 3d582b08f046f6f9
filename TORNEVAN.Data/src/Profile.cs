/*
 * Reads the profile rows of one family into Profile objects. Each holds an ID, the owning family
 * ID, a name and nineteen numeric values copied column by column with GetDouble. GetAll runs on a
 * connection the caller opened and does not close it.
 */
using System.Collections.Generic;
using System.Text;
using Helper;

namespace TORNEVAN.Data
{
    public class Profile
    {
        /// <summary>
        /// Links each profile to the family whose ID was passed to GetAll.
        /// </summary>
        public int ID { get; set; }
        public int FamilyID { get; set; }
        public string Name { get; set; }
        public double h { get; set; }
        public double b { get; set; }
        public double tw { get; set; }
        public double tf { get; set; }
        public double r1 { get; set; }
        public double r2 { get; set; }
        public double G { get; set; }
        public double A { get; set; }
        public double Iy { get; set; }
        public double Wy { get; set; }
        public double Wply { get; set; }
        public double iy1 { get; set; }
        public double Avz { get; set; }
        public double Iz { get; set; }
        public double Wz { get; set; }
        public double Wplz { get; set; }
        public double iz1 { get; set; }
        public double Zs { get; set; }
        public double Ys { get; set; }

        /// <summary>
        /// Internal, so only code in this assembly can call it; a family with no profile rows gives
        /// an empty list, and the family ID goes into the SQL as a number.
        /// </summary>
        internal static List<Profile> GetAll(int connection, int familyID)
        {
            var Profiles = new List<Profile>();

            string sql = "SELECT * FROM profile WHERE familyID = " + familyID;

            List<GenericSQLiteRow> rows = HelperSQLite.getSelection(connection, sql).rows;

            foreach (GenericSQLiteRow row in rows)
            {
                var profile = new Profile();
                // Each property is copied from the column named in its string, so renaming a
                // property or a column means changing the matching string here.
                profile.ID = row.GetInt("ID");
                profile.FamilyID = row.GetInt("familyID");
                profile.Name = row.GetString("Name");
                profile.h = row.GetDouble("h", false);
                profile.b = row.GetDouble("b", false);
                profile.tw = row.GetDouble("tw", false);
                profile.tf = row.GetDouble("tf", false);
                profile.r1 = row.GetDouble("r1", false);
                profile.r2 = row.GetDouble("r2", false);
                profile.G = row.GetDouble("G", false);
                profile.A = row.GetDouble("A", false);
                profile.Iy = row.GetDouble("Iy", false);
                profile.Wy = row.GetDouble("Wy", false);
                profile.Wply = row.GetDouble("Wply", false);
                profile.iy1 = row.GetDouble("iy1", false);
                profile.Avz = row.GetDouble("Avz", false);
                profile.Iz = row.GetDouble("Iz", false);
                profile.Wz = row.GetDouble("Wz", false);
                profile.Wplz = row.GetDouble("Wplz", false);
                profile.iz1 = row.GetDouble("iz1", false);
                profile.Zs = row.GetDouble("Zs", false);
                profile.Ys = row.GetDouble("Ys", false);

                Profiles.Add(profile);
            }

            return Profiles;
        }
    }
}
