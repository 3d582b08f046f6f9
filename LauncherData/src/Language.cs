/*
 * Represents one row of the Language table in an Access (Jet) database found at Filepath and
 * opened with the shared static password. Insert writes this instance's ID, Name and Flag as a new
 * row. Load copies table rows into this instance, and GetAll returns one new instance per row.
 */
using MdbManager;
using System;
using System.Collections.Generic;
using System.Data.OleDb;

namespace Launcher.Data
{
    public class Language
    {
        #region Properties

        public int ID { get; set; }

        public string Name { get; set; }

        public string Flag { get; set; }

        public string Filepath { get; set; }

        public Exception Error { get; set; }

        #endregion Properties

        public static string password = "<database-password>";

        public void Insert()
        {
            OleDbConnection conn = new OleDbConnection("" +
            "Provider=Microsoft.Jet.OLEDB.4.0;" +
            "Data Source=" + Filepath + "; " + "Jet OLEDB:Database Password=" + password +
            "; Persist Security Info=true;");

            conn.Open();

            OleDbCommand cmd = new OleDbCommand
            {
                Connection = conn,
                CommandText = "INSERT INTO [Language] (ID,LanguageName,Flag) VALUES(@ID,@LanguageName,@Flag)"
            };
            // The Jet OLE DB provider binds parameters by position, not by name, so these
            // AddWithValue calls must stay in the same order as the placeholders in the INSERT.
            cmd.Parameters.AddWithValue("@ID", ID);
            cmd.Parameters.AddWithValue("@LanguageName", Name);
            cmd.Parameters.AddWithValue("@Flag", Flag);

            cmd.ExecuteNonQuery();
            conn.Close();
        }

        public void Load()
        {
            string sql = "select * from Language";
            MdbManager.MdbManager mdb = new MdbManager.MdbManager(Filepath, password);
            mdb.SqReaderInit(sql);

            // Each row overwrites the same properties, so after the loop the instance holds the
            // last row read; an empty table leaves it unchanged.
            while (mdb.ReadNextLine())
            {
                ID = mdb.ReadInt("id");
                Name = mdb.ReadString("LanguageName");
                Flag = mdb.ReadString("Flag");
            }

            mdb.Close();
        }

        public static List<Language> GetAll(string Filepath)
        {
            List<Language> list = new List<Language>();

            string sql = "select * from [Language]";
            var v = new MdbManager.MdbManager(Filepath, password);
            v.SqReaderInit(sql);

            try
            {
                while (v.ReadNextLine())
                {
                    // Returned items have Filepath and Error unset, so Filepath must be assigned
                    // before Insert or Load is called on them.
                    var item = new Language
                    {
                        ID = v.ReadInt("ID"),
                        Flag = v.ReadString("Flag"),
                        Name = v.ReadString("LanguageName")
                    };
                    list.Add(item);
                }
            }
            finally
            {
                v.Close();
            }

            return list;
        }
    }
}
