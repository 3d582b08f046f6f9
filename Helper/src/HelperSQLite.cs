/*
 * Keeps open SQLite connections in a locked map under rising integer IDs. getConnectionID opens a
 * database and returns its ID, and getSelection runs a query on that ID and turns each row into a
 * GenericSQLiteRow of column names and text values. closeConnection removes the ID and closes the
 * connection; after that, getSelection on the ID throws at the map lookup.
 */
namespace Helper
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Mono.Data.Sqlite;

    #endregion

    /// <summary>
    /// Opens SQLite databases under an integer ID and returns query results as GenericSQLiteRow lists,
    /// every value as the text that GenericSQLiteRow parses back.
    /// </summary>
    public static class HelperSQLite
    {
        private static readonly Dictionary<int, SqliteConnection> connections = new Dictionary<int, SqliteConnection>();
        /// <summary>
        /// IDs start at 1 and only grow, so a closed ID is never handed out again.
        /// </summary>
        private static int lastConnection = 0;

        public class SelectResult
        {
            public List<GenericSQLiteRow> rows = new List<GenericSQLiteRow>();
        }

        /// <summary>
        /// Opens the database at path; a missing file throws rather than creating an empty database.
        /// </summary>
        public static int getConnectionID(string path)
        {
            var connection = new SqliteConnection("Data Source=" + path + ";Version=3;FailIfMissing=True");
            // Open runs before the lock, so a failed open throws without using up an ID.
            connection.Open();
            lock (connections)
            {
                // Incrementing and adding under one lock keeps two callers from getting the same
                // ID.
                connections.Add(++lastConnection, connection);
                return lastConnection;
            }
        }

        public static SelectResult getSelection(int connection, string sql)
        {
            SqliteConnection conn;
            // Only the lookup is locked; the query itself runs outside the lock.
            lock (connections) conn = connections[connection];

            var result = new SelectResult();
            using (var command = new SqliteCommand(sql, conn))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var row = new GenericSQLiteRow(sql);
                    for (int i = 0; i < reader.FieldCount; i++)
                        row.setValue(reader.GetName(i), ToText(reader.GetValue(i)));
                    result.rows.Add(row);
                }
            }
            return result;
        }

        public static void closeConnection(int connection)
        {
            SqliteConnection conn;
            lock (connections)
            {
                // An unknown or already closed ID returns quietly.
                if (!connections.TryGetValue(connection, out conn)) return;
                connections.Remove(connection);
            }
            conn.Close();
        }

        private static string ToText(object value)
        {
            // A null or DBNull value becomes empty text, so every column still gets a value in the
            // row.
            if (value == null || value is DBNull) return "";
            if (value is byte[] bytes) return Convert.ToBase64String(bytes);
            if (value is bool b) return b ? "1" : "0";
            // GenericSQLiteRow parses numbers in the current culture.
            if (value is IFormattable formattable) return formattable.ToString(null, CultureInfo.CurrentCulture);
            return value.ToString();
        }
    }
}
