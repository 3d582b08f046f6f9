/*
 * Checks end to end that a calculated sample project yields a PDF report with its verification
 * results. The test calculates the sample project and wraps DoCalc's static result in a Pdf
 * object. It serialises that object to JSON in a fresh temporary unpack directory and runs
 * PdfEngine.exe on the file. It then extracts the PDF's text with pdftotext and looks for the lap
 * lengths and percentages. The JSON has to be complete before the engine starts, because the
 * engine reads only that file.
 */
using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using REB.Calculate;
using Xunit;

namespace REB.Window.Tests
{
    /// <summary>
    /// Needs PdfEngine.exe in the test assembly's base directory and pdftotext on the PATH.
    /// </summary>
    public class ReportTests
    {
        /// <summary>
        /// Returns the plain text of a PDF. The "-" output argument makes pdftotext write to
        /// standard output, which is redirected here.
        /// </summary>
        private static string PdfText(string path)
        {
            ProcessStartInfo info = new ProcessStartInfo("pdftotext", "\"" + path + "\" -");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info))
            {
                // Output is read to the end before waiting, so the child can never block on a full
                // pipe while the test waits for it to exit.
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        /// <summary>
        /// The report data of a calculated project, built, translated and serialised as BuildPdf
        /// does, and passed to PdfEngine.exe as StartProcess passes it: the PDF appears where REB
        /// opens it (resourcesPath + fileName) and holds the result lines and the lap lengths.
        /// </summary>
        [Fact]
        public void CalculatedProject_GivesPdfWithTheVerificationResults()
        {
            // A random name gives each run its own folder, so leftovers from an earlier run cannot
            // satisfy the File.Exists check.
            string dir = Path.Combine(Path.GetTempPath(), "REBreport" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            // This is a global static, and the JSON path below is built from it.
            global::Helper.Helper.REBunpackDirectory = dir;
            SampleProject.Calculated();
            // DoCalc keeps the last calculation in static fields, so this read has to follow
            // Calculated().
            EvaluationData data = DoCalc.calculate.evaluationData;

            Pdf.Pdf pdfFile = new Pdf.Pdf(DoCalc.calculate, true);
            // The timestamp is precise to the second, and the engine writes the report under this
            // name.
            pdfFile.pdfInfo.fileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
            pdfFile.pdfInfo.companyName = "Reb";
            pdfFile.pdfInfo.programVersion = "1.0.0.0";
            pdfFile.pdfInfo.datafileVersion = "Database engine 1.0";
            pdfFile.pdfInfo.reportType = "long";
            // Called after the info fields are set and before serialising, so the translated texts
            // are part of the JSON.
            pdfFile.SetTranslationInPdf();
            File.WriteAllText(global::Helper.Helper.REBunpackDirectory + @"\newpdfoutput.json", JsonConvert.SerializeObject(pdfFile));

            ProcessStartInfo info = new ProcessStartInfo();
            info.FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PdfEngine.exe");
            // The engine gets the quoted JSON path and then the word "reb".
            info.Arguments = " " + "\"" + global::Helper.Helper.REBunpackDirectory + @"\newpdfoutput.json" + "\"" + " reb";
            info.UseShellExecute = false;
            // Standard error is captured so that its text becomes the assertion message if the
            // engine fails.
            info.RedirectStandardError = true;
            using (Process p = Process.Start(info))
            {
                string stderr = p.StandardError.ReadToEnd();
                // ReadToEnd returns once the engine closes stderr; WaitForExit then waits at most
                // 60 s.
                p.WaitForExit(60000);
                Assert.True(p.ExitCode == 0, stderr);
            }

            // The report path is resourcesPath followed directly by fileName, the same place REB
            // opens it.
            string pdf = pdfFile.pdfInfo.resourcesPath + pdfFile.pdfInfo.fileName;
            Assert.True(File.Exists(pdf));
            string text = PdfText(pdf);
            // The upper layer is verified as a splice, so its spliceVerification values are the
            // ones printed.
            Assert.Equal(VerificationType.Splice, data.verificationTypeUpper);
            // linst is rounded to whole millimetres, e.g. 412.6 becomes "413 mm".
            Assert.Contains(Math.Round(data.newStructure.upperLayer.spliceVerification.linst, 0) + " mm", text);
            Assert.Contains(data.newStructure.upperLayer.spliceVerification.l0final.ToString("0") + " mm", text);
            // betas is rounded to one decimal and followed by "%" with no space; the shear value
            // below is expected with a space before "%".
            Assert.Contains(Math.Round(data.existingStructure.upperLayer.betas, 1) + "%", text);
            Assert.Contains(data.newStructure.additionalShearVerification.betavs.ToString("0.0") + " %", text);
            // Removes the temporary folder and everything in it.
            Directory.Delete(dir, true);
        }
    }
}
