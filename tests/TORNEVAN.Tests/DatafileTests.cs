/*
 * Loads the datafile shipped next to the test binaries and checks the family, the three anchor
 * sizes and their assortments. It also checks that loaded rows keep their keys and point at shared
 * objects, and that text follows the selected language with a fallback. Each test loads a fresh
 * Datafile. The language test changes the static Helper.selectedLanguage and puts back the old
 * value in finally, so the other tests keep the language they started with.
 */
using System;
using System.IO;
using System.Linq;
using TORNEVAN.Data;
using Xunit;

namespace TORNEVAN.Tests
{
    public class DatafileTests
    {
        /// <summary>
        /// The path is built from the test base directory, so the Data/ACP folder must be copied to
        /// the output.
        /// </summary>
        internal static readonly string DatafilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ACP", "datafile.sqlite");

        private static Datafile Load()
        {
            var datafile = new Datafile(DatafilePath);
            // The constructor only takes the path. The lists checked below are read after Load.
            datafile.Load();
            return datafile;
        }

        [Fact]
        public void ShippedDatafileLoadsFamiliesAnchorsAndTheirParts()
        {
            Datafile datafile = Load();

            Assert.Equal(1, datafile.ID);
            Assert.Equal(24, datafile.TempLong);
            Family family = Assert.Single(datafile.families);
            Assert.Equal("Wedge anchor", family.AnchorName);
            Assert.NotEmpty(family.temperatures);
            Assert.Equal(new[] { "M10", "M12", "M16" }, datafile.anchors.Select(a => a.Dim).ToArray());
            Anchor m12 = datafile.anchors[1];
            Assert.Equal(70m, m12.Heff);
            Assert.Equal(1.5m, m12.Gammanrks);
            Assert.Equal(datafile.anchors.Count, datafile.assortments.Count);
            Assert.Equal("Wedge anchor M12 x 110", m12.assortments[0].Realname);
            Assert.NotEmpty(datafile.helpitems);
        }

        [Fact]
        public void LoadedRowsKeepTheirOwnKeysAndLinks()
        {
            Datafile datafile = Load();
            Family family = datafile.families[0];

            // The anchor key survives the joined tables' own ID columns.
            Assert.Equal(new[] { 1, 2, 3 }, datafile.anchors.Select(a => a.ID).ToArray());
            // Assert.Same checks identity: the family's anchor list and the datafile's list hold
            // the same objects, not copies.
            Assert.Same(family.anchors[2], datafile.anchors[2]);
            Assert.Same(datafile.steels[0], family.SteelCoating);
            Assert.Equal(datafile.anchors.Select(a => a.ID), datafile.assortments.Select(a => a.AnchorID));
            Assert.All(datafile.anchors, a => Assert.True(a.oped1));
            Assert.False(datafile.CrackReinforcement);
        }

        [Fact]
        public void SelectedLanguageWinsOnlyWhereItHasText()
        {
            Anchor m10 = Load().anchors[0];
            // A second, separate load. Both objects are read only after the language changes,
            // which shows that the text is picked when it is read.
            Family family = Load().families[0];
            CommonData.Language before = global::Helper.Helper.selectedLanguage;
            try
            {
                global::Helper.Helper.selectedLanguage = new CommonData.Language { ID = 2 };
                Assert.Equal("Bolzenanker", family.AnchorName);
                Assert.Equal("Stahl, galvanisch verzinkt", family.SteelCoating.Name);
                Assert.Equal("Bolzenanker M10 x 90", m10.assortments[0].Realname);
                // The article number also differs per language, not only the descriptive text.
                Assert.Equal("100010", m10.assortments[0].Artnr);
                // A language without rows falls back to language 1.
                global::Helper.Helper.selectedLanguage = new CommonData.Language { ID = 7 };
                Assert.Equal("M10 x 90", m10.Text1);
                Assert.Equal("Wedge anchor", family.AnchorName);
            }
            finally
            {
                global::Helper.Helper.selectedLanguage = before;
            }
        }
    }
}
