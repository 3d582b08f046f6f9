/*
 * Builds the anchor-plate report from the parsed JSON. The constructor pulls five sub-objects out
 * of the shared json, each replaced by an empty object when missing. Build appends the title
 * block, project, product, input (with loads), results and remarks sections in that order into the
 * base class's single section. Labels come from the translated words through W, so a word the
 * caller left out prints empty, and Text then drops that paragraph altogether. The results read
 * the most stressed anchor number from totalCombined, pick each per-anchor utilisation at that
 * anchor through At and print it with its pass status through Beta.
 */
using System.Linq;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;
using Newtonsoft.Json.Linq;

namespace PdfEngine
{
    /// <summary>
    /// The anchor-plate report of TORNEVAN, from its serialised TORNEVAN.Pdf.Pdf (anchorData,
    /// calcVariables, resultData, projectData, inputData, pdfWords, pdfInfo). The caller has
    /// already translated the texts (pdfWords), turned forces into kN and numbered the anchors
    /// from 1. Images beside the JSON: logo.jpeg, screenshot.jpg (3D view) and image{k}.jpeg, one
    /// per concrete edge case (Pdf.CreateImages).
    /// </summary>
    public class TornevanReport : Report
    {
        readonly JObject anchor;
        readonly JObject variables;
        readonly JObject results;
        readonly JObject project;
        readonly JObject input;

        public TornevanReport(JObject reportData) : base(reportData)
        {
            // Missing or non-object parts fall back to empty objects, so lookups return null and
            // print as empty rather than throwing.
            anchor = json["anchorData"] as JObject ?? new JObject();
            variables = json["calcVariables"] as JObject ?? new JObject();
            results = json["resultData"] as JObject ?? new JObject();
            project = json["projectData"] as JObject ?? new JObject();
            input = json["inputData"] as JObject ?? new JObject();
        }

        string YesNo(JToken flag)
        {
            // Anything but a JSON boolean true, including a missing key, prints the "no" word.
            return Flag(flag) ? W("lc_Yes") : W("lc_No");
        }

        public override Document Build()
        {
            AddTitleBlock("TORNEVAN");
            ProjectSection();
            ProductSection();
            InputSection();
            ResultSection();
            RemarksSection();
            return document;
        }

        void ProjectSection()
        {
            Heading(W("Project"));
            Table table = Pairs();
            Pair(table, W("Project"), Str(project["Project"]));
            // The second project line gets an empty label and appears only when it holds text.
            if (Str(project["Project2"]) != "")
            {
                Pair(table, "", Str(project["Project2"]));
            }
            Pair(table, W("Reference_code"), Str(project["ReferenceCode"]));
            Pair(table, W("Design_office"), Str(project["DesignOffice"]));
            Pair(table, W("Person_in_charge"), Str(project["DesignOfficePersonInCharge"]));
            Pair(table, W("Construction_office"), Str(project["ConstructionOffice"]));
            // The PersonInCharge label is repeated; the row's position under the design or the
            // construction office tells them apart.
            Pair(table, W("Person_in_charge"), Str(project["ConstructionOfficePersonInCharge"]));
            Pair(table, W("Note_title"), Str(project["Note"]));
        }

        void ProductSection()
        {
            Heading(W("Selected_Products"));
            // The intro and the two anchor texts below go through Text, so each is skipped when
            // the caller left it empty.
            Text(Str(anchor["introText"]));
            Table table = Pairs();
            Pair(table, W("Anchor_name"), Str(anchor["anchorFamily"]));
            Pair(table, W("Size"), Str(anchor["anchorSize"]));
            Pair(table, W("Article_code"), Str(anchor["anchorReference"]));
            Pair(table, W("Approval"), Str(anchor["anchorApproval"]));
            Pair(table, W("CoatingMaterial"), Str(anchor["anchorSteel"]));
            Text(Str(anchor["anchorText"]));
            Text(Str(anchor["anchorText2"]));

            SubHeading(W("Anchor_data"));
            table = Pairs();
            // Units are appended even to missing values, so a missing value shows only the unit.
            Pair(table, W("Anchor_thread_diameter"), Str(anchor["d"]) + " mm");
            Pair(table, W("Outside_diameter_of_anchor"), Str(anchor["dnom"]) + " mm");
            Pair(table, W("Drill_hole_diameter"), Str(anchor["d0"]) + " mm");
            Pair(table, W("Depth_of_drilled_hole"), Str(anchor["h1"]) + " mm");
            Pair(table, W("Bonded_setting_depth"), Str(anchor["hnom"]) + " mm");
            Pair(table, W("Effective_anchorage_depth"), Str(anchor["hefcalc"]) + " mm");
            Pair(table, W("Diameter_of_clearance"), Str(anchor["df"]) + " mm");
            Pair(table, W("Spanner"), Str(anchor["sw"]) + " mm");
            Pair(table, W("Max_setting_torque"), Str(anchor["tinst"]) + " Nm");
            // The minimum stud length comes from projectData, not from anchorData.
            Pair(table, W("Minimum_stud_lenght"), Str(project["minimumStudLenght"]) + " mm");
            Pair(table, W("Max_long_term_temp"), Str(anchor["maxLongTemp"]) + " °C");
            Pair(table, W("Max_short_term_temp"), Str(anchor["maxShortTemp"]) + " °C");
        }

        void InputSection()
        {
            Heading(W("Input_data"));
            Text(W("CalculationofUtilaccordingto"));

            SubHeading(W("Anchor_plate"));
            Table table = Pairs();
            Pair(table, W("Plate_shape"), Str(project["plateName"]));
            // The plate shape name prints even without a plate, but its sizes, thickness and
            // profile rows only when noPlate is not boolean true.
            if (!Flag(project["noPlate"]))
            {
                // Each shape block prints only when its own size is above zero. A missing key
                // reads as 0 through Dbl, so only the filled shape's rows appear, and more than
                // one block prints if several sizes are positive.
                if (Dbl(project["plateLenght"]) > 0)
                {
                    Pair(table, W("Dimension"), Str(project["plateLenght"]) + " x " + Str(project["plateHeight"]) + " mm");
                    Pair(table, W("Spacing"), Str(project["anchorSpacingX"]) + " x " + Str(project["anchorSpacingY"]) + " mm");
                }
                if (Dbl(project["plateRadius"]) > 0)
                {
                    Pair(table, W("Radius"), Str(project["plateRadius"]) + " mm");
                    Pair(table, W("Spacing") + " (" + W("Radius") + ")", Str(project["anchorSpacingRadius"]) + " mm");
                }
                if (Dbl(project["plateTriSide"]) > 0)
                {
                    Pair(table, W("Side_lenght"), Str(project["plateTriSide"]) + " mm");
                    Pair(table, W("Spacing"), Str(project["anchorSpacingTri"]) + " mm");
                }
                Pair(table, W("Thickness_of_the_plate"), Str(project["plateDepth"]) + " mm");
                // Trimming makes a whitespace-only profile name count as no profile, which also
                // hides the rotation row.
                string profile = Str(project["profileName"]).Trim();
                // Example: profile "P" with mirroredProfile true prints "P (" followed by the
                // Mirrored word and ")".
                Pair(table, W("Profile"), profile == "" ? W("NoProfilehasbeenapplied") : profile + (Flag(project["mirroredProfile"]) ? " (" + W("Mirrored") + ")" : ""));
                if (profile != "")
                {
                    Pair(table, W("Profile_Rotation"), Str(project["profileLayout"]?["rotation"]) + " °");
                }
            }
            // The rigid-plate assumption is printed whether or not a plate exists.
            Text(W("Assumed_rigid_plate"));

            SubHeading(W("Anchors_Positions"));
            table = Grid(3, 4, 4);
            AddHeaderRow(table, W("Anchor"), "X [mm]", "Y [mm]");
            // Anchors are numbered from 1 in array order.
            int n = 1;
            foreach (JToken position in Items(project["anchorPositions"]))
            {
                AddRow(table, (n++).ToString(), Str(position["X"]), Str(position["Y"]));
            }
            // The vertex table appears only with more than one corner; a missing or non-array list
            // counts as zero.
            if (Items(project["plateCorners"]).Count() > 1)
            {
                SubHeading(W("Plate_vertex"));
                table = Grid(3, 4, 4);
                AddHeaderRow(table, W("Vertex"), "X [mm]", "Y [mm]");
                n = 1;
                foreach (JToken corner in Items(project["plateCorners"]))
                {
                    AddRow(table, (n++).ToString(), Str(corner["X"]), Str(corner["Y"]));
                }
            }
            // The 3D view follows the position tables and is left out when the file is missing.
            AddImage("screenshot.jpg", 12);

            SubHeading(W("Base_material"));
            table = Pairs();
            Pair(table, W("Concrete"), Str(project["concreteClass"]) + ", " + W("ConcreteType"));
            Pair(table, W("concrete_strengthC"), Str(variables["realConcreteQuality"]));
            Pair(table, W("Thickness_of_base_material"), Str(project["concreteHeight"]) + " mm");
            JToken edge = project["edge"];
            if (edge != null && edge.Type == JTokenType.Object)
            {
                // Example: 100, 200, 150 and 150 give "cx+ 100, cx- 200, cy+ 150, cy- 150 mm",
                // with the unit only once at the end.
                Pair(table, W("EdgeDistances"), "cx+ " + Str(edge["cxp"]) + ", cx- " + Str(edge["cxn"]) + ", cy+ " + Str(edge["cyp"]) + ", cy- " + Str(edge["cyn"]) + " mm");
            }
            Pair(table, W("Short_term_temp"), Str(project["shortTemp"]) + " °C");
            Pair(table, W("Long_term_temp"), Str(project["longTemp"]) + " °C");
            Pair(table, W("Installation"), W("Flooded_text"));

            SubHeading(W("Reinforcement"));
            table = Pairs();
            Pair(table, W("Diameter"), Str(input["Diameter"]) + " mm");
            Pair(table, W("Distance_rebars"), Str(input["DistanceRebars"]) + " mm");
            Pair(table, W("Distance_stirrups"), Str(input["DistanceStirrups"]) + " mm");
            Pair(table, W("Edge_reinforcement"), YesNo(input["EdgeReinforcement"]));
            Pair(table, W("CrackReinforcement"), YesNo(input["CrackReinforcement"]));

            LoadsSection();

            SubHeading(W("Lever_arm"));
            // Without a lever arm only the explanatory sentence is printed under the heading.
            if (Flag(input["LeverArm"]))
            {
                table = Pairs();
                Pair(table, W("Lever_arm"), Str(input["leverarmDistance"]) + " mm");
                Pair(table, W("Installation"), W("Installation_text"));
                Pair(table, W("Rotational_restraint"), Str(input["rotational"]));
            }
            else
            {
                Text(W("Noleverarmhasbeenapplied"));
            }

            if (Flag(project["eurocodeEnabled"]))
            {
                SubHeading(W("designStandard"));
                table = Pairs();
                // alphasus prints with up to three decimals.
                Pair(table, W("RatioAlphasus"), Num(project["alphasus"], "0.###"));
                // Passing null to Text prints nothing, which is how this line is left out when
                // automatic evaluation is off.
                Text(Flag(project["alphasusAuto"]) ? W("Automaticevaluationofalphasusisselected") : null);
            }
            if (Flag(project["fireEnabled"]))
            {
                SubHeading(W("Fire_Design"));
                table = Pairs();
                Pair(table, W("Fire_duration"), Str(project["fireDuration"]) + " min");
                Pair(table, W("Fire_exposure"), W("Fire_exposure_text"));
            }
            if (Flag(project["seismicEnabled"]))
            {
                SubHeading(W("Seismic_Design"));
                table = Pairs();
                Pair(table, W("Seismic_performance_category"), W("Seismic_category_text"));
                Pair(table, W("Seismic_design_option"), W("Seismic_capacity_design_text"));
                if (Flag(project["advancedSeismic"]))
                {
                    Pair(table, W("stretchLength"), Str(project["ductileStretch"]) + " mm");
                    Pair(table, W("requiredRotation"), Str(project["ductileRotation"]));
                }
            }
            // The optional sections for design standard, fire, seismic and this last block each
            // appear only when their project flag is boolean true.
            if (Flag(project["PO_Active"]))
            {
                SubHeading(W("PO_title"));
                Text(W("PO_description"));
                Text(Flag(project["PO_Option1"]) ? W("PO_option1") : null);
                Text(Flag(project["PO_Option2"]) ? W("PO_option2") : null);
            }
        }

        /// <summary>
        /// The design and sustained loads, and the load combinations when the loads configurator
        /// was used (utilisation per combination, the decisive one in bold).
        /// </summary>
        void LoadsSection()
        {
            SubHeading(W("Tension") + " / " + W("Shear") + " / " + W("Bending") + " / " + W("Torsion"));
            // Seven columns, 2.5 plus six times 2.4 cm, are 16.9 cm, within the 17 cm between the
            // margins.
            Table table = Grid(2.5, 2.4, 2.4, 2.4, 2.4, 2.4, 2.4);
            AddHeaderRow(table, "", "N [kN]", "Vx [kN]", "Vy [kN]", "Mx [kNm]", "My [kNm]", "Mt [kNm]");
            AddRow(table, "Sd", Str(input["Nsd"]), Str(input["Vsd1"]), Str(input["Vsd2"]), Str(input["Msd1"]), Str(input["Msd2"]), Str(input["Mtsd"]));
            // Only N, Mx and My have sustained values; the shear and torsion cells stay empty.
            AddRow(table, "Sd,sus", Str(input["Nsdsus"]), "", "", Str(input["Msd1sus"]), Str(input["Msd2sus"]), "");

            if (!Flag(input["isLoadsCombination"]))
            {
                return;
            }
            // Ten columns for the ten header cells: 2.9 plus eight times 1.5 plus 1.7 cm gives
            // 16.6 cm.
            table = Grid(2.9, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.5, 1.7);
            AddHeaderRow(table, W("lch_headerName"), "N", "Vx", "Vy", "Mx", "My", "Mt", W("lc_headerSeis"), W("lc_headerFire"), W("lc_headerUtil"));
            bool anyNaN = false;
            foreach (JToken combination in Items(input["loadsCombinations"]))
            {
                string util = Num(combination["util"], "0.#");
                // anyNaN turns true when any combination's utilisation prints as the text NaN, and
                // a note is then added below the table.
                anyNaN |= Str(combination["util"]) == "NaN";
                Row row = AddRow(table, Str(combination["name"]), Str(combination["nsd"]), Str(combination["vsd1"]), Str(combination["vsd2"]),
                    Str(combination["msd1"]), Str(combination["msd2"]), Str(combination["mtsd"]), Str(combination["seismic"]), Str(combination["fire"]), util);
                // The decisive combination is bold and the selected one italic; one row can be
                // both.
                row.Format.Font.Bold = Flag(combination["isDecisive"]);
                row.Format.Font.Italic = Flag(combination["isSelected"]);
            }
            // The prefix always contains ": ", so these two lines are never empty and always
            // print, even when the names are missing.
            Text(W("lc_decisive_info") + ": " + Str(input["decisive_combination_name"]));
            Text(W("lc_selected_info") + ": " + Str(input["pdf_combination_name"]));
            Text(anyNaN ? W("lc_NaN_info") : null);
        }

        void ResultSection()
        {
            Heading(W("RESULT_title"));
            Table table = Pairs();
            Pair(table, W("Resultant_tension_force"), Num(results["ngsdtot"], "0.##") + " kN");
            Pair(table, W("Resultant_compression_force"), Num(results["ngsd2tot"], "0.##") + " kN");
            Pair(table, W("Resultant_shear_force"), Num(results["vgsdtot"], "0.##") + " kN");

            table = Grid(3, 4, 4);
            AddHeaderRow(table, W("Anchor"), W("Tension_force") + " [kN]", W("Shear_force") + " [kN]");
            JToken[] tension = Items(results["tensionLoadOnAnchor"]).ToArray();
            JToken[] shear = Items(results["ShearOnAnchor"]).ToArray();
            // Rows run to the longer list and leave the missing cells blank. Example: four tension
            // values and three shear values give four rows, the last with an empty shear cell.
            for (int i = 0; i < System.Math.Max(tension.Length, shear.Length); i++)
            {
                AddRow(table, (i + 1).ToString(), i < tension.Length ? Num(tension[i], "0.##") : "", i < shear.Length ? Num(shear[i], "0.##") : "");
            }

            JToken total = results["totalCombined"] ?? new JObject();
            // The anchor number is 1-based. A missing value gives 0, which At treats as no anchor,
            // so every single-anchor Beta row is then left out.
            int winning = (int)Dbl(total["winningAnchorPDF"]);
            Text(W("The_identified_most_stressed_anchor") + ": " + winning);

            SubHeading(W("UTILISATIONS_title"));
            JToken single = total["betasOnSingleAnchors"] ?? new JObject();
            bool leverArm = Flag(input["LeverArm"]);
            // Four columns of 9, 2.5, 2.5 and 3 cm fill the 17 cm text width; Group merges across
            // all four.
            table = Grid(9, 2.5, 2.5, 3);
            AddHeaderRow(table, W("Case"), W("beta_text"), W("Condition"), W("Status"));
            Group(table, W("CalcofUtilTensionloads"));
            Beta(table, W("TensionSteelFailure"), At(single["betansteel"], winning));
            Beta(table, W("TensionPullOut"), At(single["betanpullout"], winning));
            Beta(table, W("TensionConcreteConeFailure"), At(single["betanccone"], winning));
            Beta(table, W("TensionSplittingFailure"), At(single["betansplit"], winning));
            Beta(table, W("TensionCombinedPullOut"), At(single["betancombined"], winning));
            Group(table, W("CalcofUtilShearloads"));
            // The lever-arm flag chooses which steel shear utilisation is shown; only one of the
            // two rows is printed.
            if (leverArm)
            {
                Beta(table, W("ShearSteelFailureWithLeverArm"), At(single["betassfla"], winning));
            }
            else
            {
                Beta(table, W("ShearSteelFailureWithoutLeverArm"), At(single["betassteel"], winning));
            }
            Beta(table, W("ConcretePryoutFailure"), At(single["betaspryout"], winning));
            Beta(table, W("ConcreteEdgeFailure"), At(single["betasedge"], winning));
            Group(table, W("Combined_tension_and_shear"));
            // This combined steel utilisation is already a ratio and is checked against 1
            // unchanged.
            Beta(table, W("SteelFailure"), total["betaCombinedSteelPDF"]);
            // betaCombinedMaxPDF is kept as a percentage by the calculation.
            Beta(table, W("Combined_failure"), Dbl(total["betaCombinedMaxPDF"]) / 100.0);

            // betaTotal is the decisive utilisation, a whole percentage.
            double betaTotal = Dbl(total["betaTotal"]);
            // Example: 87 prints "87 %" with OK; 104 prints NOT OK. The decisive row is bold.
            Row decisive = AddRow(table, W("Utilisation"), Num(betaTotal, "0") + " %", "≤ 100 %", Status(betaTotal <= 100));
            decisive.Format.Font.Bold = true;

            // The approved-product note is printed in bold.
            Text(W("approvedproduct_text"), true);

            JToken[] edgeCases = Items(results["edgeCaseList"]).ToArray();
            if (edgeCases.Length > 0)
            {
                SubHeading(W("ConcreteEdgeFailure"));
                // Images are looked up as image0.jpeg, image1.jpeg and so on, in the same order as
                // the edge cases; a missing image leaves only the edge text.
                for (int k = 0; k < edgeCases.Length; k++)
                {
                    Text(W("Edge") + " " + Str(edgeCases[k]["closeEdge"]));
                    AddImage("image" + k + ".jpeg", 9);
                }
                Text(W("closeEdgeDisclaimer"));
            }
        }

        /// <summary>
        /// The notes that depend on the calculation, then the remarks and the important notice.
        /// </summary>
        void RemarksSection()
        {
            // Each remark goes through Text, so the caller decides which notes appear by which
            // words it fills; the special-case note additionally needs specialCase to be boolean
            // true.
            Heading(W("REMARKS_title"));
            Text(W("SpacingPrecheckWarning"));
            Text(W("PlateOverhanging"));
            Text(W("splittingGroupsOmitted"));
            Text(W("nosplitting_text"));
            Text(W("nosplitting_reinforcement_text"));
            Text(Flag(variables["specialCase"]) ? W("eurocodeSpecialCasehasbeenapplied") : null);
            Text(W("REMARKS_text"));
            SubHeading(W("IMPORTANTNOTICE_title"));
            Text(W("IMPORTANTNOTICE_text"));
        }

        void Group(Table table, string title)
        {
            Row row = AddRow(table, title);
            // MergeRight 3 makes the title span all four columns of the utilisation grid.
            row.Cells[0].MergeRight = 3;
            row.Format.Font.Italic = true;
        }

        /// <summary>
        /// One failure mode with its utilisation; a mode the calculation did not fill is left out.
        /// </summary>
        void Beta(Table table, string label, JToken beta)
        {
            // Both a missing key and a JSON null skip the row. Values that Dbl computes are passed
            // in as numbers and always print.
            if (beta == null || beta.Type == JTokenType.Null)
            {
                return;
            }
            double value = (double)beta;
            // Example: 0.85 prints "0.850" with OK; exactly 1 still passes, and 1.02 prints NOT
            // OK.
            AddRow(table, label, Num(value, "0.000"), "≤ 1", Status(value <= 1));
        }

        static string Status(bool pass)
        {
            return pass ? "OK" : "NOT OK";
        }

        static JToken At(JToken list, int anchorNumber)
        {
            JToken[] items = Items(list).ToArray();
            // Anchor 1 maps to index 0. A number outside 1 to the list length, or a missing list,
            // gives null, so Beta omits the row.
            return anchorNumber >= 1 && anchorNumber <= items.Length ? items[anchorNumber - 1] : null;
        }
    }
}
