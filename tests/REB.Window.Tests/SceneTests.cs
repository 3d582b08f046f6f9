using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using OpenTK;
using REB.Calculate;
using REB.Graphics3D;
using REB.Project;
using Xunit;
using Label = CommonData.Label;

namespace REB.Window.Tests
{
    /// <summary>
    /// REB's 3D view as the window drives it, in a hidden window's GL context (under xvfb-run).
    /// </summary>
    public class SceneTests
    {
        const int Width = 400, Height = 300;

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
        /// The report's screenshot (BuildPdfStaticImages: TakeScreen into the resources folder)
        /// shows the structures and the new bars; then a frame drawn as glControl_Paint draws it
        /// answers clicks (glControl_MouseDown) with the dimension labels and their values.
        /// </summary>
        [Fact]
        public void CalculatedScene_RendersToImage_AndItsLabelsAnswerClicks()
        {
            Base project = SampleProject.Calculated();
            EvaluationData data = DoCalc.calculate.evaluationData;
            string dir = Path.Combine(Path.GetTempPath(), "REBscene" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);

            using (GameWindow window = new GameWindow(Width, Height))
            {
                window.MakeCurrent();
                BaseGraphics graphics = new BaseGraphics();
                graphics.load();

                graphics.TakeScreen(800, 600, Width, Height, true, dir, "REBstruct", project, data, true);
                using (Bitmap bmp = new Bitmap(Path.Combine(dir, "REBstruct.jpg")))
                {
                    Assert.Equal(800, bmp.Width);
                    Assert.True(Count(bmp, c => c.R < 200 || c.G < 200 || c.B < 200) > 5000);
                    // The new bars are drawn red.
                    Assert.True(Count(bmp, c => c.R > 150 && c.G < 90 && c.B < 90) > 50);
                }

                graphics.clear();
                graphics.SetupViewport(Width, Height);
                graphics.scene.UpdateScene(project, ref graphics.camera, data, true);
                graphics.paint();

                Dictionary<string, Label> found = new Dictionary<string, Label>();
                for (int y = 0; y < Height; y += 2)
                    for (int x = 0; x < Width; x += 2)
                    {
                        Label label = graphics.scene.clickOnLabel(x, y, graphics.camera.cameraMatrix, graphics.projection, Width, Height);
                        if (label != null && !found.ContainsKey(label.name))
                            found.Add(label.name, label);
                    }
                Assert.Equal(1000m, found["ESwidth"].value);
                Assert.Equal(300m, found["NSdepth"].value);
                Assert.Equal(1200m, found["supportWidth"].value);
                Assert.Equal(40m, found["shearForce"].value);
            }
            Directory.Delete(dir, true);
        }
    }
}
