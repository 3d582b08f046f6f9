/*
 * Orbits an eye point around the origin on a sphere given by theta (angle around Y), phi
 * (elevation) and radius, and looks at the origin with Y up. MoveCamera applies one numbered step
 * and rebuilds cameraMatrix. ResetCamera and ZoomTofitCamera set the coordinates, take the radius
 * from Scene.Zfit when it is nonzero, and cap it at 500. The setters change fields only; pov and
 * cameraMatrix update on the next MoveCamera or reset.
 */
namespace TORNEVAN.Graphics3D
{
    using OpenTK;
    using System;
    
    public class Camera
    {
        public Matrix4 cameraMatrix;
        private double theta, phi, radius;
        private Vector3 pov;
        private Vector3 target = Vector3.Zero;
        private Vector3 up = Vector3.UnitY;

        public Camera()
        {
            ResetCamera(0.75, 0.75, 8);
        }

        public void SetTheta(double t)
        {
            theta = t;
        }

        public void SetPhi(double p)
        {
            phi = p;
        }

        public void SetRadius(double r)
        {
            radius = r;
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

        private double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }

        private double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);   
        }

        /// <summary>
        /// Codes 1 and 2 raise or lower phi by 0.1/scaleFactor, clamped to 0..π/2. Codes 3 and 4
        /// turn theta by 0.02·scaleFactor. Codes 5 and 6 change the radius by 5%, clamped to
        /// 1.5..500 (8 → 7.6 on zoom in). Code 7 resets. Any other code, such as 0, only rebuilds
        /// the matrix from the current pov.
        /// </summary>
        public Matrix4 MoveCamera(int evento, int scaleFactor = 1)
        {
            switch (evento)
            {
                case 1:
                    phi += 0.1 / scaleFactor;
                    if (phi > DegreeToRadian(90))
                    {
                        phi = DegreeToRadian(90);
                    }
                    CalcPov();
                    break;
                case 2:
                    phi += -0.1 / scaleFactor;
                    if (phi < DegreeToRadian(0))
                    {
                        phi = DegreeToRadian(0);
                    }
                    CalcPov();
                    break;
                case 3:
                    theta += -0.02 * scaleFactor;
                    CalcPov();
                    break;
                case 4:
                    theta += 0.02 * scaleFactor;
                    CalcPov();
                    break;
                case 5:
                    radius -= radius / 20.0;
                    if (radius < 1.5) { radius = 1.5; }
                    CalcPov();
                    break;
                case 6:
                    radius += radius / 20.0;
                    if (radius > 500) { radius = 500; }
                    CalcPov();
                    break;
                case 7:
                    // ResetCamera calls MoveCamera(0), which matches no case, so this nesting ends
                    // there.
                    ResetCamera(0.75, 0.75, 8);
                    break;
            }
            cameraMatrix = Matrix4.LookAt(pov, target, up);
            return cameraMatrix;
        }

        public void ResetCamera(double t = 0.75, double p = 0.75, double rad = 8)
        {
            theta = t;
            phi = p;

            // A nonzero Scene.Zfit overrides rad, so restoring a saved radius through this method
            // gives Zfit instead.
            if (Scene.Zfit == 0.0)
                {
                    radius = rad;
                }
            else
            {
                radius = Scene.Zfit;
            }

            if (radius > 500) { radius = 500; }
            CalcPov();
            MoveCamera(0);
        }

        public void ZoomTofitCamera()
        {
            if (Scene.Zfit == 0.0)
            {
                radius = 8.0;
            }
            else
            {
                radius = Scene.Zfit;
            }
            if (radius > 500) { radius = 500; }
            CalcPov();
            MoveCamera(0);
        }

        /// <summary>
        /// Example: theta = phi = 0.75 and radius 8 give pov ≈ (3.99, 5.45, 4.28).
        /// </summary>
        private void CalcPov()
        {
            pov.X = (float)(radius * Math.Sin(theta) * Math.Cos(phi));
            pov.Y = (float)(radius * Math.Sin(phi));
            pov.Z = (float)(radius * Math.Cos(theta) * Math.Cos(phi));
        }
    }
}
