using System;
using System.Drawing;
using System.Drawing.Imaging;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using Xunit;

// One GL context at a time: the tests share the X display and each makes its own context current.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TORNEVAN.Graphics.Tests
{
    /// <summary>
    /// A hidden window whose GL context stands in for the program's GL control (run under xvfb-run).
    /// </summary>
    sealed class GLWindow : IDisposable
    {
        readonly GameWindow window;
        internal readonly int Width, Height;

        internal GLWindow(int width, int height)
        {
            Width = width;
            Height = height;
            window = new GameWindow(width, height);
            window.MakeCurrent();
        }

        /// <summary>The back buffer as a bitmap, top row first.</summary>
        internal Bitmap Read()
        {
            Bitmap bmp = new Bitmap(Width, Height);
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, Width, Height), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.ReadPixels(0, 0, Width, Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
            bmp.UnlockBits(data);
            bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);
            return bmp;
        }

        internal static int CountNotWhite(Bitmap bmp)
        {
            int count = 0;
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    if (c.R < 200 || c.G < 200 || c.B < 200)
                        count++;
                }
            return count;
        }

        public void Dispose()
        {
            window.Dispose();
        }
    }
}
