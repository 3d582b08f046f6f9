/*
 * Loads every profile_family row from the SQLite file at filepath and attaches to each family the
 * profiles that Profile.GetAll returns for that family's ID. GetAll opens its own connection
 * handle and shares it with each nested Profile.GetAll call. It closes the handle in a finally
 * block, so the handle is released even if a read throws.
 */
using System;
using System.Collections.Generic;
using Helper;

namespace TORNEVAN.Data {
    public class ProfileFamily {
        public int ID { get; set; }
        public string Family { get; set; }
        public int Prof_ID { get; set; }
        public string Shape { get; set; }
        public int Sort { get; set; }
        public string Prof_image { get; set; }
        public Boolean Simmetrical { get; set; }
        public Boolean Enabled { get; set; }
        public List<Profile> profiles = new List<Profile>();


        public static List<ProfileFamily> GetAll(string filepath)
        {
            // Loads the list of Profiles
            List<ProfileFamily> profilefamilies = new List<ProfileFamily>();

            string select = "SELECT * FROM profile_family";
            // Every nested read must finish before the finally block runs, because they all use
            // this same handle.
            int connection = HelperSQLite.getConnectionID(filepath);
            try
            {
                HelperSQLite.SelectResult res = HelperSQLite.getSelection(connection, select);
                foreach ( GenericSQLiteRow row in res.rows ) {
                    ProfileFamily profilefamily = new ProfileFamily();
                    profilefamily.ID = row.GetInt("ID", true);
                    profilefamily.Family = row.GetString("Family", true);
                    profilefamily.Shape = row.GetString("Shape", true);
                    profilefamily.Sort = row.GetInt("Sort", true);
                    profilefamily.Prof_image = row.GetString("Image", true);
                    profilefamily.Simmetrical = row.GetBool("Simmetrical", false);
                    profilefamily.Enabled = row.GetBool("Enabled", false);
                    profilefamily.Prof_ID = row.GetInt("Prof_ID", true);

                    // This runs one extra query per family row, and it replaces the default empty
                    // profiles list with whatever Profile.GetAll returns.
                    profilefamily.profiles = Profile.GetAll (connection, profilefamily.ID);

                    profilefamilies.Add (profilefamily);
                }
            } finally
            {
                HelperSQLite.closeConnection(connection);
            }

            return profilefamilies;
        }
    }
}
