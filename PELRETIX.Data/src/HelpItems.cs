/*
 * Reads and writes rows of the HelpItems table, each holding an ID and a WordID, in a Jet database
 * file. Insert and Load use the instance's Filepath, while GetAll takes the path as an argument.
 * Each method opens and closes its own connection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;

namespace PELRETIX.Data
{
    public class HelpItems
    {
        public int WordID { get; set; }        
        public int ID { get; set; }
        public string Filepath { get; set; }


        public void Insert()
        {

            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();
            OleDbCommand command = new OleDbCommand();
            command.Connection = conn;
            // The provider binds parameters by position, so @ID and @WordID must be added in the
            // same order as the VALUES list.
            command.CommandText = "INSERT INTO HelpItems (ID,WordID) VALUES(@ID,@WordID)";
            command.Parameters.AddWithValue("@ID", this.ID);
            command.Parameters.AddWithValue("@WordID", this.WordID);
            command.ExecuteNonQuery();
            conn.Close();
        }
        /// <summary>
        /// Reads all rows but keeps only the last one, as Int32 values like GetAll.
        /// </summary>
        public void Load()
        {
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            conn.Open();
            OleDbCommand command = new OleDbCommand("select * from HelpItems", conn);
            OleDbDataReader dr = command.ExecuteReader();
            // An empty table leaves ID and WordID unchanged. A NULL in either column makes
            // GetInt32 throw.
            while (dr.Read())
            {
                this.ID = dr.GetInt32(dr.GetOrdinal("ID"));
                this.WordID = dr.GetInt32(dr.GetOrdinal("WordID"));
            }
            dr.Close();
            command.Dispose();
            conn.Close();
        }
        /// <summary>
        /// Only WordID is filled, read as Int32 as in Load.
        /// </summary>
        public static  List<HelpItems> GetAll(string Filepath)
        {

            
            // An empty table gives an empty list.
            List<HelpItems> listofitems = new List<HelpItems>();
            string sqlCommand = "select * from HelpItems";
            OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Filepath + ";Persist Security Info=False");
            OleDbCommand command = new OleDbCommand(sqlCommand, conn);

            conn.Open();
            try
            {
                OleDbDataReader dr = command.ExecuteReader();
                while (dr.Read())
                {
                    // Each new item keeps ID 0 and a null Filepath, so items from this list need
                    // Filepath set before Insert or Load.
                    HelpItems helpitem = new HelpItems();
                    helpitem.WordID = dr.GetInt32(dr.GetOrdinal("WordID"));

                    listofitems.Add(helpitem);
                }
                dr.Close();
            }
            finally
            {

                conn.Close();
            }
            return listofitems;
        }
    }
}
