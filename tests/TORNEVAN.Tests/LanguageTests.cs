/*
 * Loads language 1's words from the SQLite folder and installs them with UpdateLangSetting. A
 * known code gives its text, and an unknown code comes back as the code itself. With a non-numeric
 * language and a missing folder, GetAll returns an empty list instead of throwing.
 */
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
            List<LanguageText> words = LanguageText.GetAll(SQLiteDirectory, "1", "tornevan");
            TornevanHelper.UpdateLangSetting(new Language { ID = 1 }, words, false);

            Assert.Equal("Yes", TornevanHelper.getWords("0001"));
            Assert.Equal("0999", TornevanHelper.getWords("0999"));
        }

        [Fact]
        public void NonNumericLanguageGivesNoWords()
        {
            Assert.Empty(LanguageText.GetAll(Path.Combine(SQLiteDirectory, "missing"), "en"));
        }
    }
}
