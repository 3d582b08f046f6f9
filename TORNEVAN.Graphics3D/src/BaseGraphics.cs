/*
 * Sets up OpenGL state for a 3D view, owns the shared Camera and Scene, and renders snapshots of
 * the scene into bitmaps. load must run first with a current GL context: it probes capabilities
 * through GLDiagnostics, keeps that detector, sets fixed-function state and loads scene textures.
 * TakeScreen draws into an off-screen framebuffer when framebuffer objects are supported,
 * otherwise TakeScreenOldGL draws into the current buffer. Both save the camera's theta, phi and
 * radius in t, p and r, redraw, read the pixels back, then restore the camera. SetupViewport and
 * paint load the projection and camera matrices that every draw relies on.
 */
namespace TORNEVAN.Graphics3D
{
    using CommonData;
    using TORNEVAN.Project;
    using OpenTK;
    using OpenTK.Graphics.OpenGL;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Imaging;
    using PixelFormat = OpenTK.Graphics.OpenGL.PixelFormat;
    
    public class BaseGraphics
    {
        public int _mouseStartX;
        public int _mouseStartY;
        public Camera camera;
        private float[] light_position = new float[] { 1.0f, 10.0f, 10.0f, 10.0f };
        public bool mouseup;
        private GLDiagnostics detector;
        /// <summary>
        /// True when the object is created by a designer host, because LicenseManager reports
        /// Designtime usage then.
        /// </summary>
        private bool designMode;
        /// <summary>
        /// Copied from scene.profileInside at each paint call.
        /// </summary>
        public bool profileInsidePlate;
        /// <summary>
        /// These three flags stay true until load overwrites them with the detector's findings.
        /// </summary>
        public bool GLVersionOK = true;
        public bool FBOSupport = true;
        public bool NPOTSupport = true;
        public Matrix4 projection;
        public Scene scene;
        /// <summary>
        /// Spherical camera coordinates saved before a capture moves the camera, so the view can be
        /// put back afterwards.
        /// </summary>
        private double t, p, r;
        public string openGLversion;

        public BaseGraphics()
        {
            camera = new Camera();
            scene = new Scene();
            designMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        /// <summary>
        /// Must run with a current GL context before TakeScreen, which reads the detector created
        /// here.
        /// </summary>
        public void load()
        {
            detector = new GLDiagnostics();
            detector.checkGL();
            openGLversion = detector.Version;
            GLVersionOK = detector.isGLVersionOK;
            FBOSupport = detector.isFBOSupported;
            NPOTSupport = detector.isNPOTSupported;

            GL.ClearColor(Color.White);
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.LineSmooth);
            // SrcAlpha / OneMinusSrcAlpha blending gives ordinary alpha compositing, so the alpha
            // values given to drawn elements make them translucent.
            GL.Enable(EnableCap.Blend);
            // Normalize rescales normals after modelview scaling so lighting stays correct.
            GL.Enable(EnableCap.Normalize);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            

            // With ColorMaterial the current vertex colour drives the material colour.
            GL.Enable(EnableCap.ColorMaterial);

            GL.ShadeModel(ShadingModel.Flat);
            // The scene's texture loading gets the non-power-of-two support flag found above.
            scene.loadtexture(NPOTSupport);
        }

        /// <summary>
        /// Saves the current view in t, p and r, then resets to theta 0.75, phi 0.75, radius 8, or
        /// to Scene.Zfit when that is nonzero.
        /// </summary>
        public void ResetCamera()
        {
            t = camera.GetTheta();
            p = camera.GetPhi();
            r = camera.GetRadius();
            camera.ResetCamera(0.75, 0.75, 8);     //To reset the camera of the control only
        }

        /// <summary>
        /// FboWidth and FboHeight size the off-screen image; ctrlWidth and ctrlHeight restore the
        /// control's viewport afterwards. With save true the JPEG is written to path, and the view
        /// is left as is; otherwise the default view is used. fromAbove overrides both.
        /// </summary>
        public Bitmap TakeScreen(int FboWidth, int FboHeight, int ctrlWidth, int ctrlHeight, bool save, string path, Base acpdata, Layout acplayout, bool fromAbove = false)
        {
            if (!detector.isFBOSupported)
            {
                return TakeScreenOldGL(ctrlWidth, ctrlHeight, save, path, acpdata, acplayout);
            }

            Rectangle rect = new Rectangle(0, 0, FboWidth, FboHeight);
            uint frameBuffer, renderBuffer;
            // renderBuffer receives a texture name, and that texture becomes the colour
            // attachment.
            GL.GenTextures(1, out renderBuffer);
            GL.BindTexture(TextureTarget.Texture2D, renderBuffer);

            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMagFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Repeat);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Repeat);
            // IntPtr.Zero allocates RGBA8 storage without uploading any pixels.
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba8, FboWidth, FboHeight, 0, PixelFormat.Rgba, PixelType.UnsignedByte, IntPtr.Zero);
            GL.BindTexture(TextureTarget.Texture2D, 0);

            uint depth;
            GL.Ext.GenRenderbuffers(1, out depth);
            GL.Ext.BindRenderbuffer(RenderbufferTarget.Renderbuffer, depth);
            // A 32-bit depth renderbuffer gives the framebuffer its own depth buffer, so the depth
            // test still works off-screen.
            GL.Ext.RenderbufferStorage(RenderbufferTarget.Renderbuffer, (RenderbufferStorage)All.DepthComponent32, FboWidth, FboHeight);

            GL.Ext.GenFramebuffers(1, out frameBuffer);
            GL.Ext.BindFramebuffer(FramebufferTarget.Framebuffer, frameBuffer);

            GL.Ext.FramebufferTexture2D(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, TextureTarget.Texture2D, renderBuffer, 0);
            GL.Ext.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.DepthAttachment, RenderbufferTarget.Renderbuffer, depth);
            GL.CheckFramebufferStatus(FramebufferTarget.Framebuffer);

            GL.DrawBuffer(DrawBufferMode.ColorAttachment0);

            // Saving the viewport bit lets PopAttrib restore the control's viewport after
            // rendering at the framebuffer size.
            GL.PushAttrib(AttribMask.ViewportBit);
            GL.Viewport(0, 0, FboWidth, FboHeight);

            t = camera.GetTheta();
            p = camera.GetPhi();
            r = camera.GetRadius();

            if (!save)
            {
                camera.MoveCamera(7);
            }

            // Theta about -π/2 and phi 1.5 rad put the eye almost straight above the origin: pov.Y
            // = r·sin(1.5), about 0.997r.
            if (fromAbove)
            {
                camera.ResetCamera(-1.5708, 1.5, 8.0);
            }

            // Rebuilds the projection for the framebuffer's aspect ratio and loads the camera
            // matrix before drawing.
            SetupViewport(FboWidth, FboHeight);
            clear();
            scene.Updatescene(acpdata, acplayout, ref camera);
            paint();

            Bitmap bmp = new Bitmap(FboWidth, FboHeight);
            // Format32bppArgb stores bytes as B, G, R, A in memory, which matches the Bgra /
            // UnsignedByte readback.
            BitmapData bmp_data = bmp.LockBits(rect, ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            GL.ReadPixels(0, 0, FboWidth, FboHeight, PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);
            bmp.UnlockBits(bmp_data);

            // OpenGL returns rows bottom-up; a 180° rotation followed by a horizontal flip is a
            // vertical flip.
            bmp.RotateFlip(RotateFlipType.Rotate180FlipX);

            ErrorCode code = GL.GetError();
            if (code != ErrorCode.NoError)
            {
                throw new Exception("OpenGL Readpixel: " + code.ToString());
            }

            if (bmp != null)
            {
                if (save)
                {
                    // The file name is fixed, so each saved capture overwrites the previous
                    // screenshot.jpg in that folder.
                    bmp.Save(path + @"\screenshot.jpg", ImageFormat.Jpeg);
                }
            }

            // Returns to the default framebuffer and back-buffer drawing before the GL objects are
            // deleted.
            GL.PopAttrib();
            GL.Ext.BindFramebuffer(FramebufferTarget.Framebuffer, 0);
            GL.DrawBuffer(DrawBufferMode.Back);

            // Restores the saved view. Camera.ResetCamera uses Scene.Zfit instead of r when Zfit
            // is nonzero.
            camera.ResetCamera(t, p, r);
            SetupViewport(ctrlWidth, ctrlHeight);
            GL.Ext.DeleteFramebuffer(frameBuffer);
            GL.Ext.DeleteRenderbuffer(depth);
            GL.DeleteTexture(renderBuffer);

            // Redraws on screen so the control shows the restored view again.
            clear();
            scene.Updatescene(acpdata, acplayout, ref camera);
            paint();

            return bmp;
        }

        /// <summary>
        /// Draws into the current buffer at control size, always from the default view, and reads
        /// it back; fromAbove has no counterpart here.
        /// </summary>
        public Bitmap TakeScreenOldGL(int width, int height, bool save, string path, Base acpdata, Layout acplayout)
        {
            t = camera.GetTheta();
            p = camera.GetPhi();
            r = camera.GetRadius();

            camera.MoveCamera(7);

            SetupViewport(width, height);


            clear();
            scene.Updatescene(acpdata, acplayout, ref camera);
            paint();

            Rectangle rectangolo = new Rectangle(0, 0, width, height);
            Bitmap bitmap = new Bitmap(width, height);
            BitmapData bitmap_data = bitmap.LockBits(rectangolo, ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            GL.ReadPixels(0, 0, width, height, PixelFormat.Bgra, PixelType.UnsignedByte, bitmap_data.Scan0);
            bitmap.UnlockBits(bitmap_data);

            bitmap.RotateFlip(RotateFlipType.Rotate180FlipX);

            if (bitmap != null)
            {
                if (save)
                {
                    bitmap.Save(path + @"\screenshot.jpg", ImageFormat.Jpeg);
                }
            }

            // paint only reloads the modelview matrix; the scene itself is not redrawn here.
            camera.ResetCamera(t, p, r);
            paint();
            return bitmap;
        }

        /// <summary>
        /// Example: 800 × 600 gives aspect 1.333 with a 45° vertical field of view and depth range
        /// 0.1 to 1024. A height of 0 makes the float aspect infinite or NaN rather than throwing.
        /// </summary>
        public void SetupViewport(int width, int height)
        {
            var aspect_ratio = (float)width / (float)height;
            GL.Viewport(0, 0, width, height);
            projection = Matrix4.CreatePerspectiveFieldOfView(MathHelper.PiOver4, aspect_ratio, 0.1f, 1024.0f);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref projection);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref camera.cameraMatrix);
        }

        public void clear()
        {
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }

        /// <summary>
        /// Does no drawing: it reloads the camera matrix into modelview and copies the scene's
        /// profileInside flag.
        /// </summary>
        public void paint()
        {
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref camera.cameraMatrix);
            profileInsidePlate = scene.profileInside;
        }
    }
}
