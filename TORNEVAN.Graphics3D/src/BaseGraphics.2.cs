/*
 * Owns the OpenGL render state for the 3D view: it holds a Camera and a Scene, sets up GL once in
 * load, sets the projection and modelview in SetupViewport, and captures screenshots. load must
 * run with a current GL context before TakeScreen, because TakeScreen reads the diagnostics object
 * that load creates. A capture renders into a framebuffer object when one is supported, or into
 * the window's buffer otherwise. It then reads the pixels into a Bitmap, restores the saved camera
 * angles and redraws the scene for the control.
 */
using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Drawing.Imaging;

using TORNEVAN.Project;
using System.ComponentModel;
using OpenTK.Graphics;


namespace TORNEVAN.Graphics3D
{
    public class BaseGraphics
    {
        float[] light_position=new float[]{1f, 10f, 10f, 10f};
        bool designMode;

        public Matrix4 projection;
        public Camera camera;
        public int _mouseStartX, _mouseStartY;
        
        public bool mouseup;
        public Scene scene;

        /// <summary>
        /// Camera theta, phi and radius, saved before a capture and restored after it. ResetCamera
        /// and each capture overwrite them.
        /// </summary>
        double t, p, r;
        public bool profileInsidePlate;

        /// <summary>
        /// Null until load runs; TakeScreen dereferences it on its first line.
        /// </summary>
        GLDiagnostics detector;
        public string openGLversion;
        public bool GLVersionOK = true;
        public bool FBOSupport=true;
        public bool NPOTSupport=true;

        public BaseGraphics()
        {            
            camera = new Camera();           
            scene = new Scene();
            // True when the component is hosted in a designer at design time rather than run.
            designMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        public void load()
        {
            // The capability flags are copied from the diagnostics before any GL state is set, and
            // stay readable through the public fields after load returns.
            detector = new GLDiagnostics();
            detector.checkGL();
            openGLversion = detector.Version;
            GLVersionOK = detector.isGLVersionOK;
            FBOSupport = detector.isFBOSupported;
            NPOTSupport = detector.isNPOTSupported;

            GL.ClearColor(Color.White);
            //Depth view and texture setup
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.LineSmooth);

            //Model rendering setup
            GL.Enable(EnableCap.Blend); //To compose the texture with the material color
            GL.Enable(EnableCap.Normalize);
            // Standard alpha blending: result = source × sourceAlpha + destination × (1 −
            // sourceAlpha).
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Enable(EnableCap.ColorMaterial); //allow color mix of the material with the texture
            GL.ShadeModel(ShadingModel.Flat);
            // Scene textures are loaded last, and the scene is told whether non-power-of-two
            // textures are supported.
            scene.loadtexture(NPOTSupport);
        }

        public void ResetCamera()
        {
            // Records the current angles and radius in t, p and r, then returns the camera to its
            // defaults. Camera.ResetCamera takes the radius from Scene.Zfit when that is nonzero.
            t = camera.GetTheta();
            p = camera.GetPhi();
            r = camera.GetRadius();
            camera.ResetCamera();
        }
        /// <summary>
        /// 3D scene screenshot: callback from main
        /// </summary>
        /// <param name="FboWidth"></param>
        /// <param name="FboHeight"></param>
        /// <param name="ctrlWidth"></param>
        /// <param name="ctrlHeight"></param>
        /// <param name="save"></param>
        /// <param name="path"></param>
        /// <param name="acpdata"></param>
        /// <param name="acplayout"></param>
        /// <returns></returns>
        public Bitmap TakeScreen(int FboWidth, int FboHeight, int ctrlWidth, int ctrlHeight, bool save, string path, TORNEVAN.Project.Base acpdata, TORNEVAN.Project.Layout acplayout, bool fromAbove=false)
        { // ad FBO implementation
            // Without FBO support, the capture falls back to the window buffer at control size.
            // FboWidth, FboHeight and fromAbove are then ignored.
            if (!detector.isFBOSupported) { return TakeScreenOldGL(ctrlWidth, ctrlHeight, save, path, acpdata, acplayout); }
            Rectangle screenRect = new Rectangle(0, 0, FboWidth, FboHeight);

            uint fboId;

            // make a texture and a RBO
            uint tex, rbo;

            // The colour target is an empty RGBA8 texture of the capture size, with nearest
            // filtering and clamped edges. The zero data pointer only allocates storage.
            GL.GenTextures(1, out tex);
            GL.BindTexture(TextureTarget.Texture2D, tex);

            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Nearest);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapS, (int)TextureWrapMode.Clamp);
            GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureWrapT, (int)TextureWrapMode.Clamp);
            GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba8, FboWidth, FboHeight, 0, OpenTK.Graphics.OpenGL.PixelFormat.Rgba, PixelType.UnsignedByte, IntPtr.Zero);
            GL.BindTexture(TextureTarget.Texture2D, 0);
            // A 24-bit depth renderbuffer of the same size lets depth testing work in the
            // off-screen pass.
            GL.Ext.GenRenderbuffers(1, out rbo);
            GL.Ext.BindRenderbuffer(RenderbufferTarget.RenderbufferExt, rbo);
            GL.Ext.RenderbufferStorage(RenderbufferTarget.RenderbufferExt, RenderbufferStorage.DepthComponent24, FboWidth, FboHeight);


            // Attaching textures to Frame Buffer Object:
           
            GL.Ext.GenFramebuffers(1, out fboId);
            // The texture is attached as the colour target and the renderbuffer as the depth
            // target. The DrawBuffer call below sends drawing into that texture.
            GL.Ext.BindFramebuffer(FramebufferTarget.FramebufferExt, fboId);
            GL.Ext.FramebufferTexture2D(FramebufferTarget.FramebufferExt, FramebufferAttachment.ColorAttachment0Ext, TextureTarget.Texture2D, tex, 0);
            GL.Ext.FramebufferRenderbuffer(FramebufferTarget.FramebufferExt, FramebufferAttachment.DepthAttachmentExt, RenderbufferTarget.RenderbufferExt, rbo);
            GL.CheckFramebufferStatus(FramebufferTarget.FramebufferExt);

            GL.DrawBuffer(DrawBufferMode.ColorAttachment0Ext);

            // Saves the viewport so PopAttrib can restore it after the read-back.
            GL.PushAttrib(AttribMask.ViewportBit);
            GL.Viewport(0, 0, FboWidth, FboHeight);
            //render the scene
            t = camera.GetTheta(); p = camera.GetPhi(); r = camera.GetRadius();
            // A preview (save false) uses the default camera pose. fromAbove then replaces the
            // pose with fixed angles, and its radius follows Camera.ResetCamera's Scene.Zfit rule.
            if (!save) { camera.MoveCamera(7,1); }
            if (fromAbove) { camera.ResetCamera(-1.5708, 1.5, 8); }
            SetupViewport(FboWidth, FboHeight);
            clear();
            scene.Updatescene(acpdata, acplayout, ref camera);
            paint();
            // ReadPixels with BGRA bytes can fill Format32bppArgb directly, because that format
            // stores each pixel in memory as B, G, R, A. GL returns rows bottom to top, and
            // Rotate180FlipX is the same as a vertical flip, which puts the top row first.
            Bitmap bmp = new Bitmap(FboWidth, FboHeight);
            BitmapData bmp_data = bmp.LockBits(screenRect, ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.ReadPixels(0, 0, FboWidth, FboHeight, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);
            bmp.UnlockBits(bmp_data);
            bmp.RotateFlip(RotateFlipType.Rotate180FlipX);
            // GetError reports an error flag set since it was last cleared, so the error may come
            // from any earlier GL call, not only ReadPixels.
            ErrorCode errorCode = GL.GetError();
            if (errorCode != ErrorCode.NoError) { throw new Exception("OpenGL Readpixel: "+errorCode.ToString()); }
            
            // Saved as JPEG under the fixed name screenshot.jpg inside path. The Bitmap is
            // returned either way.
            if (bmp != null & save)
            {
                bmp.Save(path + "\\screenshot.jpg", ImageFormat.Jpeg);
            }
            GL.PopAttrib();
            // back to normal window-system-provided Framebuffer
            GL.Ext.BindFramebuffer(FramebufferTarget.FramebufferExt, 0);
            GL.DrawBuffer(DrawBufferMode.Back);
            camera.ResetCamera(t, p, r);
            SetupViewport(ctrlWidth, ctrlHeight);
            GL.Ext.DeleteFramebuffer(fboId);
            GL.Ext.DeleteRenderbuffer(rbo);
            GL.DeleteTexture(tex);
            clear();
            scene.Updatescene(acpdata, acplayout, ref camera);
            paint();
            return bmp;
        }
        //// OLD GPU Memory:
        public Bitmap TakeScreenOldGL(int width, int height, bool save, string path, TORNEVAN.Project.Base acpdata, TORNEVAN.Project.Layout acplayout)
        {
            //render the scene
            t = camera.GetTheta(); p = camera.GetPhi(); r = camera.GetRadius();
            // This path always moves to the default pose, whatever save is, and renders into the
            // current window buffer at width by height.
            camera.MoveCamera(7,1);

            SetupViewport(width, height);
            clear();
            scene.Updatescene(acpdata, acplayout, ref camera);
            paint();

            Rectangle screenRect = new Rectangle(0, 0, width, height);

            Bitmap bmp = new Bitmap(width, height);
            BitmapData bmp_data = bmp.LockBits(screenRect, ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            GL.ReadPixels(0, 0, width, height, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, bmp_data.Scan0);
            bmp.UnlockBits(bmp_data); // bitmap3d
            bmp.RotateFlip(RotateFlipType.Rotate180FlipX);

            if (bmp != null & save)
            {
                bmp.Save(path + "\\screenshot.jpg", ImageFormat.Jpeg);
            }
            // Restores the saved angles. The viewport set above for width by height stays in
            // place.
            camera.ResetCamera(t, p, r);
            paint();
            return bmp; // return screenshot
        }

       public void SetupViewport(int width, int height)
        {
            // The aspect ratio comes from the target size; for example, 800 by 600 gives 1.333,
            // and a zero height makes it non-finite. The field of view is π/4 (45°), the near
            // plane 0.1 and the far plane 1024.
            Double ratio = (float)width / (float)height;
            GL.Viewport(0, 0, width, height);
            projection = Matrix4.CreatePerspectiveFieldOfView((float)(Math.PI/4.0),(float)ratio,0.1f, 1024);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref projection);

            GL.MatrixMode(MatrixMode.Modelview);
            // The modelview is reloaded from the camera, so SetupViewport returns with the matrix
            // mode set to Modelview.
            GL.LoadMatrix(ref camera.cameraMatrix);

        }
        public void clear()
        {
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }
        /// <summary>
        /// Issues no drawing itself: it reloads the camera matrix into the modelview and copies the
        /// scene's profileInside flag.
        /// </summary>
        public void paint()
        {
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref camera.cameraMatrix);
            profileInsidePlate = scene.profileInside;
        }
         
    }
}
