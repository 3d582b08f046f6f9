using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using TORNEVAN.Data;
using TORNEVAN.Project;
using Xunit;

namespace PdfEngine.Tests
{
    public class TornevanReportTests
    {
        /// <summary>
        /// A design near one edge calculated with the shipped datafile, its report data built,
        /// translated and serialised as TORNEVAN does, its edge image drawn beside it; the engine
        /// then writes the PDF where pdfInfo names it, with the project and the decisive
        /// utilisation in its text.
        /// </summary>
        [Fact]
        public void CalculatedDesign_GivesPdfWithProjectAndDecisiveUtilisation()
        {
            string folder = Path.Combine(Path.GetTempPath(), "PdfEngineTornevan" + Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            global::Helper.Helper.ACPunpackDirectory = folder;

            Base project = new Base();
            project.Version = "2.0.1";
            project.Anchorgroup = "C";
            project.Anchorplate = new Anchorplate { bfix1 = 300, bfix2 = 300, tfix = 15, S1 = 200, S2 = 200 };
            project.Edge = new Edge { C1p = 120, C1n = 1000, C2p = 1000, C2n = 1000 };
            project.Concrete = new Concrete { Cracked = true, Quality = "C25/30", Height = 300 };
            project.DesignLoads = new DesignLoads { Nsd = 10, Vsd1 = 5, Vsd2 = 3 };
            project.Eurocode = new Eurocode { enabled = true, alphasus = 0.6m };
            project.Matrix = new Matrix { slottedgroup = "" };
            project.ProjectData.Project = "Hall 3 column base";
            project.Layout.Populate(project);

            var datafile = new Datafile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ACP", "datafile.sqlite"));
            datafile.Load();
            Family family = datafile.families[0];
            family.Anchor = family.anchors[0];
            family.Anchor.Assortment = family.Anchor.assortments[0];

            var calc = new TORNEVAN.Calculate.Calculate(project.Layout, project);
            Assert.Empty(calc.SoftPreCheck());
            Assert.Empty(calc.PreCheck());
            int result = calc.StartCalc(family);

            var pdf = new TORNEVAN.Pdf.Pdf(family, family.Anchor, project, project.Layout, calc, false, result, -1, new Dictionary<int, double>());
            pdf.pdfInfo.fileName = "report.pdf";
            pdf.pdfInfo.companyName = "Tornevan";
            pdf.pdfInfo.programVersion = "2.0.1";
            pdf.pdfInfo.datafileVersion = "1";
            pdf.pdfInfo.reportType = "tornevan";
            pdf.SetTranslationsInPdf();
            pdf.CreateImages(folder);
            string jsonPath = folder + "newpdfoutput.json";
            File.WriteAllText(jsonPath, JsonConvert.SerializeObject(pdf));

            string stderr;
            int exitCode = EngineProcess.Run(jsonPath, "tornevan", out stderr);

            Assert.True(exitCode == 0, stderr);
            string pdfPath = pdf.pdfInfo.reportPath + pdf.pdfInfo.fileName;
            Assert.True(File.Exists(pdfPath), pdfPath);
            // pdftotext reads the path as it stands, without MONO_IOMAP's mapping of '\\'.
            string text = PdfText(pdfPath.Replace('\\', '/'));
            Assert.Contains("Hall 3 column base", text);
            Assert.Contains(pdf.resultData.totalCombined.betaTotal.ToString("0") + " %", text);
            Directory.Delete(folder, true);
        }

        static string PdfText(string pdfPath)
        {
            ProcessStartInfo info = new ProcessStartInfo("pdftotext", "\"" + pdfPath + "\" -");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (Process p = Process.Start(info))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }
    }
}
