using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Helper;
using Xunit;

namespace TORNEVAN.Tests
{
    public class HelperSQLiteTests
    {
        private static GenericSQLiteRow SelectOne(string sql)
        {
            int connection = HelperSQLite.getConnectionID(DatafileTests.DatafilePath);
            try
            {
                return Assert.Single(HelperSQLite.getSelection(connection, sql).rows);
            }
            finally
            {
                HelperSQLite.closeConnection(connection);
            }
        }

        [Fact]
        public void ValuesComeBackAsTheTextTheRowParses()
        {
            GenericSQLiteRow row = SelectOne("SELECT x'0102ff' AS blob, NULL AS novalue, 1 AS flag, 2 AS flag2, 1 AS twice, 2 AS twice, 'M10' AS dim");

            Assert.Equal(new byte[] { 1, 2, 255 }, row.GetByte("blob"));
            Assert.Equal("", row.GetString("novalue"));
            Assert.Equal(0, row.GetInt("novalue"));
            Assert.True(row.GetBool("flag"));
            Assert.False(row.GetBool("FLAG2"));
            Assert.Equal(2, row.GetInt("twice"));
            Assert.Equal("M10", row.GetString("Dim"));
            // An empty value counts as missing: required reads throw, defaulted reads give 0.
            Assert.Throws<Exception>(() => row.GetDecimal("novalue"));
            Assert.Throws<Exception>(() => row.GetDouble("absent"));
            Assert.Equal(0m, row.GetDecimal("absent", true));
        }

        [Fact]
        public void RealsRoundTripInTheCurrentCulture()
        {
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            try
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                GenericSQLiteRow row = SelectOne("SELECT 1.25 AS r, 1500000.5 AS big");
                Assert.Equal(1.25, row.GetDouble("r"));
                Assert.Equal(1.25m, row.GetDecimal("r"));
                Assert.Equal(1500000.5, row.GetDouble("big"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
            }
        }

        [Fact]
        public void MissingFileThrowsWithoutCreatingOneAndClosedConnectionsAreGone()
        {
            string missing = Path.Combine(Path.GetTempPath(), "tornevan-missing-" + Guid.NewGuid().ToString("N") + ".sqlite");
            Assert.ThrowsAny<Exception>(() => HelperSQLite.getConnectionID(missing));
            Assert.False(File.Exists(missing));

            int connection = HelperSQLite.getConnectionID(DatafileTests.DatafilePath);
            HelperSQLite.closeConnection(connection);
            HelperSQLite.closeConnection(connection);
            Assert.Throws<KeyNotFoundException>(() => HelperSQLite.getSelection(connection, "SELECT 1"));
        }
    }
}
