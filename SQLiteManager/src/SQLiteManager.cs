using System;
using Mono.Data.Sqlite;

namespace SQLiteManager
{
    /// <summary>
    /// Reads and writes a SQLite database with the same reader API that MdbManager offers over OleDb.
    /// </summary>
    public class SQLiteManager
    {
        private readonly string connectionString;

        private SqliteConnection myconnection;
        private SqliteCommand command;
        private SqliteDataReader sqReader;

        public SQLiteManager(string dbPath, string sqliteVersion)
        {
            connectionString = "Data Source=" + dbPath + ";Version=" + sqliteVersion + ";FailIfMissing=True";
        }

        /// <summary>
        /// Opens a new reader on sql; a reader still open from an earlier call is closed first.
        /// </summary>
        public void SqReaderInit(string sql)
        {
            // The same connection and command as an insert, then a reader on it.
            SqInsertInit(sql);
            sqReader = command.ExecuteReader();
        }

        public Boolean ReadNextLine()
        {
            return sqReader.Read();
        }

        public int ReadInt(String field)
        {
            return Convert.ToInt32(sqReader[field]);
        }

        public String ReadString(String field)
        {
            return Convert.ToString(sqReader[field]);
        }

        public byte[] ReadByte(String field)
        {
            return (byte[])sqReader[field];
        }

        public Boolean ReadBoolean(String field)
        {
            return Convert.ToBoolean(sqReader[field]);
        }

        public void Close()
        {
            if (sqReader != null) sqReader.Close();
            if (command != null) command.Dispose();
            if (myconnection != null) myconnection.Close();
            sqReader = null;
            command = null;
            myconnection = null;
        }

        public void SqInsertInit(string sql)
        {
            if (sqReader != null) Close();
            myconnection = new SqliteConnection(connectionString);
            myconnection.Open();
            command = new SqliteCommand(sql, myconnection);
        }

        public void sqInsertInt(string name, int value)
        {
            command.Parameters.AddWithValue("@" + name, value);
        }

        public void sqInsertString(string name, string value)
        {
            command.Parameters.AddWithValue("@" + name, value);
        }

        public void sqInsertImage(string name, byte[] value)
        {
            command.Parameters.AddWithValue("@" + name, value);
        }

        public void sqInsertExecute()
        {
            try
            {
                command.ExecuteNonQuery();
            }
            finally
            {
                Close();
            }
        }
    }
}
