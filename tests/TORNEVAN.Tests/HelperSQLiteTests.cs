/*
 * Checks that getConnectionID throws for a missing SQLite path and does not create the file; the
 * GUID name rules out an existing file.
 */
using System;
using System.IO;
using Helper;
using Xunit;

namespace TORNEVAN.Tests
{
    public class HelperSQLiteTests
    {
        [Fact]
        public void MissingFileThrowsWithoutCreatingOne()
        {
            string missing = Path.Combine(Path.GetTempPath(), "tornevan-missing-" + Guid.NewGuid().ToString("N") + ".sqlite");
            Assert.ThrowsAny<Exception>(() => HelperSQLite.getConnectionID(missing));
            Assert.False(File.Exists(missing));
        }
    }
}
