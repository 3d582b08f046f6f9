using PELRETIX.Data;
using Xunit;

namespace PELRETIX.Tests
{
    /// <summary>
    /// The parts of PELRETIX.Data that run without the Jet provider: the per-language texts that a
    /// family listing shows, and the number parsing that Assortment.GetAll applies to each row.
    /// Nothing here opens an OleDbConnection (under Mono its constructor throws, and so does its
    /// finalizer).
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void TextsFollowTheLanguageSelectedAtTheStart()
        {
            CommonData.Language before = global::Helper.Helper.selectedLanguage;
            try
            {
                var family = new Family { Anchorname = "Anchor", Approval = "Approval", Type = "Type", AnchorDE = "Dübel", ApprovalDE = "" };
                var assortment = new Assortment { Realname = "Name", RealnameDE = "Name DE" };
                var anchor = new Anchor { Text1 = "Text", Text1DE = "Text DE" };

                global::Helper.Helper.selectedLanguage = new CommonData.Language { ID = 5, Code = "DE" };
                Assert.Equal("Dübel", family.Anchorname);
                Assert.Equal("Approval", family.Approval); // empty translation
                Assert.Equal("Name DE", assortment.Realname);
                Assert.Equal("Text DE", anchor.Text1);

                global::Helper.Helper.selectedLanguage = new CommonData.Language { ID = 6, Code = "UK" };
                Assert.Equal("Anchor", family.Anchorname); // no AnchorUK column

                global::Helper.Helper.selectedLanguage = new CommonData.Language { ID = 1, Code = "DE" };
                Assert.Equal("Anchor", family.Anchorname);
                Assert.Equal("Name", assortment.Realname);
                Assert.Equal("Text", anchor.Text1);
            }
            finally
            {
                global::Helper.Helper.selectedLanguage = before;
            }
        }

        [Fact]
        public void DecimalsParseWithEitherMark()
        {
            Assert.Equal(2.5m, Assortment.ConvertToDecimal("2,5"));
            Assert.Equal(2.5m, Assortment.ConvertToDecimal("2.5"));
            Assert.Equal(0m, Assortment.ConvertToDecimal(null));
            Assert.Equal(0m, Assortment.ConvertToDecimal("x"));
        }
    }
}
