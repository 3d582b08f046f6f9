namespace REB.Graphics3D
{
    #region Using Directives

    using System;
    using System.Drawing;
    using CommonData;
    using Helper;
    using OpenTK;
    using OpenTK.Graphics.OpenGL;

    #endregion Using Directives

    /// <summary>
    /// Holds the projection, camera and scene of REB's 3D view; the camera matrix is what gets
    /// loaded as the modelview matrix. Every call but the constructor needs a current GL context.
    /// </summary>
    public class BaseGraphics
    {
        public Matrix4 projection;
        public Camera camera;
        public Scene scene;
        public int _mouseStartX = 0;
        public int _mouseStartY = 0;
        public bool mouseup = true;

        public string openGLversion;
        public bool NPOTSupport = true;

        public BaseGraphics()
        {
            camera = new Camera();
            scene = new Scene();
        }

        public void DoDiagnostics()
        {
            GLDiagnostics detector = new GLDiagnostics();
            detector.checkGL();
            openGLversion = detector.Version;
            NPOTSupport = detector.isNPOTSupported;
        }

        /// <summary>
        /// Fills the capability fields and sets the fixed render state once.
        /// </summary>
        public void load()
        {
            HelperGL.StartDiagnostic();
            openGLversion = HelperGL.GetGLversion();
            NPOTSupport = HelperGL.isNPOTsupported();
            scene.NPOT = NPOTSupport;

            GL.ClearColor(Color.White);
            GL.Enable(EnableCap.DepthTest);
            // The labels are textured quads.
            GL.Enable(EnableCap.Texture2D);
            GL.Enable(EnableCap.LineSmooth);
            GL.Enable(EnableCap.Blend);
            GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
        }

        public void SetupViewport(float width, float height)
        {
            GL.Viewport(0, 0, (int)width, (int)height);
            // 45 degree vertical field of view; the camera radius is capped at 500, inside the far
            // plane.
            projection = Matrix4.CreatePerspectiveFieldOfView((float)(Math.PI / 4), width / height, 0.1f, 1024);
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
        /// Reloads the camera matrix as modelview, so the scene is drawn from the current camera.
        /// </summary>
        public void paint()
        {
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref camera.cameraMatrix);
        }

        /// <summary>
        /// Draws the scene from the standard view, fitted to its size, into an FboWidth x FboHeight
        /// framebuffer (the control's size where framebuffers are not supported) and reads it back,
        /// saved as filename.jpg in the folder path when save is set. The user's view and the
        /// control's viewport are restored afterwards.
        /// </summary>
        public void TakeScreen(int FboWidth, int FboHeight, int ctrlWidth, int ctrlHeight, bool save, string path, string filename, REB.Project.Base projectData, REB.Calculate.EvaluationData evaluationData, bool calculationDone)
        {
            bool fbosupported = HelperGL.isFBOsupported();
            int width = fbosupported ? FboWidth : ctrlWidth;
            int height = fbosupported ? FboHeight : ctrlHeight;
            double t = camera.GetTheta();
            double p = camera.GetPhi();
            double r = camera.GetRadius();
            bool fboCreated = false;

            try
            {
                if (fbosupported)
                {
                    HelperGL.CreateFrameBuffer(FboWidth, FboHeight);
                    fboCreated = true;
                }
                Scene.Zfit = scene.SetZoomFit(projectData);
                camera.ResetCamera(-0.9, 0.3, Scene.Zfit);
                SetupViewport(width, height);
                clear();
                scene.UpdateScene(projectData, ref camera, evaluationData, calculationDone);
                paint();
                HelperGL.TakeScreenNew(width, height, save, path, filename);
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                if (fboCreated)
                {
                    HelperGL.DeleteFrameBuffer(FboWidth, FboHeight);
                }
                camera.ResetCamera(t, p, r);
                SetupViewport(ctrlWidth, ctrlHeight);
            }
        }
    }
}
