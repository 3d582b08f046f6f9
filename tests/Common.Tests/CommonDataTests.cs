/*
 * Reads the shipped data directory through CommonData's SQLiteData, Language and LanguageText
 * classes and checks the program names, icons, module count, languages and launcher words it
 * holds.
 */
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
        /// <summary>
        /// GetModNumber and Language.GetAll are given the directory with a trailing separator; the
        /// other calls get it without one.
        /// </summary>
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
            // Loading a program that has no settings after REB leaves REB's values in place.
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
        public void LanguageTextGivesTheLaunchersWordsToHelper()
        {
            // As the launcher loads them; Helper pads a short key as LanguageText does.
            global::Helper.Helper.words = LanguageText.GetAll(dir, "1", "launcher");
            global::Helper.Helper.selectedLanguage = new Language { ID = 1 };

            Assert.Equal("Yes", global::Helper.Helper.getWords("1"));
            Assert.Equal("Update failed", global::Helper.Helper.getWords("1162"));
        }

        [Fact]
        public void LanguageTextRefusesBadArgumentsWithoutReading()
        {
            // The path does not exist, so an empty result shows that the arguments were refused
            // before any file was opened.
            string missing = Path.Combine(Path.GetTempPath(), "Common.Tests.missing");

            Assert.Empty(LanguageText.GetAll(missing, "one"));
            // A module argument that carries more than a plain name also gives an empty result.
            Assert.Empty(LanguageText.GetAll(missing, "1", "launcher = 1 OR 1"));
        }
    }
}
