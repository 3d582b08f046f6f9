/*
 * Opens the main window on a default or adjusted project and pumps the message loop for a second
 * so it draws. The drawing is checked in two ways: by counting colours in a saved screenshot, and
 * by the labels that clickOnLabel finds across the control. The edit test feeds values through
 * UpdateDataFromLabel and checks designData. It then redraws and clicks again to see the labels
 * carry the new values, and it shows that non-numeric input keeps the old value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using CommonData;
using Xunit;
using ZALDETIX.Project;
using Label = CommonData.Label;

// One GL window at a time: the tests share the scene's static state and the X display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZALDETIX.Tests
{
    /// <summary>
    /// The ZALDETIX window as the launcher opens it, under Xvfb.
    /// </summary>
    public class ViewTests
    {
        private static MainWindow Open(Base project)
        {
            var window = new MainWindow(Path.GetTempPath(), new ProgramData { Name = "ZALDETIX" }, false);
            // projectData is assigned before Show, ahead of the first draw that Pump lets run.
            window.projectData = project;
            window.Show();
            Pump();
            return window;
        }

        private static void Pump()
        {
            // The message loop runs for one wall-clock second with 10 ms sleeps, so paint and
            // resize messages get handled on this thread.
            DateTime until = DateTime.Now.AddSeconds(1);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Every label the last drawn frame answers to, found by clicking the whole control.
        /// </summary>
        private static Dictionary<string, Label> ClickEverywhere(MainWindow window)
        {
            var found = new Dictionary<string, Label>();
            var g = window.graphics;
            // The scan steps by 2 in each direction, covering a quarter of the control's pixels.
            // The same camera and projection of the last frame serve every probe.
            for (int y = 0; y < window.glControl.Height; y += 2)
                for (int x = 0; x < window.glControl.Width; x += 2)
                {
                    Label label = g.scene.clickOnLabel(x, y, g.camera.cameraMatrix, g.projection, window.glControl.Width, window.glControl.Height);
                    // The first label found under each name is kept, and later hits are ignored.
                    if (label != null && !found.ContainsKey(label.name))
                        found.Add(label.name, label);
                }
            return found;
        }

        private static int Count(Bitmap bmp, Func<Color, bool> match)
        {
            int n = 0;
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                    if (match(bmp.GetPixel(x, y)))
                        n++;
            return n;
        }

        /// <summary>
        /// Grey is within 11 of (211, 211, 211), System.Drawing's LightGray, and LightBlue is
        /// within 19 of that colour's (173, 216, 230). The tolerances absorb JPEG compression.
        /// </summary>
        private static bool Grey(Color c) => Math.Abs(c.R - 211) < 12 && Math.Abs(c.G - 211) < 12 && Math.Abs(c.B - 211) < 12;
        private static bool Dark(Color c) => c.R < 70 && c.G < 90 && c.B < 70;
        private static bool LightBlue(Color c) => Math.Abs(c.R - 173) < 20 && Math.Abs(c.G - 216) < 20 && Math.Abs(c.B - 230) < 20;

        [Fact]
        public void SceneDrawsAndTakeScreenWritesTheImage()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zaldetix-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            using (MainWindow window = Open(new Base()))
            {
                window.glControl.MakeCurrent();
                // With true and a folder, TakeScreen writes shot.jpg there, 800 pixels wide, which
                // the lines below open.
                window.graphics.TakeScreen(800, 600, window.glControl.Width, window.glControl.Height, true, dir, "shot", window.projectData);

                string file = Path.Combine(dir, "shot.jpg");
                Assert.True(File.Exists(file));
                using (var bmp = new Bitmap(file))
                {
                    Assert.Equal(800, bmp.Width);
                    // The counts are lower bounds, so the checks only show that each part appears
                    // in the image, not where it is.
                    Assert.True(Count(bmp, Grey) > 2000, "concrete member");
                    Assert.True(Count(bmp, LightBlue) > 300, "support beams");
                    Assert.True(Count(bmp, Dark) > 2000, "posts, axes and label text");
                }
            }
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ClickedLabelIsEditedIntoTheProjectAndRedrawn()
        {
            using (MainWindow window = Open(new Base()))
            {
                Dictionary<string, Label> labels = ClickEverywhere(window);
                var entered = new Dictionary<string, int>
                {
                    { "concreteheight", 350 }, { "concreteXP", 450 }, { "concreteXN", 350 }, { "concreteYP", 300 },
                    { "concreteYN", 250 }, { "s1", 650 }, { "s2", 550 },
                };
                // On a default project, exactly these seven labels can be picked, compared by
                // sorted name.
                Assert.Equal(entered.Keys.OrderBy(k => k), labels.Keys.OrderBy(k => k));

                foreach (var pair in entered)
                    window.UpdateDataFromLabel(pair.Key, pair.Value.ToString());
                DesignData d = window.projectData.designData;
                // The order maps concreteheight to H, the four concrete edges to edgeXp, edgeXn,
                // edgeYp and edgeYn, and s1 and s2 to their fields.
                Assert.Equal(new[] { 350, 450, 350, 300, 250, 650, 550 }, new[] { d.H, d.edgeXp, d.edgeXn, d.edgeYp, d.edgeYn, d.s1, d.s2 });

                // Pump again so the window redraws with the new data before the second scan.
                Pump();
                labels = ClickEverywhere(window);
                foreach (var pair in entered)
                    Assert.Equal(pair.Value, labels[pair.Key].value);

                // "wide" is not a number, so s1 keeps the 650 entered above.
                window.UpdateDataFromLabel("s1", "wide");
                Assert.Equal(650, window.projectData.designData.s1);
            }
        }

        [Fact]
        public void DesignWithRotationDrawsOneRowAndHidesS1()
        {
            var project = new Base();
            // In the rotation design case, the s2 label can be picked but s1 cannot.
            project.designData.designCase = DesignCase.DesigWithRot;
            using (MainWindow window = Open(project))
            {
                Dictionary<string, Label> labels = ClickEverywhere(window);
                Assert.Contains("s2", labels.Keys);
                Assert.DoesNotContain("s1", labels.Keys);
            }
        }
    }
}
