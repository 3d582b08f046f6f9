/*
 * Keeps the OpenGL view state: a projection matrix, a Camera that supplies the modelview matrix,
 * and the Scene to render. load reads the GL capabilities through HelperGL, sets fixed GL state,
 * and then asks the scene to load textures using the NPOT flag it just read. SetupViewport builds
 * the perspective projection and loads the camera matrix. clear and paint prepare each frame.
 * TakeScreen renders one frame at the default camera position and captures it, offscreen when
 * framebuffers are supported. It then restores the previous camera and the control's viewport in a
 * finally block.
 */
namespace ZALDETIX.Graphics3D
{
    #region Using Directives
    using System;
    using OpenTK;
    using OpenTK.Graphics.OpenGL;
    using OpenTK.Platform;
    using System.ComponentModel;
    using System.Drawing;
    using ZALDETIX.Project;
    using CommonData;
    using Helper;

    #endregion Using Directives

    public class BaseGraphics
    {
        public Matrix4 projection;
        public Camera camera;
        public int _mouseStartX=0;
        public int _mouseStartY=0;
        public bool mouseup;

        private CommonData.GLDiagnostics detector;
        public Scene scene;
        public string openGLversion;
        /// <summary>
        /// These flags start true and stay true until load or DoDiagnostics overwrites them.
        /// </summary>
        public bool GLVersionOK = true;
        public bool FBOSupport = true;
        public bool NPOTSupport = true;

        /// <summary>
        /// ResetCamera stores the camera's theta, phi and radius here just before resetting.
        /// TakeScreen keeps its own local copies instead.
        /// </summary>
        double t, p, r;
        bool designMode;
        float[] light_position = new float[] { 1.0f, 10.0f, 10.0f, 10.0f };

        public BaseGraphics()
            : base()
        {
            camera = new Camera();
            scene = new Scene();
            // True when the class is built by a designer (LicenseUsageMode.Designtime) rather than
            // at run time.
            designMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }

        public void DoDiagnostics()
        {
            detector = new GLDiagnostics();
            detector.checkGL();
            openGLversion = detector.Version;
            GLVersionOK = detector.isGLVersionOK;
            FBOSupport = detector.isFBOSupported;
            NPOTSupport = detector.isNPOTSupported;
            return;
        }

        /// <summary>
        /// Must run with a current GL context. NPOTSupport has to be set before scene.loadtexture
        /// receives it, which is why the capability queries come first.
        /// </summary>
        public void load()
        {
            // Get our OpenGL version
            HelperGL.StartDiagnostic();
            openGLversion = HelperGL.GetGLversion();
            GLVersionOK = HelperGL.isVersionOk();
            FBOSupport = HelperGL.isFBOsupported();
            NPOTSupport = HelperGL.isNPOTsupported();

            GL.ClearColor(Color.White);
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.LineSmooth);
            GL.Enable(EnableCap.Blend);  
            GL.Enable(EnableCap.Normalize);  
            // Standard alpha blending: the source is weighted by its alpha and the destination by
            // one minus that alpha.
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
            GL.Enable(EnableCap.ColorMaterial);
            GL.ShadeModel(ShadingModel.Smooth);
            scene.loadtexture(NPOTSupport);
        }

        public void ResetCamera() 
        {
            t = camera.GetTheta();
            p = camera.GetPhi();
            r = camera.GetRadius();
            camera.ResetCamera(0.75, -0.75, 16.0 );
            return;
        }

        public void SetupViewport(int width, int height)
        {
            // height must not be zero, because float division by zero gives an infinite or NaN
            // aspect ratio.
            var aspect_ratio = width / (float)height;
            GL.Viewport(0, 0, width, height);
            // Uses a 45-degree vertical field of view, a near plane at 0.1 and a far plane at
            // 1024.
            projection = Matrix4.CreatePerspectiveFieldOfView((float)(Math.PI / 4), aspect_ratio, 0.1f, 1024);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadMatrix(ref projection);
            GL.MatrixMode(MatrixMode.Modelview);
            // Leaves the matrix mode as Modelview with the current camera loaded, so later drawing
            // uses the camera's view.
            GL.LoadMatrix(ref camera.cameraMatrix);
        }

        public void clear()
        {
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
        }

        /// <summary>
        /// Loads the camera matrix again, so any change made to the camera during the scene update
        /// shows in the drawing.
        /// </summary>
        public void paint() 
        {
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref camera.cameraMatrix);
        }

        public void TakeScreen(int FboWidth,int FboHeight,int ctrlWidth,int ctrlHeight,bool save, string path, string filename, ZALDETIX.Project.Base projectData)
        {            
            bool fbosupported = HelperGL.isFBOsupported();
            // Without framebuffer support, the frame is drawn and captured at the control's size
            // instead of the requested one.
            int width = fbosupported ? FboWidth : ctrlWidth;
            int height = fbosupported ? FboHeight : ctrlHeight;              
            double t = camera.GetTheta();
            double p = camera.GetPhi();
            double r = camera.GetRadius();
            // Set only after CreateFrameBuffer returns, so the finally block deletes a framebuffer
            // only when one was actually created.
            bool fboCreated = false;

            try
            {
                if (fbosupported)
                {
                    HelperGL.CreateFrameBuffer(FboWidth, FboHeight);
                    fboCreated = true;
                }
                // The capture always uses the default view (0.75, -0.75, 16), so screenshots are
                // framed the same whatever the user's view is.
                camera.ResetCamera(0.75, -0.75, 16.0);
                SetupViewport(width, height);
                clear();
                scene.Updatescene(projectData, ref camera);
                paint();
                HelperGL.TakeScreenNew(width, height, save, path, filename);
            }
            finally
            {
                if (fboCreated)
                {
                    HelperGL.DeleteFrameBuffer(FboWidth, FboHeight);
                }
                // Runs even if rendering or capture throws, so the user's view and the on-screen
                // viewport are always restored.
                camera.ResetCamera(t, p, r);
                SetupViewport(ctrlWidth, ctrlHeight);
            }
            return;
        }
    }
}
