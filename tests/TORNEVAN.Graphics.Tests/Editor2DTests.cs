using System.Drawing;
using System.Windows.Forms;
using TORNEVAN.Graphics2D;
using Xunit;

namespace TORNEVAN.Graphics.Tests
{
    public class Editor2DTests
    {
        const int W = 400, H = 400;

        /// <summary>
        /// A grid laid out as the editor's: number, X, Y and, for anchors, slotted along X and along Y.
        /// </summary>
        static DataGridView Grid(params object[][] rows)
        {
            DataGridView grid = new DataGridView();
            grid.AllowUserToAddRows = false;
            for (int i = 0; i < 5; i++)
                grid.Columns.Add("c" + i, "c" + i);
            foreach (object[] row in rows)
                grid.Rows.Add(row);
            return grid;
        }

        /// <summary>The pixel of the model point (x, y) at zoomfact 50.</summary>
        static Color At(Bitmap image, double x, double y, int dx = 0, int dy = 0)
        {
            int column = (int)((x / 50 + 1) / 2 * W) + dx;
            int row = (int)((1 - y / 50) / 2 * H) + dy;
            return image.GetPixel(column, row);
        }

        [Fact]
        public void EditorDrawsPlateAnchorsAndSlotsFromTheGrids()
        {
            using (GLWindow gl = new GLWindow(W, H))
            {
                drawing2D editor = new drawing2D { w = W, h = H };
                editor.scene.zoomfact = 50;
                // An L-shaped (concave) plate: the square -20..20 without its top-right quarter.
                editor.scene.plate.populate(Grid(
                    new object[] { 1, -20, -20 }, new object[] { 2, 20, -20 }, new object[] { 3, 20, 0 },
                    new object[] { 4, 0, 0 }, new object[] { 5, 0, 20 }, new object[] { 6, -20, 20 }));
                // Anchor 1 is slotted along X.
                DataGridView anchors = Grid(new object[] { 1, -10, -10, 1, 0 }, new object[] { 2, 10, -10, 0, 0 }, new object[] { 3, -10, 10, 0, 0 });
                editor.scene.anchors.populate(anchors);
                editor.scene.slotted.populate(anchors);

                editor.glLoad();
                editor.glResize();
                editor.glPaint();
                Bitmap image = gl.Read();

                // Points picked off the grid lines (every 10 pixels here).
                Color plate = At(image, -15, -5, 3, 3);
                Assert.True(plate.B > plate.R + 50, "plate " + plate);
                Color notch = At(image, 10, 10, 3, 3);
                Assert.True(notch.B < notch.R + 30, "notch " + notch);
                Color anchor = At(image, 10, -10);
                Assert.True(anchor.R > 200 && anchor.G < 100 && anchor.B < 100, "anchor " + anchor);
                Color slot = At(image, -10, -10, 11, 1);
                Assert.True(slot.G > slot.R && slot.G > slot.B, "slot " + slot);
            }
        }

        [Fact]
        public void TestIntersecFindsAnOutlineCrossingItself()
        {
            drawing2D editor = new drawing2D { w = W, h = H };
            Scene scene = editor.scene;
            scene.zoomfact = 50;
            scene.plate.populate(Grid(new object[] { 1, -20, -20 }, new object[] { 2, -20, 20 }, new object[] { 3, 20, 20 }, new object[] { 4, 20, -20 }));
            scene.plate.selectedVertex = 0;

            // Vertex 1 dragged (pointer in screen units) further out: still a simple outline.
            scene.xpointer = -0.5;
            scene.ypointer = -0.5;
            Assert.False(scene.plate.testIntersec());

            // Dragged past the opposite side: its new edges cross the side from vertex 3 to 4.
            scene.xpointer = 0.6;
            scene.ypointer = 0.0;
            Assert.True(scene.plate.testIntersec());
        }

        [Fact]
        public void GridsAreReadRowByRow()
        {
            Scene scene = new drawing2D().scene;
            DataGridView anchors = Grid(
                new object[] { 1, -10, -10, 1, 0 }, new object[] { 2, 10, -10, 0, 1 },
                new object[] { 3, -10, 10, 1, 1 }, new object[] { 4, 10, 10, 0, 0 });

            scene.slotted.populate(anchors);
            Assert.Equal(4, scene.slotted.position.Count);
            Assert.Equal(new[] { new Scene.Slot(0, 1), new Scene.Slot(1, 2), new Scene.Slot(2, 3) }, scene.slotted.slot);

            // A row with an empty coordinate is no plate corner.
            scene.plate.populate(Grid(new object[] { 1, -20, -20 }, new object[] { 2, null, 20 }, new object[] { 3, 20, 20 }));
            Assert.Equal(2, scene.plate.vertex.Count);
            Assert.Equal(20, scene.plate.vertex[1].X);
        }
    }
}
