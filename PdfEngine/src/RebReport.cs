/*
 * Turns the parsed report JSON into a MigraDoc document for a rebar connection. The constructor
 * picks projectData and evaluationData out of the shared json. Build then appends the title block
 * and the project, product, input and result sections, and finally the 3D image, in that fixed
 * order, into the single section the base class created. Values are read through the base helpers
 * Str, Num, Dbl and Flag, so a missing key yields an empty cell or a zero rather than an
 * exception. Labels come from the translated word lists through W. Layers and Layer lay out bar
 * groups and verified lengths as grids, and Row formats their numbers.
 */
using System.Collections.Generic;
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using Newtonsoft.Json.Linq;

namespace PdfEngine
{
    /// <summary>
    /// The rebar connection report of REB, from its serialised REB.Pdf.Pdf (projectData,
    /// evaluationData, results, warnings, pdfWords, pdfInfo): the project, the product, the two
    /// structures and the loads, then the result lines the window shows and the lengths,
    /// coefficients and utilisations of each verified layer (what REB's Printer prints).
    /// Images beside the JSON: logo.jpeg and REBstruct.jpg (3D view). The PDF goes beside them.
    /// </summary>
    public class RebReport : Report
    {
        readonly JObject project;
        readonly JObject evaluation;

        public RebReport(JObject reportData) : base(reportData)
        {
            // A missing or non-object projectData or evaluationData becomes an empty object, so
            // every later lookup returns null and prints empty instead of throwing.
            project = json["projectData"] as JObject ?? new JObject();
            evaluation = json["evaluationData"] as JObject ?? new JObject();
        }

        /// <summary>
        /// REB opens the report from its resources folder.
        /// </summary>
        public override string OutputPath => ResourcesPath + Str(info["fileName"]);

        /// <summary>
        /// The word at an enum's value in one of the word lists; the value itself when the list
        /// holds no word for it.
        /// </summary>
        string W(string list, JToken value)
        {
            // The numeric enum value is truncated to int, and a missing value becomes 0 through
            // Dbl. Example: value 2 with a list of three words returns the third word, while value
            // 5 fails the range check and prints as "5".
            int index = (int)Dbl(value);
            // Items gives an empty sequence when the list is missing or not an array, so the range
            // check fails and the raw value is printed instead.
            List<JToken> items = Items(words[list]).ToList();
            return index >= 0 && index < items.Count ? Str(items[index]) : Str(value);
        }

        public override Document Build()
        {
            // Each call appends to the same section, so this order is the order on the page; the
            // 3D view comes last and is left out when its file is missing.
            AddTitleBlock("REB");
            ProjectSection();
            ProductSection();
            InputSection();
            ResultSection();
            AddImage("REBstruct.jpg", 16);
            return document;
        }

        void ProjectSection()
        {
            // note may be null; the ?. lookups then give null and Str prints empty, so every row
            // still appears with its label.
            JToken note = project["projectNote"];
            Heading(W("ProjectData"));
            Table table = Pairs();
            Pair(table, W("ProjectName"), Str(note?["projectName"]));
            Pair(table, W("ReferenceCode"), Str(note?["referenceCode"]));
            Pair(table, W("DesignOffice"), Str(note?["designOffice"]));
            Pair(table, W("PersonInCharge"), Str(note?["designPersonInCharge"]));
            Pair(table, W("ConstructionOffice"), Str(note?["constructionOffice"]));
            // The same PersonInCharge label is used for the design and the construction office;
            // only the row position tells them apart.
            Pair(table, W("PersonInCharge"), Str(note?["constructionPersonInCharge"]));
            Pair(table, W("Note"), Str(note?["projectNoteText"]));
        }

        void ProductSection()
        {
            JToken product = project["selectedProduct"];
            // The drilling method is read from newStructure, not from the selected product.
            JToken drilling = project["newStructure"]?["drillingMethod"];
            Heading(W("Product"));
            Text(Str(product?["primaryText"]));
            Table table = Pairs();
            // Name and approval are joined with a space and trimmed, so a missing approval leaves
            // no trailing blank.
            Pair(table, W("Product"), (Str(product?["name"]) + " " + Str(product?["approval"])).Trim());
            Pair(table, W("DrillingMethod"), Str(drilling?["method"]));
            // Flag is true only for a JSON boolean true; a missing or non-boolean value hides the
            // drilling-aid line.
            if (Flag(drilling?["drillingAID"]))
            {
                Text(W("DrillingAid"));
            }
        }

        void InputSection()
        {
            JToken existing = project["existingStructure"];
            JToken fresh = project["newStructure"];
            Heading(W("ApplicationCase"));
            Table table = Pairs();
            // These pass the numeric enum values through the ApplicationTypes and DesignMethods
            // word lists, falling back to the raw number.
            Pair(table, W("ApplicationCase"), W("ApplicationTypes", project["applicationType"]));
            Pair(table, W("DesignMethod"), W("DesignMethods", project["designMethod"]));

            SubHeading(W("ExistingStructure"));
            table = Pairs();
            Pair(table, W("ConcreteClass"), Str(existing?["strengthClass"]));
            // Only the existing structure prints its length; the new structure below passes false
            // and omits it.
            Dimensions(table, existing?["dimensions"], true);
            // The support belongs to the slab-slab-support case (ApplicationType 1).
            if (Dbl(project["applicationType"]) == 1)
            {
                // The unit is appended even when the value is missing, giving a cell that shows
                // only " mm".
                Pair(table, W("SupportWidth"), Str(existing?["dimensions"]?["supportWidth"]) + " mm");
                Pair(table, W("SupportHeight"), Str(existing?["dimensions"]?["supportHeight"]) + " mm");
            }
            // Cover, grade and the bar grid of the existing structure appear only when
            // verificationRequired is boolean true; its grid includes both longitudinal and
            // transverse groups.
            if (Flag(existing?["verificationRequired"]))
            {
                Pair(table, W("CoverToFrontFace"), Str(existing?["coverToFrontFace"]) + " mm");
                Pair(table, W("RebarType"), Grade(existing?["rebarType"]));
                Layers(existing, true);
            }

            SubHeading(W("NewStructure"));
            table = Pairs();
            Dimensions(table, fresh?["dimensions"], false);
            Pair(table, W("YMovement"), Str(fresh?["displacement"]?["yDirection"]) + " mm");
            Pair(table, W("ZMovement"), Str(fresh?["displacement"]?["zDirection"]) + " mm");
            Pair(table, W("RebarType"), Grade(fresh?["rebarType"]));
            if (Flag(fresh?["shearReinforcement"]?["enabled"]))
            {
                // The label joins two words with a comma, and the strut angle is printed in
                // degrees.
                Pair(table, W("ShearReinforcement") + ", " + W("StrutAngle"), Str(fresh?["shearReinforcement"]?["strutAngle"]) + " °");
            }
            // The new structure lists only longitudinal bars, and each active layer instead gets
            // its installation-length line.
            Layers(fresh, false);

            // Loads count for the design to the loads (DesignMethod 0) only.
            if (Dbl(project["designMethod"]) == 0)
            {
                JToken loads = project["loads"];
                SubHeading(W("Loads"));
                table = Pairs();
                Pair(table, W("NormalForce"), Str(loads?["normalForce"]) + " kN");
                Pair(table, W("Moment"), Str(loads?["moment"]) + " kNm");
                Pair(table, W("ShearForce"), Str(loads?["shearForce"]) + " kN");
                // Unlike the other load rows, transverse pressure gets no unit.
                Pair(table, W("TransversePressure"), Str(loads?["transversePressure"]));
            }
        }

        /// <summary>
        /// Appends to the caller's table rather than creating one, so the rows land in the
        /// surrounding pairs table.
        /// </summary>
        void Dimensions(Table table, JToken dimensions, bool withLength)
        {
            if (withLength)
            {
                Pair(table, W("Length"), Str(dimensions?["length"]) + " mm");
            }
            Pair(table, W("Width"), Str(dimensions?["width"]) + " mm");
            Pair(table, W("Thickness"), Str(dimensions?["thickness"]) + " mm");
        }

        static string Grade(JToken rebar)
        {
            // Example: name "X" and fyk 500 give "X (fyk 500 N/mm²)"; a missing rebar gives " (fyk
            // N/mm²)".
            return Str(rebar?["name"]) + " (fyk " + Str(rebar?["fyk"]) + " N/mm²)";
        }

        /// <summary>
        /// The bars of the active layers, one row per bar group.
        /// </summary>
        void Layers(JToken structure, bool withTransverse)
        {
            // Seven widths for the seven header cells, totalling 17 cm, which is the A4 width of
            // 21 cm less the two 2 cm margins.
            Table table = Grid(3.5, 2, 2, 2, 2.5, 2.5, 2.5);
            AddHeaderRow(table, "", W("Diameter"), W("NumberOfBars"), W("Spacing"), W("SideCover"), W("TopCover"), W("BondCondition"));
            foreach (string side in new[] { "upper", "bottom" })
            {
                JToken layer = structure?[side];
                // A missing or inactive layer is skipped entirely, including its installation
                // length.
                if (!Flag(layer?["active"]))
                {
                    continue;
                }
                string name = W(side == "upper" ? "UpperLayer" : "BottomLayer");
                foreach (string group in withTransverse ? new[] { "longitudinal", "transverse" } : new[] { "longitudinal" })
                {
                    // layer is not null here because Flag on its active key returned true.
                    JToken bars = layer[group];
                    if (Flag(bars?["active"]))
                    {
                        // Cells follow the header order: n is the bar count, ss the spacing and
                        // ConcreteCover the top cover. The bond condition belongs to the layer, so
                        // both groups of a layer repeat it.
                        AddRow(table, name + (withTransverse ? " (" + W(group == "longitudinal" ? "Longitudinal" : "Transverse") + ")" : ""), "Ø" + Str(bars["diameter"]), Str(bars["n"]), Str(bars["ss"]),
                            Str(bars["sideConcreteCover"]), Str(bars["ConcreteCover"]), W("BondConditions", layer["bondCondition"]));
                    }
                }
                // Text adds to the section after the grid was created, so these lines appear below
                // the whole bar table, not inside it.
                if (!withTransverse && Flag(layer["installationLengthActive"]))
                {
                    Text(name + ": " + W("InstallationLength") + " " + Str(layer["installationLength"]) + " mm");
                }
            }
        }

        void ResultSection()
        {
            Heading(W("Verifications"));
            foreach (JToken line in Items(json["results"]))
            {
                string text = Str(line);
                // Leading tabs mark the nesting of a result line. They are stripped from the text
                // and turned into a left indent of 0.6 cm each. Example: "\t\tlbd" prints "lbd"
                // indented by 1.2 cm.
                Paragraph paragraph = Text(text.TrimStart('\t'));
                // Text returns null for an empty text, such as a line of only tabs, so nothing is
                // added and there is nothing to indent.
                if (paragraph != null)
                {
                    paragraph.Format.LeftIndent = Unit.FromCentimeter(0.6 * (text.Length - text.TrimStart('\t').Length));
                }
            }
            foreach (JToken line in Items(json["warnings"]))
            {
                Paragraph paragraph = Text(Str(line));
                if (paragraph != null)
                {
                    // Warnings follow all result lines and are printed in red.
                    paragraph.Format.Font.Color = Colors.Red;
                }
            }

            JToken ns = evaluation["newStructure"];
            JToken es = evaluation["existingStructure"];
            // Upper before bottom; each Layer call chooses anchorage or lap from its own
            // verification type.
            Layer(W("UpperResults"), evaluation["verificationTypeUpper"], ns?["upperLayer"], es?["upperLayer"]);
            Layer(W("BottomResults"), evaluation["verificationTypeBottom"], ns?["bottomLayer"], es?["bottomLayer"]);

            JToken shear = ns?["additionalShearVerification"];
            // The shear block is printed only when the value is a JSON object; null or any other
            // type skips it.
            if (shear != null && shear.Type == JTokenType.Object)
            {
                SubHeading(W("ShearForce"));
                Table table = Pairs();
                Pair(table, "As,tot", Num(shear["astot"], "0") + " mm²");
                Pair(table, "vRdi", Num(shear["vrd"], "0.00") + " N/mm²");
                Pair(table, "βvs", Num(shear["betavs"], "0.0") + " %");
            }
        }

        /// <summary>
        /// The lengths of a verified layer: anchorage (VerificationType 1) of the new bars, or the
        /// lap (2) of the existing and the new bars; an unverified layer (0) prints nothing.
        /// </summary>
        void Layer(string title, JToken type, JToken nsLayer, JToken esLayer)
        {
            // A missing type becomes 0 through Dbl and prints nothing. Every nonzero value other
            // than 1 takes the lap branch.
            int verification = (int)Dbl(type);
            if (verification == 0 || nsLayer == null)
            {
                return;
            }
            SubHeading(title);
            // The utilisation ratios come from the new structure's layer in both branches.
            JToken beta = nsLayer["betaValues"];
            if (verification == 1)
            {
                JToken a = nsLayer["anchorageVerification"];
                // Two columns make Row join several values into one cell.
                Table table = Grid(6, 4);
                Row(table, "lbd", "0", " mm", a?["lbd"]);
                Row(table, "lb,min", "0", " mm", a?["lbmin"]);
                Row(table, "linst", "0", " mm", a?["linst"]);
                Row(table, "lb,rqd", "0", " mm", a?["lbrqd"]);
                Row(table, "σsd", "0.0", " N/mm²", a?["sigmasd"]);
                Row(table, "fbd", "0.00", " N/mm²", a?["fbdd"]);
                // The five factors share one cell. Example: 1, 0.7, 1, 1 and 1 print as "1.00 ·
                // 0.70 · 1.00 · 1.00 · 1.00".
                Row(table, "α1 · α2 · α3 · α4 · α5", "0.00", "", a?["alpha1"], a?["alpha2"], a?["alpha3"], a?["alpha4"], a?["alpha5"]);
                Row(table, "βas", "0.0", " %", beta?["betas"]);
                Row(table, "βlinst", "0.0", " %", beta?["betalinst"]);
            }
            else
            {
                JToken e = esLayer?["spliceVerification"];
                JToken n = nsLayer["spliceVerification"];
                // Three columns make Row give each value its own column, with the unit repeated
                // per value.
                Table table = Grid(5, 4, 4);
                AddHeaderRow(table, "", W("ExistingStructure"), W("NewStructure"));
                Row(table, "l0", "0", " mm", e?["l0"], n?["l0"]);
                Row(table, "l0,min", "0", " mm", e?["l0min"], n?["l0min"]);
                Row(table, "l0e", "0", " mm", e?["l0e"], n?["l0e"]);
                Row(table, "l0,final", "0", " mm", e?["l0final"], n?["l0final"]);
                Row(table, "linst", "0", " mm", e?["linst"], n?["linst"]);
                Row(table, "lb,rqd", "0", " mm", e?["lbrqd"], n?["lbrqd"]);
                Row(table, "σsd", "0.0", " N/mm²", e?["sigmasd"], n?["sigmasd"]);
                Row(table, "fbd", "0.00", " N/mm²", e?["fbdd"], n?["fbdd"]);
                Row(table, "α6", "0.00", "", e?["alpha6"], n?["alpha6"]);
                // The existing βas is read straight from the existing layer, not from a betaValues
                // object.
                Row(table, "βas", "0.0", " %", esLayer?["betas"], beta?["betas"]);
                // A null existing value leaves that cell empty, without a unit.
                Row(table, "βlinst", "0.0", " %", null, beta?["betalinst"]);
            }
        }

        /// <summary>
        /// A row of a symbol and its values; several values in one column are joined by " · ".
        /// </summary>
        void Row(Table table, string symbol, string format, string unit, params JToken[] values)
        {
            // The column count chooses the layout. Example: with two columns, 3.2 and 0.7 in
            // "0.00" give "3.20 · 0.70" plus the unit once. Num uses the current culture, so the
            // decimal separator follows the machine's settings.
            if (table.Columns.Count == 2)
            {
                AddRow(table, symbol, string.Join(" · ", values.Select(v => Num(v, format))) + unit);
            }
            else
            {
                // In the multi-column layout a null value gives an empty cell with no unit, while
                // a present value gets its own unit.
                AddRow(table, new[] { symbol }.Concat(values.Select(v => v == null ? "" : Num(v, format) + unit)).ToArray());
            }
        }
    }
}
