using System;
using System.IO;
using System.Linq;
using CommonData;
using Xunit;

namespace Common.Tests
{
    public class CommonDataTests
    {
        private static readonly string dir = ShippedData.Directory;
        private static readonly string dirWithSeparator = dir + Path.DirectorySeparatorChar;

        [Fact]
        public void SQLiteDataReadsProgramSettingsAndModuleCount()
        {
            var data = new SQLiteData();

            Assert.Equal("ZALDETIX", data.getProgramName(dir, (int)ProgramType.ZALDETIX));
            Assert.Equal(3, data.GetModNumber(dirWithSeparator));
            Assert.Equal(16, data.getProgramIcon(dir, (int)ProgramType.REB).Width);

            data.LoadData(dir, (int)ProgramType.REB);
            Assert.Equal("REB", data.programName);
            Assert.NotEmpty(data.printLogo);
            Assert.NotEmpty(data.splash);
            Assert.NotEmpty(data.icon);
        }

        [Fact]
        public void SQLiteDataOfAProgramWithoutSettings()
        {
            var data = new SQLiteData();

            Assert.Equal("", data.getProgramName(dir, (int)ProgramType.MUF));
            Assert.ThrowsAny<ArgumentException>(() => data.getProgramIcon(dir, (int)ProgramType.MUF));

            data.LoadData(dir, (int)ProgramType.REB);
            data.LoadData(dir, (int)ProgramType.MUF);
            Assert.Equal("REB", data.programName);
        }

        [Fact]
        public void LanguageReadsEveryLanguageWithItsModules()
        {
            var languages = Language.GetAll(dirWithSeparator);

            Assert.Equal(new[] { 1, 2 }, languages.Select(l => l.ID));
            var english = languages[0];
            Assert.Equal("English", english.Name);
            Assert.Equal("en", english.Code);
            Assert.NotEmpty(english.Flag);
            Assert.Equal(1, english.REB_abilitation);
            Assert.Equal(0, english.MUF_abilitation);
        }

        [Fact]
        public void LanguageTextReadsTheWordsOfOneLanguage()
        {
            var words = LanguageText.GetAll(dir, "2");

            Assert.Equal(8, words.Count);
            Assert.All(words, w => Assert.Equal(2, w.LanguageId));
            var save = words.Single(w => w.WordKey == "0004");
            Assert.Equal("Speichern", save.Text);
            Assert.True(save.launcher && save.tornevan);
        }

        [Fact]
        public void LanguageTextFiltersOnTheProgramFlag()
        {
            Assert.Equal(6, LanguageText.GetAll(dir, "1", "launcher").Count);
            Assert.DoesNotContain(LanguageText.GetAll(dir, "1", "tornevan"), w => w.WordKey == "0008");
        }

        [Fact]
        public void LanguageTextRefusesBadArgumentsWithoutReading()
        {
            string missing = Path.Combine(Path.GetTempPath(), "Common.Tests.missing");

            Assert.Empty(LanguageText.GetAll(missing, "one"));
            Assert.Empty(LanguageText.GetAll(missing, "1", "launcher = 1 OR 1"));
            Assert.ThrowsAny<Exception>(() => LanguageText.GetAll(missing, "1"));
        }

        [Fact]
        public void ReadersFailOnAMissingDatabaseAndCreateNone()
        {
            string empty = Path.Combine(Path.GetTempPath(), "Common.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(empty);

            try
            {
                Assert.ThrowsAny<Exception>(() => Language.GetAll(empty + Path.DirectorySeparatorChar));
                Assert.Empty(Directory.GetFiles(empty));
            }
            finally
            {
                Directory.Delete(empty, true);
            }
        }
    }
}
