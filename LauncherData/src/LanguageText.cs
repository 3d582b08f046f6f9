/*
 * Represents one row of the LanguageText table, holding a WordKey and its Text for a LanguageId,
 * in an Access (Jet) database at Filepath opened with the static password. Insert adds this
 * instance as a row, Load copies rows into this instance, and GetAll returns one new instance per
 * row.
 */
using MdbManager;
using System.Collections.Generic;
using System.Data.OleDb;

namespace Launcher.Data
{
    public class LanguageText
    {
        #region Properties

        public int ID { get; set; }

        public int LanguageId { get; set; }

        public string WordKey { get; set; }

        public string Text { get; set; }

        public string Filepath { get; set; }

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
                CommandText = "INSERT INTO LanguageText (ID,LanguageId,WordKey,LanguageText) VALUES(@ID,@LanguageId,@WordKey,@LanguageText)"
            };
            // Jet OLE DB binds parameters by position, so this order must match the column list in
            // the INSERT; the Text property is written to the LanguageText column.
            cmd.Parameters.AddWithValue("@ID", ID);
            cmd.Parameters.AddWithValue("@LanguageId", LanguageId);
            cmd.Parameters.AddWithValue("@WordKey", WordKey);
            cmd.Parameters.AddWithValue("@LanguageText", Text);

            cmd.ExecuteNonQuery();
            conn.Close();
        }

        public void Load()
        {
            string sql = "select * from LanguageText";
            MdbManager.MdbManager mdb = new MdbManager.MdbManager(Filepath, password);
            mdb.SqReaderInit(sql);

            // Each row overwrites the same properties, so the instance ends with the last row's
            // values; an empty table leaves it unchanged.
            while (mdb.ReadNextLine())
            {
                ID = mdb.ReadInt("id");
                LanguageId = mdb.ReadInt("LanguageId");
                WordKey = mdb.ReadString("WordKey");
                Text = mdb.ReadString("LanguageText");
            }

            mdb.Close();
        }

        public static List<LanguageText> GetAll(string Filepath)
        {
            List<LanguageText> list = new List<LanguageText>();
            MdbManager.MdbManager v = new MdbManager.MdbManager(Filepath, password);

            string sql = "select * from LanguageText";
            // SqReaderInit runs inside the try, so Close still runs if initializing the reader or
            // any read throws; returned items have Filepath unset.
            try
            {
                v.SqReaderInit(sql);

                while (v.ReadNextLine())
                {
                    var item = new LanguageText
                    {
                        ID = v.ReadInt("id"),
                        LanguageId = v.ReadInt("LanguageId"),
                        WordKey = v.ReadString("WordKey"),
                        Text = v.ReadString("LanguageText"),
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
