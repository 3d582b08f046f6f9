/*
 * Builds the sample anchor-plate project, draws it through BaseGraphics inside a GLWindow and
 * checks the outcome in three ways. It checks the captured image for enough non-white pixels,
 * checks that profileInsidePlate follows the profile size, and checks that labels picked by screen
 * position carry the project's values. Each test opens its own GLWindow and builds its view inside
 * that block. Show leaves the camera fitted to the scene before any pick or capture runs. Pickable
 * then probes the viewport pixel by pixel, so a label counts as found if any one of its pixels
 * answers.
 */
using System.Collections.Generic;
using System.Drawing;
using TORNEVAN.Graphics3D;
using TORNEVAN.Project;
using Xunit;

namespace TORNEVAN.Graphics.Tests
{
    public class View3DTests
    {
        /// <summary>
        /// One size serves SetupViewport, every pick and every capture. A full Pickable scan costs
        /// 400 * 300 = 120 000 clickOnLabel calls.
        /// </summary>
        const int W = 400, H = 300;

        /// <summary>
        /// What the program's 3D control does: load, set the viewport, draw the project, then fit the
        /// camera to the drawn scene and draw again.
        /// </summary>
        static BaseGraphics Show(Base project, Layout layout)
        {
            BaseGraphics view = new BaseGraphics();
            view.load();
            view.SetupViewport(W, H);
            view.clear();
            // Updatescene takes the camera by ref, so it can change view.camera while it builds
            // the scene from the project and layout.
            view.scene.Updatescene(project, layout, ref view.camera);
            view.paint();
            // ResetCamera runs only after a first scene is drawn. The viewport, clear and
            // Updatescene are then repeated so the second paint uses the fitted camera.
            view.ResetCamera();
            view.SetupViewport(W, H);
            view.clear();
            view.scene.Updatescene(project, layout, ref view.camera);
            view.paint();
            return view;
        }

        /// <summary>Every label the pointer can pick on the control, by name.</summary>
        static Dictionary<string, Label> Pickable(BaseGraphics view)
        {
            Dictionary<string, Label> found = new Dictionary<string, Label>();
            for (int y = 0; y < H; y++)
                for (int x = 0; x < W; x++)
                {
                    // Picking uses the camera matrix and projection left by Show's second draw, so
                    // the hits match the frame that was last painted.
                    Label label = view.scene.clickOnLabel(x, y, view.camera.cameraMatrix, view.projection, W, H);
                    if (label != null)
                        found[label.name] = label;
                }
            return found;
        }

        [Fact]
        public void ProjectIsDrawnAndCaptured()
        {
            // The view is built and drawn inside this using block, so every GL call happens while
            // the GLWindow is alive.
            using (GLWindow gl = new GLWindow(W, H))
            {
                Base project = SampleProject.Create();
                BaseGraphics view = Show(project, project.Layout);

                Assert.True(view.GLVersionOK);
                Assert.True(view.profileInsidePlate);
                Bitmap shot = view.TakeScreen(W, H, W, H, false, null, project, project.Layout);
                Assert.Equal(new Size(W, H), shot.Size);
                // Over 1000 non-white pixels out of 120 000 shows that something was drawn,
                // without depending on exact colours or positions.
                Assert.True(GLWindow.CountNotWhite(shot) > 1000);
            }
        }

        [Fact]
        public void ClickOnLabelReturnsTheDimensionUnderThePoint()
        {
            using (GLWindow gl = new GLWindow(W, H))
            {
                Base project = SampleProject.Create();
                BaseGraphics view = Show(project, project.Layout);

                Dictionary<string, Label> found = Pickable(view);

                // Plate, grout, concrete, edge and load dimensions, each with the project's value.
                Assert.Equal(30m, found["bfix1"].value);
                // tfix is 2 from the plate, and the Grouting label also shows 2.
                Assert.Equal(2m, found["tfix"].value);
                Assert.Equal(2m, found["Grouting"].value);
                Assert.Equal(30m, found["concreteheight"].value);
                Assert.Equal(20m, found["c1p"].value);
                // The negative shear keeps its sign on the label: Vsd2 = -3 gives -3.
                Assert.Equal(-3m, found["vsd2"].value);
                Assert.Equal(2m, found["msd1"].value);
                // The top-left pixel lies outside every label, so the pick returns null rather
                // than the nearest label.
                Assert.Null(view.scene.clickOnLabel(0, 0, view.camera.cameraMatrix, view.projection, W, H));
            }
        }

        [Fact]
        public void ProfileLargerThanThePlateIsFlagged()
        {
            using (GLWindow gl = new GLWindow(W, H))
            {
                // A 50 x 50 profile cannot fit on the 30 x 30 plate, so the flag must turn false.
                Base project = SampleProject.Create(profileSize: 50);
                BaseGraphics view = Show(project, project.Layout);

                Assert.False(view.profileInsidePlate);
            }
        }

        [Fact]
        public void SideWithoutConcreteEdgeShowsInfinity()
        {
            using (GLWindow gl = new GLWindow(W, H))
            {
                Base project = SampleProject.Create();
                // Only C1p changes. Its 6000 is labelled with the infinity sign, while C1n's 20
                // keeps its number, as the asserts below show.
                project.Edge = new Edge { C1p = 6000, C1n = 20, C2p = 20, C2n = 20 };
                BaseGraphics view = Show(project, project.Layout);

                Dictionary<string, Label> found = Pickable(view);
                Assert.Equal("∞", found["c1p"].label);
                Assert.Equal("20", found["c1n"].label);
            }
        }

        [Theory]
        [InlineData("H")]   // round plate, six anchors
        [InlineData("I")]   // hexagonal plate, six anchors
        [InlineData("L")]   // triangular plate, three anchors
        public void OtherPlateLayoutsAreDrawn(string code)
        {
            using (GLWindow gl = new GLWindow(W, H))
            {
                // A 10 x 10 profile, small enough that profileInsidePlate holds on the round,
                // hexagonal and triangular plates checked here.
                Base project = SampleProject.Create(profileSize: 10);
                project.Anchorgroup = code;
                // The new plate drops the rectangular sizes and gives radii and lengths instead.
                // Populate has to run again because Create already filled the layout for code "C".
                project.Anchorplate = new Anchorplate { tfix = 2, basePlateR = 25, anchorLayoutR = 15, le = 50, li = 30 };
                project.Layout.Populate(project);
                BaseGraphics view = Show(project, project.Layout);

                Assert.True(view.profileInsidePlate);
                Assert.True(GLWindow.CountNotWhite(view.TakeScreen(W, H, W, H, false, null, project, project.Layout)) > 1000);
            }
        }

        [Fact]
        public void CustomOutlineIsDrawn()
        {
            using (GLWindow gl = new GLWindow(W, H))
            {
                // Layout "Z": the plate outline and the anchors come from the layout, here an
                // L-shaped (concave) plate with three anchors.
                Base project = SampleProject.Create(profileSize: 10);
                project.Anchorgroup = "Z";
                // For "Z", Populate leaves the corners and anchors empty, as LayoutTests checks,
                // so the points added below are the only ones.
                project.Layout.Populate(project);
                decimal[][] corners = { new[] { -20m, -20m }, new[] { 20m, -20m }, new[] { 20m, 0m }, new[] { 0m, 0m }, new[] { 0m, 20m }, new[] { -20m, 20m } };
                foreach (decimal[] c in corners)
                    project.Layout.plateCorners.Add(new CornerLayout { X = c[0], Y = c[1] });
                decimal[][] anchors = { new[] { -10m, -10m }, new[] { 10m, -10m }, new[] { -10m, 10m } };
                foreach (decimal[] a in anchors)
                    project.Layout.anchorPositions.Add(new AnchorLayout { X = a[0], Y = a[1] });
                // Centred at (-10, -10), the 10 x 10 profile spans -15 to -5 on both axes, inside
                // the plate's lower-left square. At the origin, its quarter from 0 to 5 would fall
                // in the cut-out.
                project.Layout.profileLayout.centerX = -10;
                project.Layout.profileLayout.centerY = -10;
                BaseGraphics view = Show(project, project.Layout);

                Assert.True(view.profileInsidePlate);
                Assert.True(GLWindow.CountNotWhite(view.TakeScreen(W, H, W, H, false, null, project, project.Layout)) > 1000);
            }
        }
    }
}
