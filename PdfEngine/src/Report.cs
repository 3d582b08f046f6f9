using System;
using System.Globalization;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using Newtonsoft.Json.Linq;

namespace PdfEngine
{
    /// <summary>
    /// The parts every report layout shares: the report data as read from the JSON, its pdfInfo
    /// (versions, company, output path, the folder of the images the caller wrote), an A4 document
    /// and the plain building blocks (title block, headings, label/value tables, images).
    /// A report type derives from it and lays out its own sections in Build.
    /// </summary>
    public abstract class Report
    {
        protected readonly JObject json;
        protected readonly JObject info;
        /// <summary>The report's texts, translated by the caller (pdfWords).</summary>
        protected readonly JObject words;
        protected readonly Document document = new Document();
        protected Section section;

        protected Report(JObject reportData)
        {
            json = reportData;
            info = json["pdfInfo"] as JObject;
            if (info == null)
            {
                throw new InvalidDataException("the report data holds no pdfInfo");
            }
            words = json["pdfWords"] as JObject ?? new JObject();

            // PdfSharpCore's own font resolver finds the fonts in the system folders: Arial on
            // Windows, DejaVu Sans (fonts-dejavu-core) on Linux.
            Style normal = document.Styles[StyleNames.Normal];
            normal.Font.Name = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "Arial" : "DejaVu Sans";
            normal.Font.Size = 9;
            normal.ParagraphFormat.SpaceAfter = 2;
            document.Styles[StyleNames.Heading1].Font.Size = 13;
            document.Styles[StyleNames.Heading1].Font.Bold = true;
            document.Styles[StyleNames.Heading1].ParagraphFormat.SpaceBefore = 12;
            document.Styles[StyleNames.Heading1].ParagraphFormat.SpaceAfter = 4;
            document.Styles[StyleNames.Heading2].Font.Size = 10.5;
            document.Styles[StyleNames.Heading2].Font.Bold = true;
            document.Styles[StyleNames.Heading2].ParagraphFormat.SpaceBefore = 8;
            document.Styles[StyleNames.Heading2].ParagraphFormat.SpaceAfter = 3;

            section = document.AddSection();
            section.PageSetup = document.DefaultPageSetup.Clone();
            section.PageSetup.PageFormat = PageFormat.A4;
            section.PageSetup.LeftMargin = Unit.FromCentimeter(2);
            section.PageSetup.RightMargin = Unit.FromCentimeter(2);
            section.PageSetup.TopMargin = Unit.FromCentimeter(2);
            section.PageSetup.BottomMargin = Unit.FromCentimeter(2);

            Paragraph footer = section.Footers.Primary.AddParagraph();
            footer.Format.Alignment = ParagraphAlignment.Right;
            footer.Format.Font.Size = 7;
            footer.AddText(Str(info["companyName"]) + "   ");
            footer.AddPageField();
            footer.AddText(" / ");
            footer.AddNumPagesField();
        }

        /// <summary>
        /// The folder (with its trailing separator) where the caller wrote the logo, the
        /// screenshot and the other images of the report.
        /// </summary>
        protected string ResourcesPath => Str(info["resourcesPath"]);

        /// <summary>
        /// Where the PDF goes: the report folder and file name that pdfInfo names.
        /// </summary>
        public virtual string OutputPath => Str(info["reportPath"]) + Str(info["fileName"]);

        /// <summary>
        /// Lays out the whole report and returns the document to render.
        /// </summary>
        public abstract Document Build();

        /// <summary>
        /// Company, program and datafile versions and the date, with the caller's logo beside them
        /// when it wrote one.
        /// </summary>
        protected void AddTitleBlock(string programName)
        {
            Table table = section.AddTable();
            table.AddColumn(Unit.FromCentimeter(11));
            table.AddColumn(Unit.FromCentimeter(6));
            Row row = table.AddRow();
            Paragraph company = row.Cells[0].AddParagraph(Str(info["companyName"]));
            company.Format.Font.Size = 16;
            company.Format.Font.Bold = true;
            row.Cells[0].AddParagraph(programName + " " + Str(info["programVersion"]));
            row.Cells[0].AddParagraph("Datafile " + Str(info["datafileVersion"]));
            row.Cells[0].AddParagraph(DateTime.Now.ToString("d", CultureInfo.CurrentCulture));
            string logo = ResourcesPath + "logo.jpeg";
            if (File.Exists(logo))
            {
                row.Cells[1].Format.Alignment = ParagraphAlignment.Right;
                Image image = row.Cells[1].AddImage(ImageSource.FromFile(logo));
                image.Width = Unit.FromCentimeter(5);
                image.LockAspectRatio = true;
            }
        }

        protected void Heading(string text)
        {
            section.AddParagraph(text ?? "", StyleNames.Heading1);
        }

        protected void SubHeading(string text)
        {
            section.AddParagraph(text ?? "", StyleNames.Heading2);
        }

        /// <summary>
        /// A paragraph for a text that the caller may have left empty; empty texts print nothing.
        /// </summary>
        protected Paragraph Text(string text, bool bold = false)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            Paragraph paragraph = section.AddParagraph(text.Replace("\r\n", "\n"));
            paragraph.Format.Font.Bold = bold;
            return paragraph;
        }

        /// <summary>
        /// A label/value table: two columns, one row a pair.
        /// </summary>
        protected Table Pairs()
        {
            return Grid(7, 10);
        }

        protected void Pair(Table table, string label, string value)
        {
            AddRow(table, label, value);
        }

        /// <summary>
        /// A table with the given column widths in centimetres and thin lines.
        /// </summary>
        protected Table Grid(params double[] widths)
        {
            Table table = section.AddTable();
            table.Borders.Width = 0.25;
            table.Borders.Color = Colors.Gray;
            table.LeftPadding = Unit.FromMillimeter(1);
            table.RightPadding = Unit.FromMillimeter(1);
            foreach (double width in widths)
            {
                table.AddColumn(Unit.FromCentimeter(width));
            }
            section.AddParagraph().Format.SpaceAfter = 2;
            return table;
        }

        protected Row AddRow(Table table, params string[] cells)
        {
            Row row = table.AddRow();
            for (int i = 0; i < cells.Length; i++)
            {
                row.Cells[i].AddParagraph(cells[i] ?? "");
            }
            return row;
        }

        protected Row AddHeaderRow(Table table, params string[] cells)
        {
            Row row = AddRow(table, cells);
            row.HeadingFormat = true;
            row.Format.Font.Bold = true;
            row.Shading.Color = Colors.LightGray;
            return row;
        }

        /// <summary>
        /// An image that the caller wrote into the resources folder; a missing file is left out.
        /// </summary>
        protected void AddImage(string fileName, double widthCm)
        {
            string path = ResourcesPath + fileName;
            if (!File.Exists(path))
            {
                return;
            }
            Image image = section.AddImage(ImageSource.FromFile(path));
            image.Width = Unit.FromCentimeter(widthCm);
            image.LockAspectRatio = true;
            section.AddParagraph();
        }

        /// <summary>
        /// A text value of the JSON; null and missing values give an empty string.
        /// </summary>
        protected static string Str(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return "";
            }
            return token.Type == JTokenType.String ? (string)token : Num(token, "0.###");
        }

        /// <summary>
        /// A number of the JSON in the given format; null and missing values give an empty string.
        /// </summary>
        protected static string Num(JToken token, string format)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return "";
            }
            if (token.Type == JTokenType.Boolean || token.Type == JTokenType.String)
            {
                return token.ToString();
            }
            return ((double)token).ToString(format, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The translated text of one of the report's words.
        /// </summary>
        protected string W(string name)
        {
            return Str(words[name]);
        }

        /// <summary>
        /// The elements of a JSON list; none when it is missing or not a list.
        /// </summary>
        protected static IEnumerable<JToken> Items(JToken list)
        {
            return list is JArray array ? array : Enumerable.Empty<JToken>();
        }

        protected static double Dbl(JToken token)
        {
            return token == null || token.Type == JTokenType.Null ? 0 : (double)token;
        }

        protected static bool Flag(JToken token)
        {
            return token != null && token.Type == JTokenType.Boolean && (bool)token;
        }
    }
}
