/*
 * Drives TORNEVAN's main form in process, created as Start.Program creates it, from launcher data
 * loaded out of the test output folder. The tests check the chosen language, the 3D labels, label
 * edits, saving and reopening, custom grid layouts, calculation, the PDF report and module
 * enabling. Each test opens the form through Open, which shows it and pumps messages for a second
 * so the form can load and draw before anything is inspected. Labels are found by probing
 * clickOnLabel over the GL control with the matrices of the last drawn frame. The tests share
 * global state, so they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Launcher.Data;
using TORNEVAN.Project;
using WindowsFormsApplication1;
using Xunit;
using Label3D = TORNEVAN.Graphics3D.Label;

// One window at a time: the tests share the X display, the 3D scene's static state and Helper.Helper.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TORNEVAN.App.Tests
{
    /// <summary>
    /// TORNEVAN's window as Start.exe opens it (the launcher's part) with the shipped data, under Xvfb.
    /// </summary>
    public class WindowTests
    {
        /// <summary>
        /// The test output folder, which holds the shipped data and Start.exe.
        /// </summary>
        private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// SetUnpackDirectories is called first, pointing the program's unpack directories at
        /// Folder; Load then fills the new LauncherData.
        /// </summary>
        private static LauncherData ShippedLauncherData()
        {
            Start.Program.SetUnpackDirectories(Folder);
            var launcherData = new LauncherData();
            launcherData.Load();
            return launcherData;
        }

        private static frmProgram Open()
        {
            // CreateWindow returns null for a module that is not enabled (see the last test), so
            // the cast only suits enabled modules.
            var window = (frmProgram)Start.Program.CreateWindow("TORNEVAN", ShippedLauncherData());
            window.Show();
            Pump();
            return window;
        }

        private static void Pump()
        {
            // Runs DoEvents every 10 ms for one second of wall time, about a hundred rounds, so
            // queued load and paint messages are handled.
            DateTime until = DateTime.Now.AddSeconds(1);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Every label the last drawn 3D frame answers to, found by clicking the whole control.
        /// </summary>
        private static Dictionary<string, Label3D> ClickEverywhere(frmProgram window)
        {
            var found = new Dictionary<string, Label3D>();
            var g = window.graphics;
            // Stepping by 2 probes a quarter of the pixels, so a label smaller than two pixels
            // could fall between samples.
            for (int y = 0; y < window.glControl.Height; y += 2)
                for (int x = 0; x < window.glControl.Width; x += 2)
                {
                    // The projection and camera matrices are those of the last paint, so edits
                    // must be followed by Pump before probing.
                    Label3D label = g.scene.clickOnLabel(x, y, g.camera.cameraMatrix, g.projection, window.glControl.Width, window.glControl.Height);
                    // Only the first hit for each label name is kept.
                    if (label != null && !found.ContainsKey(label.name))
                        found.Add(label.name, label);
                }
            return found;
        }

        private static string TempFile(string extension)
        {
            // The "N" format gives 32 hex digits without hyphens. Only a path is returned; no file
            // is created.
            return Path.Combine(Path.GetTempPath(), "tornevan-app-" + Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void WindowOpensWithTheShippedDataInTheChosenLanguage()
        {
            // The finally block restores the language even when an assertion fails, since later
            // tests read the same global.
            try
            {
                // A language chosen before the module starts wins over the module's first one.
                global::Helper.Helper.selectedLanguage = new CommonData.Language { ID = 2 };
                // The language ID 2 set above is already in place when the form opens, and the
                // expected texts are German.
                using (frmProgram window = Open())
                {
                    Assert.Equal("TORNEVAN", window.Text);
                    // Assert.Single fails unless the shipped datafile holds exactly one family.
                    Assert.Equal("Bolzenanker", Assert.Single(window.datafile.families).AnchorName);
                    Assert.Equal(new[] { "Datei", "Berechnen", "Bericht" }, window.MainMenuStrip.Items.Cast<ToolStripItem>().Take(3).Select(i => i.Text));
                    // The report's texts are read through the global Helper.Helper.
                    Assert.Equal("Bericht", global::Helper.Helper.getWords("0009"));
                }
            }
            finally
            {
                // A fresh Language object is put back for the tests that follow.
                global::Helper.Helper.selectedLanguage = new CommonData.Language();
            }
        }

        [Fact]
        public void NewProjectIsDrawnIn3DAndAClickedLabelEditsIt()
        {
            using (frmProgram window = Open())
            {
                // Label name and typed text, as a click-and-edit on a 3D label would pass them.
                window.UpdateDataFromLabel("bfix1", "400");
                window.UpdateDataFromLabel("c1p", "250");
                // "thick" is not a number, and tfix is then asserted to still hold its earlier 15.
                window.UpdateDataFromLabel("tfix", "thick");
                Assert.Equal(400m, window.projectData.Anchorplate.bfix1);
                Assert.Equal(250, window.projectData.Edge.C1p);
                Assert.Equal(15m, window.projectData.Anchorplate.tfix);
                // The plate's layout follows the edited width.
                Assert.Equal(200m, window.projectData.Layout.plateCorners.Max(c => c.X));
                // Lets the form redraw, so the probed labels show the edited values.
                Pump();
                Dictionary<string, Label3D> labels = ClickEverywhere(window);
                Assert.Equal(400m, labels["bfix1"].value);
                Assert.Equal(250m, labels["c1p"].value);

                // The menu handler is called directly with a null sender. The new project shows
                // defaults (version 2.0.1, bfix1 300, tfix 15, nsd 10).
                window.mnuNew_Click(null, EventArgs.Empty);
                Pump();
                Assert.Equal("2.0.1", window.projectData.Version);
                labels = ClickEverywhere(window);
                Assert.Equal(300m, labels["bfix1"].value);
                Assert.Equal(15m, labels["tfix"].value);
                Assert.Equal(10m, labels["nsd"].value);
            }
        }

        [Fact]
        public void SavedProjectOpensBackAndAMissingFileKeepsTheProject()
        {
            string file = TempFile(".json");
            using (frmProgram window = Open())
            {
                window.UpdateDataFromLabel("s1", "150");
                // Saved before mnuNew resets the project, so the reopened S1 can only come from
                // the file.
                window.projectData.Save(file);
                window.mnuNew_Click(null, EventArgs.Empty);

                window.OpenProject(file);
                Assert.Equal(150m, window.projectData.Anchorplate.S1);
                // The grid indexer is [column, row], so this is the X of the first anchor: -150 /
                // 2 = -75 with S1 = 150.
                Assert.Equal(4, window.grdAnchors.RowCount);
                Assert.Equal(-75m, window.grdAnchors[1, 0].Value);

                // The reference is kept so the next assertion can show that a failed open leaves
                // the very same project object.
                Base before = window.projectData;
                window.OpenProject(file + ".missing");
                Assert.Same(before, window.projectData);
            }
            File.Delete(file);
        }

        [Fact]
        public void CustomLayoutInTheGridsBecomesTheProjectsLayout()
        {
            using (frmProgram window = Open())
            {
                // An L-shaped plate with three anchors, the second slotted along Y.
                window.grdCorners.Rows.Clear();
                // Six corners of an L-shaped plate, numbered 1 to 6 through RowCount + 1.
                foreach (var c in new[] { new[] { -200, -200 }, new[] { 200, -200 }, new[] { 200, 0 }, new[] { 0, 0 }, new[] { 0, 200 }, new[] { -200, 200 } })
                    window.grdCorners.Rows.Add(window.grdCorners.RowCount + 1, (decimal)c[0], (decimal)c[1]);
                window.grdAnchors.Rows.Clear();
                // Columns are number, X, Y and the two slot flags. The second anchor's flags 0, 1
                // become slotType 2 in the layout.
                window.grdAnchors.Rows.Add(1, -100m, -100m, 0, 0);
                window.grdAnchors.Rows.Add(2, 100m, -100m, 0, 1);
                window.grdAnchors.Rows.Add(3, -100m, 100m, 0, 0);
                // Apply reads both grids into the project. The anchor group becomes "Z" and the
                // layout takes the six corners.
                window.btnApply_Click(null, EventArgs.Empty);

                Layout layout = window.projectData.Layout;
                Assert.Equal("Z", window.projectData.Anchorgroup);
                Assert.Equal(6, layout.plateCorners.Count);
                Assert.Equal(new[] { 0, 2, 0 }, layout.anchorPositions.Select(a => a.slotType));
                // An edit elsewhere keeps the custom layout.
                window.UpdateDataFromLabel("tfix", "20");
                // Checks the Layout object captured before the edit, which still has its six
                // corners.
                Assert.Equal(6, layout.plateCorners.Count);

                // After a redraw the 2D editor's scene holds the six plate vertices and the one
                // slot of type 2.
                Pump();
                Assert.Equal(6, window.editor.scene.plate.vertex.Count);
                Assert.Equal(2, Assert.Single(window.editor.scene.slotted.slot).Type);
            }
        }

        [Fact]
        public void CalculateListsTheShippedFamilysProductsOrThePrecheckErrors()
        {
            using (frmProgram window = Open())
            {
                // The shipped family yields three results, M10, M12 and M16, each with value 1,
                // and one list line each.
                window.mnuCalculate_Click(null, EventArgs.Empty);
                Assert.Equal(new[] { "M10", "M12", "M16" }, window.results.Select(r => r.anchor.Dim));
                Assert.All(window.results, r => Assert.Equal(1, r.value));
                Assert.Equal(3, window.lstResults.Items.Count);
                Assert.StartsWith("Wedge anchor M10 x 90: ", window.lstResults.Items[0].ToString());
                Assert.EndsWith(" % OK", window.lstResults.Items[0].ToString());

                // Empty design loads make the precheck fail. Results are cleared and the list
                // shows only the error code.
                window.projectData.DesignLoads = new DesignLoads();
                window.mnuCalculate_Click(null, EventArgs.Empty);
                Assert.Empty(window.results);
                Assert.Equal(new object[] { "E.003" }, window.lstResults.Items.Cast<object>());
            }
        }

        [Fact]
        public void ReportOfTheChosenResultIsWrittenAsPdf()
        {
            string pdf = TempFile(".pdf");
            using (frmProgram window = Open())
            {
                window.mnuCalculate_Click(null, EventArgs.Empty);
                // Index 1 is the M12 result, whose name the PDF text must contain.
                window.lstResults.SelectedIndex = 1;
                window.BuildReport(pdf);
                // The status label shows the path of the written report.
                Assert.Equal(pdf, window.lblStatus.Text);
            }
            Assert.True(File.Exists(pdf));
            // The same pdftotext call as in REB's report test. Output is read before waiting for
            // exit.
            var info = new ProcessStartInfo("pdftotext", "\"" + pdf + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Contains("Wedge anchor M12 x 110", text);
                Assert.Contains("Input data", text);
            }
            File.Delete(pdf);
        }

        [Fact]
        public void StartRefusesAModuleThatIsNotEnabled()
        {
            LauncherData launcherData = ShippedLauncherData();
            // With the flag off, CreateWindow refuses to build the window and returns null.
            launcherData.AbilitationTORNEVAN = false;
            Assert.Null(Start.Program.CreateWindow("TORNEVAN", launcherData));

            // Start.exe run as its own process with "ETICS" must exit with code 1 and say on
            // stderr that ETICS is not enabled.
            var info = new ProcessStartInfo(Path.Combine(Folder, "Start.exe"), "ETICS") { UseShellExecute = false, RedirectStandardError = true };
            using (Process p = Process.Start(info))
            {
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit(30000);
                Assert.Equal(1, p.ExitCode);
                Assert.Contains("ETICS is not enabled", error);
            }
        }
    }
}
