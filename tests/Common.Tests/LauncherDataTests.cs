/*
 * Tests LauncherData.Load against the shipped launcher database and against altered copies of it.
 * Each copy is made by ShippedData.CopyLauncherDb, which applies one SQL string. The copy's folder
 * is recorded in copies and removed again in Dispose. LoadFrom points the static
 * Helper.Helper.SQLiteUnpackDirectory at a folder and then loads from it. Because that setting is
 * shared static state, every Load must be preceded by its own assignment.
 */
using System;
using System.IO;
using System.Linq;
using Launcher.Data;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// LauncherData reads the database under Helper.Helper.SQLiteUnpackDirectory, which the launcher's
    /// start sets; the tests of this class set it one after another.
    /// </summary>
    public class LauncherDataTests : IDisposable
    {
        /// <summary>
        /// Folders made by this test instance; xUnit builds a new instance for each test and
        /// disposes it afterwards, so each test removes only its own copies.
        /// </summary>
        private readonly System.Collections.Generic.List<string> copies = new System.Collections.Generic.List<string>();

        private string CopyLauncherDb(string sql)
        {
            string dir = ShippedData.CopyLauncherDb(sql);
            copies.Add(dir);
            return dir;
        }

        /// <summary>
        /// Only copies are listed here, so the shipped Data/SQLite folder is never deleted.
        /// </summary>
        public void Dispose()
        {
            foreach (string dir in copies)
                Directory.Delete(dir, true);
        }

        private static LauncherData LoadFrom(string directory)
        {
            // Stored with a trailing separator, the same form ModulesTests uses when it sets this
            // directory.
            Helper.Helper.SQLiteUnpackDirectory = directory + Path.DirectorySeparatorChar;
            var data = new LauncherData();
            data.Load();
            return data;
        }

        [Fact]
        public void LoadReadsCompanyEnabledModulesAndTheirProgramData()
        {
            // Reads the shipped database unchanged, so these values are those the build places in
            // Data/SQLite.
            var data = LoadFrom(ShippedData.Directory);

            Assert.Equal("Engineering Suite", data.Company);
            Assert.NotEmpty(data.Icon);
            Assert.True(data.AbilitationTORNEVAN && data.AbilitationZALDETIX && data.AbilitationREB);
            Assert.False(data.AbilitationMUF || data.AbilitationETICS || data.AbilitationMI || data.AbilitationRAILING);
            // A disabled module is expected to get no program data at all, not an empty object.
            Assert.Null(data.MUF);

            foreach (var program in new[] { data.TORNEVAN, data.ZALDETIX, data.REB })
            {
                // Each enabled program's Name and ID are expected to follow its Module enum value,
                // by name and by number.
                Assert.Equal(program.Module.ToString(), program.Name);
                Assert.Equal((int)program.Module, program.ID);
                Assert.NotEmpty(program.ButtonLogo);
                Assert.NotEmpty(program.Splash);
                Assert.NotEmpty(program.PrintLogo);
                Assert.Equal(new[] { "en", "de" }, program.languages.Select(l => l.Code));
            }
            Assert.Equal("English", data.REB.languages.Single(l => l.ID == 1).Name);
        }

        [Fact]
        public void LoadFailsOnARequiredValueWithoutValue()
        {
            // Nulls one required column so the failure message can be checked to name that column.
            string dir = CopyLauncherDb("UPDATE Program_Settings SET buttonLogo = NULL WHERE program_ID = 4");

            var e = Assert.Throws<Exception>(() => LoadFrom(dir));
            Assert.Contains("\"buttonLogo\" has no value", e.Message);
        }

        [Fact]
        public void LoadNeedsSettingsOnlyForEnabledModules()
        {
            // With the settings rows for program 3 gone, Load throws while the module flags are
            // unchanged. Once MUCabilitation is also set to 0, Load succeeds, ZALDETIX is null and
            // TORNEVAN still loads.
            string dir = CopyLauncherDb("DELETE FROM Program_Settings WHERE program_ID = 3");
            Assert.Throws<ArgumentOutOfRangeException>(() => LoadFrom(dir));

            dir = CopyLauncherDb("DELETE FROM Program_Settings WHERE program_ID = 3; UPDATE Abilitation SET MUCabilitation = 0");
            var data = LoadFrom(dir);
            Assert.Null(data.ZALDETIX);
            Assert.NotNull(data.TORNEVAN);
        }

        [Fact]
        public void LoadFailsWithoutCompanyRow()
        {
            // An empty Company table is expected to end in ArgumentOutOfRangeException rather than
            // a null Company.
            string dir = CopyLauncherDb("DELETE FROM Company");

            Assert.Throws<ArgumentOutOfRangeException>(() => LoadFrom(dir));
        }
    }
}
