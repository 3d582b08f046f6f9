/*
 * Runs OpenGL drawing in a hidden window and measures the result by counting pixels.
 * DrawAndCountDark opens a fresh 100 × 100 context, clears it to white, and sets an orthographic
 * view onto [-1, 1]. It then runs the test's drawing action, reads the colour buffer back, and
 * counts pixels whose red, or green, byte is below half. Each test either asserts inside the
 * action while the context is current, or checks the returned count against the area its shape
 * should cover.
 */
using System.Collections.Generic;
using CommonData;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Xunit;

namespace Common.Tests
{
    /// <summary>
    /// Needs a display (xvfb-run): each test draws into a hidden window's GL context.
    /// </summary>
    public class GLTests
    {
        /// <summary>
        /// Edge of the window and viewport in pixels, so one frame holds 100 × 100 = 10000 pixels
        /// and a quarter of it is 2500.
        /// </summary>
        private const int Size = 100;

        /// <summary>
        /// Clears to white with an orthographic view of the cube [-1, 1], draws, and counts the
        /// pixels whose red or green channel is dark.
        /// </summary>
        private static int DrawAndCountDark(System.Action draw, bool green = false)
        {
            // Disposing the window at the end of the using drops its context, so every call starts
            // from a new context with default GL state.
            using (var window = new GameWindow(Size, Size))
            {
                // The context must be current before any GL call here, including the drawing
                // action and ReadPixels, or those calls have no target.
                window.MakeCurrent();
                GL.Viewport(0, 0, Size, Size);
                GL.ClearColor(1f, 1f, 1f, 1f);
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
                GL.MatrixMode(MatrixMode.Projection);
                GL.LoadIdentity();
                // Maps x and y from -1..1 onto the full 100 pixels, 50 pixels per unit; z from -10
                // to 10 keeps shapes near the origin from being clipped.
                GL.Ortho(-1, 1, -1, 1, -10, 10);
                GL.MatrixMode(MatrixMode.Modelview);
                GL.LoadIdentity();

                draw();

                // Four bytes per pixel for RGBA; the row order from ReadPixels (bottom row first)
                // does not matter for a count.
                var pixels = new byte[Size * Size * 4];
                GL.ReadPixels(0, 0, Size, Size, PixelFormat.Rgba, PixelType.UnsignedByte, pixels);
                int dark = 0;
                for (int i = 0; i < pixels.Length; i += 4)
                    if (pixels[green ? i + 1 : i] < 128) dark++;
                return dark;
            }
        }

        [Fact]
        public void GLDiagnosticsReadsTheCurrentContext()
        {
            // The count is not used: the helper only supplies a current context, and the
            // assertions run inside the action.
            DrawAndCountDark(() =>
            {
                var detector = new GLDiagnostics();
                detector.checkGL();
                Assert.True(detector.isGLVersionOK);
                Assert.True(detector.isNPOTSupported);
            });
        }

        [Fact]
        public void LabelDrawsItsTextInsideItsQuad()
        {
            int dark = DrawAndCountDark(() =>
            {
                GL.Enable(EnableCap.Texture2D);
                GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
                var label = new Label(12.5m, "x");
                label.SetLabelParameters(0, 0, 0, 0, 15);
                label.DrawLabel(false);
                // The quad corners must lie on both sides of x = 0, the point the label was placed
                // at.
                Assert.True(label.topLeftPoint.X < 0 && label.btmRightPoint.X > 0);
            });

            // At least one dark pixel proves text was drawn, and at most 2500 keeps it within a
            // quarter of the frame.
            Assert.InRange(dark, 1, Size * Size / 4);
        }

        [Fact]
        public void GeometryDrawsAParallelepiped()
        {
            var top = new List<Vector3> { new Vector3(-0.5f, 0.5f, 0.5f), new Vector3(0.5f, 0.5f, 0.5f), new Vector3(0.5f, 0.5f, -0.5f), new Vector3(-0.5f, 0.5f, -0.5f) };
            var btm = new List<Vector3> { new Vector3(-0.5f, -0.5f, 0.5f), new Vector3(0.5f, -0.5f, 0.5f), new Vector3(0.5f, -0.5f, -0.5f), new Vector3(-0.5f, -0.5f, -0.5f) };

            // With an identity modelview the box is seen along z, so its -0.5..0.5 extent projects
            // onto the central 50 × 50 pixels; dark pixels are counted on the green byte.
            int dark = DrawAndCountDark(() => new Geometry().DrawParallelepiped(top, btm, 255, 200, 0, 0, false, 0), green: true);

            // Equality with 2500 needs every pixel of that central square dark and none outside
            // it.
            Assert.Equal(Size * Size / 4, dark);
        }
    }
}
