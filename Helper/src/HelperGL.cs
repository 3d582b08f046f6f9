namespace Helper
{
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using CommonData;
    using OpenTK.Graphics.OpenGL;

    #endregion

    /// <summary>
    /// The GL capabilities of the current context (through GLDiagnostics) and an off-screen
    /// framebuffer whose pixels are read back into a bitmap. Every call needs a current GL context;
    /// before StartDiagnostic the capabilities read as unsupported.
    /// </summary>
    public static class HelperGL
    {
        private static GLDiagnostics detector = new GLDiagnostics();
        private static uint frameBuffer, colorBuffer, depthBuffer;

        public static void StartDiagnostic()
        {
            detector.checkGL();
        }

        public static string GetGLversion()
        {
            return detector.Version;
        }

        public static bool isVersionOk()
        {
            return detector.isGLVersionOK;
        }

        public static bool isFBOsupported()
        {
            return detector.isFBOSupported;
        }

        public static bool isNPOTsupported()
        {
            return detector.isNPOTSupported;
        }

        /// <summary>
        /// Creates a width x height framebuffer with a colour texture and a depth buffer and binds
        /// it, so what is drawn next goes into it until DeleteFrameBuffer.
        /// </summary>
        public static void CreateFrameBuffer(int width, int height)
        {
            GL.GenTextures(1, out colorBuffer);
            GL.BindTexture(TextureTarget.Texture2D, colorBuffer);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba8, width, height, 0, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, IntPtr.Zero);
            GL.BindTexture(TextureTarget.Texture2D, 0);

            GL.Ext.GenRenderbuffers(1, out depthBuffer);
            GL.Ext.BindRenderbuffer(RenderbufferTarget.Renderbuffer, depthBuffer);
            GL.Ext.RenderbufferStorage(RenderbufferTarget.Renderbuffer, (RenderbufferStorage)All.DepthComponent32, width, height);

            GL.Ext.GenFramebuffers(1, out frameBuffer);
            GL.Ext.BindFramebuffer(FramebufferTarget.Framebuffer, frameBuffer);
            GL.Ext.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, colorBuffer, 0);
            GL.Ext.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthAttachment, RenderbufferTarget.Renderbuffer, depthBuffer);
            GL.DrawBuffer(DrawBufferMode.ColorAttachment0);
            GL.ReadBuffer(ReadBufferMode.ColorAttachment0);
        }

        /// <summary>
        /// Reads width x height pixels of the bound framebuffer (the back buffer when none was
        /// created) into a bitmap, saved as filename.jpg in the folder path when save is set.
        /// </summary>
        public static Bitmap TakeScreenNew(int width, int height, bool save, string path, string filename)
        {
            GL.Finish();
            Bitmap bmp = new Bitmap(width, height);
            BitmapData bmp_data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // Bgra bytes match the memory layout of Format32bppArgb; GL rows start at the bottom.
            GL.ReadPixels(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);
            bmp.UnlockBits(bmp_data);
            bmp.RotateFlip(RotateFlipType.RotateNoneFlipY);

            if (save)
            {
                // Path.Combine, not a backslash: libgdiplus opens the file itself, where MONO_IOMAP does not map it.
                bmp.Save(Path.Combine(path, filename + ".jpg"), ImageFormat.Jpeg);
            }
            return bmp;
        }

        /// <summary>
        /// Returns drawing to the window's back buffer and frees what CreateFrameBuffer made.
        /// </summary>
        public static void DeleteFrameBuffer(int width, int height)
        {
            GL.Ext.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
            GL.DrawBuffer(DrawBufferMode.Back);
            GL.ReadBuffer(ReadBufferMode.Back);
            GL.Ext.DeleteFramebuffer(frameBuffer);
            GL.Ext.DeleteRenderbuffer(depthBuffer);
            GL.DeleteTexture(colorBuffer);
        }
    }
}
