/*
 * Holds one result row as text values keyed by column name, filled through setValue and read back
 * through typed getters that parse the stored text. Every getter first asks checkColumn whether
 * the column exists and has a non-empty value. A non-empty message from that check means failure,
 * and defaultOnNull then decides between returning a default and throwing an exception carrying
 * the message. The sql text is kept only so that those messages can quote the statement.
 */
namespace Helper
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    #endregion

    public class GenericSQLiteRow
    {
        
        /// <summary>
        /// Read only by checkColumn, where it is appended to every failure message.
        /// </summary>
        public string sql;
        private Dictionary<string, string> values;


        public GenericSQLiteRow(string sql)
        {
            this.sql = sql;
            // The case-insensitive comparer lets setValue("Name", ...) and GetString("NAME") reach
            // the same entry, and it stops two casings of one column from becoming duplicate keys.
            this.values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        }


        /// <summary>
        /// Adds the column if it is new and overwrites it otherwise, so the last call for a column
        /// wins.
        /// </summary>
        public void setValue(string column, string value)
        {
            if (!this.values.ContainsKey(column))
                this.values.Add(column, value);
            else
                this.values[column] = value;
        }


        /// <summary>
        /// Unlike the numeric getters, the text is returned without parsing, so any non-empty
        /// stored string succeeds. With the default defaultOnNull of true, a missing or empty
        /// column yields "".
        /// </summary>
        public string GetString(String column, bool defaultOnNull = true)
        {
            string retval;
            string columnCheck = checkColumn(column);
            if (string.IsNullOrEmpty(columnCheck))
                retval = this.values[column];
            else
            {
                if (defaultOnNull)
                    retval = "";
                else
                    throw new Exception(columnCheck);
            }
            return retval;
        }
        /// <summary>
        /// GetInt alone among the numeric getters defaults defaultOnNull to true. Parse failures
        /// such as "12.5" or "abc" become 0 under that flag and are rethrown otherwise.
        /// </summary>
        public int GetInt(String column, bool defaultOnNull = true)
        {
            int retval;
            string columnCheck = checkColumn(column);
            // Reaching this branch means checkColumn found a non-empty value, so the indexer below
            // cannot miss.
            if (string.IsNullOrEmpty(columnCheck))
            {
                try
                {
                    retval = Int32.Parse(values[column]);
                }
                catch (Exception ex)
                {
                    if (defaultOnNull)
                        retval = 0;
                    else
                        throw ex;
                }
            }
            else
            {
                if (defaultOnNull)
                    retval = 0;
                else
                    throw new Exception(columnCheck);
            }
            return retval;
        }
        public long GetLong(String column, bool defaultOnNull = false)
        {
            long retval;
            string columnCheck = checkColumn(column);
            if (string.IsNullOrEmpty(columnCheck))
            {
                try
                {
                    retval = long.Parse(values[column]);
                }
                catch (Exception ex)
                {
                    if (defaultOnNull)
                        retval = 0;
                    else
                        throw ex;
                }
            }
            else
            {
                if (defaultOnNull)
                    retval = 0;
                else
                    throw new Exception(columnCheck);
            }
            return retval;
        }
        /// <summary>
        /// Stored text is read as an integer, and only exactly 1 maps to true, so "0" or "2" give
        /// false. Text like "true" fails Int32.Parse and goes to the catch.
        /// </summary>
        public bool GetBool(String column, bool defaultOnNull = false)
        {
            bool retval;
            string columnCheck = checkColumn(column);
            if (string.IsNullOrEmpty(columnCheck))
            {
                try
                {
                    int v = Int32.Parse(values[column]);
                    retval = v == 1 ? true : false;
                }
                catch (Exception ex)
                {
                    if (defaultOnNull)
                        retval = false;
                    else
                        throw ex;
                }
            }
            else
            {
                if (defaultOnNull)
                    retval = false;
                else
                    throw new Exception(columnCheck);
            }
            return retval;
        }
        public double GetDouble(String column, bool defaultOnNull = false)
        {
            double retval;
            string columnCheck = checkColumn(column);
            if (string.IsNullOrEmpty(columnCheck))
            {
                try
                {
                    // Double.Parse follows the current culture, so whether "1.5" parses depends on
                    // the thread's decimal separator. The same holds for the float and decimal
                    // getters.
                    retval = Double.Parse(values[column]);
                }
                catch (Exception ex)
                {
                    if (defaultOnNull)
                        retval = 0;
                    else
                        throw ex;
                }
            }
            else
            {
                if (defaultOnNull)
                    retval = 0;
                else
                    throw new Exception(columnCheck);
            }
            return retval;
        }
        public float GetFloat(String column, bool defaultOnNull = false)
        {
            float retval;
            string columnCheck = checkColumn(column);
            if (string.IsNullOrEmpty(columnCheck))
            {
                try
                {
                    retval = float.Parse(values[column]);
                }
                catch (Exception ex)
                {
                    if (defaultOnNull)
                        retval = 0;
                    else
                        throw ex;
                }
            }
            else
            {
                if (defaultOnNull)
                    retval = 0;
                else
                    throw new Exception(columnCheck);
            }
            return retval;
        }
        public decimal GetDecimal(String column, bool defaultOnNull = false)
        {
            decimal retval;
            string columnCheck = checkColumn(column);
            if (string.IsNullOrEmpty(columnCheck))
            {
                try
                {
                    retval = Decimal.Parse(values[column]);
                }
                catch (Exception ex)
                {
                    if (defaultOnNull)
                        retval = 0;
                    else
                        throw ex;
                }
            }
            else
            {
                if (defaultOnNull)
                    retval = 0;
                else
                    throw new Exception(columnCheck);
            }
            return retval;
        }

        /// <summary>
        /// Stored text must be Base64, and decoding is outside any try block. A malformed value
        /// therefore throws even when defaultOnNull is true, which covers only missing or empty
        /// columns and returns null rather than an empty array.
        /// </summary>
        public byte[] GetByte(String column, bool defaultOnNull = false)
        {
            byte[] retval;
            string columnCheck = checkColumn(column);
            if (string.IsNullOrEmpty(columnCheck))
                retval = Convert.FromBase64String(values[column]);
            else
            {
                if (defaultOnNull)
                    retval = null;
                else
                    throw new Exception(columnCheck);
            }
            return retval;
        }


        /// <summary>
        /// Returns string.Empty when the column is usable, otherwise a message for the caller to
        /// throw. For example, a missing "id" with sql "SELECT a" gives: Cannot retrieve column
        /// "id" in statement: SELECT a.
        /// </summary>
        private string checkColumn(string column)
        {
            // The presence test must come first, because the indexer on the next check would throw
            // on a missing key.
            if (!this.values.ContainsKey(column))
                return "Cannot retrieve column \"" + column + "\" in statement: " + sql;
            else
            {
                // A stored null and a stored "" are both treated as having no value.
                if (string.IsNullOrEmpty(this.values[column]))
                    return "The column \"" + column + "\" has no value in statement: " + sql;
            }
            return string.Empty;
        }

    }
}
