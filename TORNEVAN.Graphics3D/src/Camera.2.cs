/*
 * Orbit camera that stores theta, phi and radius as spherical coordinates around the origin.
 * CalcPov turns them into an eye position, and cameraMatrix is built with LookAt toward the origin
 * with +Y up. MoveCamera and ResetCamera refresh the matrix; the Set methods change only the
 * stored values until one of those runs.
 */
using System;
using OpenTK;

namespace TORNEVAN.Graphics3D
{
    public class Camera
    {
        public Matrix4 cameraMatrix;
        double theta;
        double phi;
        double radius;
        

        Vector3 pov;
        Vector3 target = Vector3.Zero;
        Vector3 up = Vector3.UnitY;
        
        public Camera()
        {
            ResetCamera(0.75, 0.75, 8);
        }
        public void SetTheta(double t)
        {
            this.theta = t;
        }
        public void SetPhi(double p)
        {
            this.phi = p;
        }
        public void SetRadius(double r)
        {
            this.radius = r;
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
        double DegreeToRadian(double angle)
        {
            return Math.PI * angle / 180.0;
        }
        double RadianToDegree(double angle)
        {
            return angle * (180.0 / Math.PI);
        }
        /// <summary>
        /// Event codes: 1 and 2 raise or lower phi by 0.1/scaleFactor, clamped to 0..90°. 3 and 4
        /// turn theta by 0.02*scaleFactor, with no bound, so scaleFactor divides the tilt step but
        /// multiplies the turn step. 5 and 6 shrink or grow the radius by a twentieth (8 becomes
        /// 7.6 or 8.4), clamped to 1.5..500. 7 resets the pose, and any other code only rebuilds
        /// the matrix from the current position.
        /// </summary>
        public Matrix4 MoveCamera(int evento, int scaleFactor=1)
        {
            switch (evento)
            {
                case 1:
                    phi += 0.1/scaleFactor;
                    if (phi > DegreeToRadian(90))
                    {
                        //Prevent flipping at the poles
                        phi = DegreeToRadian(90);
                    }
                    CalcPov();
                    break;
                case 2:
                    phi -= 0.1/scaleFactor;
                    if (phi < DegreeToRadian(0))
                    {
                        phi = DegreeToRadian(0);
                    }
                    CalcPov();
                    break;
                case 3:
                    theta -= 0.02*scaleFactor;
                    CalcPov();
                    break;
                case 4:
                    theta += 0.02*scaleFactor;
                    CalcPov();
                    break;
                case 5:
                    radius -= radius/20.0;
                    if (radius < 1.5) radius = 1.5;
                    CalcPov();
                    break;
                case 6:
                    radius += radius / 20.0;
                    if (radius > 500) radius = 500;
                    CalcPov();
                    break;
                case 7: //reset default position
                    ResetCamera(0.75, 0.75, 8);
                    break;
             }
             cameraMatrix = Matrix4.LookAt(pov, target, up);
             return cameraMatrix;
        }

        public void ResetCamera(double t = 0.75, double p =0.75, double rad =8)
        {
            theta = t; phi = p;
            
                // A nonzero Scene.Zfit overrides rad. The radius is capped at 500 but not held at
                // the 1.5 minimum that zooming uses.
                if (Scene.Zfit == 0) { radius = rad; }
                else { radius = Scene.Zfit; }
                if (radius > 500) radius = 500;
            
            CalcPov();
            MoveCamera(0,1);
        }
        public void ZoomTofitCamera()
        {
            if (Scene.Zfit == 0) {radius = 8; }
            else { radius = Scene.Zfit; }
            if (radius > 500) radius = 500;
 
            CalcPov();
            MoveCamera(0,1);
        }
        void CalcPov()
        {
            // theta 0, phi 0 and radius 8 give an eye at (0, 0, 8). phi at 90° puts the eye at (0,
            // radius, 0), directly above the origin.
            pov.X = (float)(radius * System.Math.Sin(theta) * System.Math.Cos(phi));
            pov.Y = (float)(radius * System.Math.Sin(phi));
            pov.Z = (float)(radius * System.Math.Cos(theta) * System.Math.Cos(phi));
        }
               
    }
}
