/*
 * Builds the report data for a calculated sample design whose C1p edge is 120 mm away. It checks
 * the translations, the report path, the kN conversion, the edge image and a JSON round trip. The
 * global unpack directory and word list are set before the Pdf is built and translated.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Newtonsoft.Json;
using TORNEVAN.Data;
using TORNEVAN.Project;
using Xunit;

namespace TORNEVAN.Calculate.Tests
{
    public class PdfTests
    {
        [Fact]
        public void ReportDataOfADesignNearAnEdge()
        {
            Base project = Sample.Project();
            // Only C1p is near. The other three edges stay at 1000.
            project.Edge = new Edge { C1p = 120, C1n = 1000, C2p = 1000, C2n = 1000 };
            Calculate calc = Sample.Calculation(project);
            // PreCheck must report no errors before StartCalc runs.
            Assert.Empty(calc.PreCheck());
            Family family = Sample.ShippedFamily();
            int result = calc.StartCalc(family);

            // The launcher's folder and words, read through the global Helper.Helper.
            global::Helper.Helper.ACPunpackDirectory = Sample.AcpDirectory;
            // A single word entry in the currently selected language: key 0049 reads "Zug".
            global::Helper.Helper.words = new List<CommonData.LanguageText>
            {
                new CommonData.LanguageText { LanguageId = global::Helper.Helper.selectedLanguage.ID, WordKey = "0049", Text = "Zug" }
            };

            // Takes the family, the project and its layout, the calculation, StartCalc's result
            // and a one-entry dictionary.
            var pdf = new TORNEVAN.Pdf.Pdf(family, family.Anchor, project, project.Layout, calc, false, result, 1, new Dictionary<int, double> { { 1, 0.5 } });
            pdf.SetTranslationsInPdf();
            Assert.Equal("Zug", pdf.pdfWords.Tension);
            // The report path lies under the ACP directory set above.
            Assert.StartsWith(Sample.AcpDirectory, pdf.pdfInfo.reportPath);
            // Forces in the report are in kN.
            Assert.Equal(calc.finalData.tensionLoadOnAnchor[0] / 1000, pdf.resultData.tensionLoadOnAnchor[0], 9);

            // The path ends in a separator because image names are appended to it directly (folder
            // + "image0.jpeg").
            string folder = Path.Combine(Path.GetTempPath(), "TORNEVAN.Calculate.Tests." + System.Guid.NewGuid()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            try
            {
                // The C1p edge is the only one within reach, so there is one edge image.
                pdf.CreateImages(folder);
                // Exactly one file is written: the single edge within reach gives a single image.
                Assert.Equal(new[] { folder + "image0.jpeg" }, Directory.GetFiles(folder));
                using (var image = Image.FromFile(folder + "image0.jpeg"))
                {
                    Assert.Equal(800, image.Width);
                }
            }
            finally
            {
                // The folder is removed even when an assertion above fails.
                Directory.Delete(folder, true);
            }

            // A Newtonsoft round trip; result loads, anchor reference and translated words must
            // survive it.
            var copy = JsonConvert.DeserializeObject<TORNEVAN.Pdf.Pdf>(JsonConvert.SerializeObject(pdf));
            Assert.Equal(pdf.resultData.tensionLoadOnAnchor, copy.resultData.tensionLoadOnAnchor);
            Assert.Equal(pdf.anchorData.anchorReference, copy.anchorData.anchorReference);
            Assert.Equal("Zug", copy.pdfWords.Tension);
        }
    }
}
