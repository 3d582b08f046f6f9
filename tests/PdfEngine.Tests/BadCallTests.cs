using System.IO;
using Xunit;

namespace PdfEngine.Tests
{
    public class BadCallTests
    {
        /// <summary>
        /// Report data the engine can't read (not JSON, or no file at all) ends with a non-zero
        /// exit and a message, and leaves no PDF behind.
        /// </summary>
        [Theory]
        [InlineData("{ \"pdfInfo\": { \"fileName\": \"report.pdf\", ", true)]
        [InlineData(null, false)]
        public void UnreadableReportData_ExitsNonZero_WritesNoPdf(string content, bool writeFile)
        {
            string dir = Path.Combine(Path.GetTempPath(), "PdfEngineBadCall" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string jsonPath = Path.Combine(dir, "newpdfoutput.json");
            if (writeFile)
            {
                File.WriteAllText(jsonPath, content);
            }

            string stderr;
            int exitCode = EngineProcess.Run(jsonPath, "tornevan", out stderr);

            Assert.NotEqual(0, exitCode);
            Assert.Contains("newpdfoutput.json", stderr);
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
            Assert.Empty(Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory, "*.pdf"));
            Directory.Delete(dir, true);
        }
    }
}
