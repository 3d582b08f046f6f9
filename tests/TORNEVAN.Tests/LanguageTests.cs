using System;
using System.Collections.Generic;
using System.IO;
using TORNEVAN.Data;
using Xunit;
using TornevanHelper = TORNEVAN.Helper.Helper;

namespace TORNEVAN.Tests
{
    public class LanguageTests
    {
        private static readonly string SQLiteDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "SQLite");

        [Fact]
        public void WordsLoadAndTranslate()
        {
            List<LanguageText> words = LanguageText.GetAll(SQLiteDirectory, "2", "tornevan");
            TornevanHelper.UpdateLangSetting(new Language { ID = 2 }, words, false);

            Assert.Equal("Berechnen", TornevanHelper.getWords("0005"));
            Assert.Equal("0999", TornevanHelper.getWords("0999"));
        }

        [Fact]
        public void ProgramColumnFiltersWordsAndKeysArePadded()
        {
            List<LanguageText> all = LanguageText.GetAll(SQLiteDirectory, "1");
            List<LanguageText> tornevan = LanguageText.GetAll(SQLiteDirectory, "1", "tornevan");

            Assert.Contains(all, w => w.WordKey == "0008");
            Assert.DoesNotContain(tornevan, w => w.WordKey == "0008");
            Assert.Contains(tornevan, w => w.WordKey == "0005" && w.Text == "Calculate");
        }

        [Fact]
        public void NonNumericLanguageGivesNoWordsAndMissingDatabaseThrows()
        {
            Assert.Empty(LanguageText.GetAll(Path.Combine(SQLiteDirectory, "missing"), "en"));
            Assert.ThrowsAny<Exception>(() => LanguageText.GetAll(Path.Combine(SQLiteDirectory, "missing"), "1"));
        }
    }
}
