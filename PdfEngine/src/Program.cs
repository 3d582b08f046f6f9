using System;
using System.IO;
using System.Linq;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.Rendering;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PdfSharpCore.Utils;
using SixLabors.ImageSharp.PixelFormats;

namespace PdfEngine
{
    /// <summary>
    /// The report engine that the modules start: PdfEngine.exe "&lt;json path&gt;" &lt;reportType&gt;.
    /// It reads the report data that the caller serialised (its Pdf object), builds the layout of
    /// that report type and writes the PDF where the report's pdfInfo names it. A bad call exits
    /// with -1 (the callers treat a negative exit code as a failed report) and writes no PDF.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                return Fail("usage: PdfEngine.exe \"<json path>\" <reportType>");
            }
            string jsonPath = args[0];
            // One renderer class per report type, named after it: "tornevan" is TornevanReport,
            // "reb" is RebReport.
            Type reportClass = typeof(Report).Assembly.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(Report))
                && string.Equals(t.Name, args[1] + "Report", StringComparison.OrdinalIgnoreCase));
            if (reportClass == null)
            {
                return Fail("report type not supported yet: " + args[1]);
            }
            if (!File.Exists(jsonPath))
            {
                return Fail("report data not found: " + jsonPath);
            }

            JObject json;
            try
            {
                json = JObject.Parse(File.ReadAllText(jsonPath));
            }
            catch (JsonException ex)
            {
                return Fail("unreadable report data " + jsonPath + ": " + ex.Message);
            }

            try
            {
                ImageSource.ImageSourceImpl = new ImageSharpImageSource<Rgba32>();
                Report report = (Report)Activator.CreateInstance(reportClass, json);
                PdfDocumentRenderer renderer = new PdfDocumentRenderer(true);
                renderer.Document = report.Build();
                renderer.RenderDocument();
                renderer.PdfDocument.Save(report.OutputPath);
                return 0;
            }
            catch (Exception ex)
            {
                // A report class's constructor failing comes wrapped by CreateInstance.
                Exception cause = ex is System.Reflection.TargetInvocationException ? ex.InnerException : ex;
                return Fail("the report could not be written: " + cause.Message);
            }
        }

        static int Fail(string message)
        {
            Console.Error.WriteLine("PdfEngine: " + message);
            return -1;
        }
    }
}
