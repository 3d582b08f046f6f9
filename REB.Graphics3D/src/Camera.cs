namespace REB.Graphics3D
{
    #region Using Directives

    using System;
    using OpenTK;

    #endregion Using Directives

    /// <summary>
    /// Orbiting camera around the origin: theta turns around Y, phi sets elevation (positive looks
    /// from above), radius sets distance. toFit asks the next paint to zoom to the scene's size.
    /// </summary>
    public class Camera
    {
        #region members
        public Matrix4 cameraMatrix;
        public bool toFit = true;
        double theta;
        double phi;
        double radius;
        Vector3 pov;
        Vector3 target = Vector3.Zero;
        Vector3 up = Vector3.UnitY;
        #endregion

        public Camera()
        {
            ResetCamera(-0.9, 0.3, 25);
        }

        public double GetTheta()
        {
            return theta;
        }

        public double GetPhi()
        {
            return phi;
        }

        public double GetRadius()
        {
            return radius;
        }

        /// <summary>
        /// Codes: 1/2 change phi by 0.1/scaleFactor, 3/4 change theta by 0.02*scaleFactor, 5/6 zoom
        /// by a twentieth of the radius, 7 resets; any other code only rebuilds the matrix.
        /// </summary>
        public Matrix4 MoveCamera(int evento, int scaleFactor = 1)
        {
            switch (evento)
            {
                case 1:
                    phi += 0.1 / scaleFactor;
                    break;
                case 2:
                    phi -= 0.1 / scaleFactor;
                    break;
                case 3:
                    theta -= 0.02 * scaleFactor;
                    break;
                case 4:
                    theta += 0.02 * scaleFactor;
                    break;
                case 5:
                    radius = Math.Max(radius - radius / 20, 1.5);
                    break;
                case 6:
                    radius = Math.Min(radius + radius / 20, 500);
                    break;
                case 7:
                    ResetCamera(-0.9, 0.3, 25);
                    break;
            }
            // Short of the poles, where the view direction would line up with the up vector.
            phi = Math.Max(Math.Min(phi, 1.55), -1.55);
            CalcPov();
            cameraMatrix = Matrix4.LookAt(pov, target, up);
            return cameraMatrix;
        }

        public void ResetCamera(double t, double p, double rad)
        {
            theta = t;
            phi = p;
            radius = Math.Min(rad, 500);
            MoveCamera(0);
        }

        /// <summary>
        /// Moves to the distance that shows the whole scene (Scene.Zfit, 25 before any scene was
        /// drawn) and clears toFit.
        /// </summary>
        public void ZoomTofitCamera()
        {
            radius = Scene.Zfit > 0 ? Math.Min(Scene.Zfit, 500) : 25;
            toFit = false;
            MoveCamera(0);
        }

        void CalcPov()
        {
            // Spherical to Cartesian, as CommonData.Label turns its text toward the camera.
            pov.X = (float)(radius * Math.Sin(theta) * Math.Cos(phi));
            pov.Y = (float)(radius * Math.Sin(phi));
            pov.Z = (float)(radius * Math.Cos(theta) * Math.Cos(phi));
        }
    }
}
