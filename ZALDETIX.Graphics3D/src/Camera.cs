/*
 * Orbits an eye point around the origin using spherical coordinates. theta turns the eye about the
 * Y axis, phi tilts it, and radius sets its distance. CalcPov turns these values into the eye
 * position. MoveCamera then rebuilds cameraMatrix with Matrix4.LookAt, looking at the origin with
 * Y as up. The Set methods only store their values: the eye and the matrix change only when
 * MoveCamera runs a case from 1 to 7, or when ResetCamera or ZoomTofitCamera recomputes the eye.
 */
namespace ZALDETIX.Graphics3D
{
    #region Using Directives

    using System;
    using OpenTK;

    #endregion Using Directives

    public class Camera
    {
        #region members
        /// <summary>
        /// Public so that GL.LoadMatrix can take it by ref. It holds the result of the last
        /// MoveCamera call.
        /// </summary>
        public Matrix4 cameraMatrix;
        double theta;
        double phi;
        double radius;
        Vector3 pov;
        Vector3 target = Vector3.Zero;
        Vector3 up = Vector3.UnitY;
        #endregion

        public Camera()
        {
            ResetCamera(0.75, -0.75, 16.0);
            return;
        }

        public void SetTheta(double t)
        {
            theta = t;
            return;

        }

        public void SetPhi(double p)
        {
            phi = p;
            return;

        }

        public void SetRadius(double r)
        {
            radius = r;
            return;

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
        /// Event codes work as follows. 1 raises phi, with a ceiling of 0. 2 lowers phi, with a
        /// floor of -90 degrees. 3 and 4 turn theta. 5 and 6 zoom by one twentieth of the radius,
        /// kept between 1.5 and 500. 7 resets the camera. Any other code only rebuilds the matrix
        /// from the current eye. scaleFactor divides the phi step but multiplies the theta step, so
        /// a scaleFactor of 2 gives a phi step of 0.05 and a theta step of 0.04.
        /// </summary>
        public Matrix4 MoveCamera(int evento, int scaleFactor = 1)
        {
            switch (evento)
            {
                case 1:
                    phi += 0.1 / scaleFactor;
                    if (phi > DegreeToRadian(0))
                    {
                        phi = DegreeToRadian(0);
                    }
                    CalcPov();
                    break;
                case 2:
                    phi -= 0.1 / scaleFactor;
                    if (phi < DegreeToRadian(-90))
                    {
                        phi = DegreeToRadian(-90);
                    }
                    CalcPov();
                    break;
                case 3:
                    theta -= 0.02 * scaleFactor;
                    CalcPov();
                    break;
                case 4:
                    theta += 0.02 * scaleFactor;
                    CalcPov();
                    break;
                case 5:
                    // The zoom step is relative, not fixed: a radius of 16 becomes 15.2.
                    radius -= radius / 20;                                      
                    if (radius < 1.50)
                     {
                         radius = 1.50;
                    }                  
                    CalcPov();
                    break;
                case 6:
                    // A radius of 16 becomes 16.8, capped at 500.
                    radius += radius / 20;                    
                    if (radius > 500)
                     {
                        radius = 500;
                    }
                    CalcPov();
                    break;
                case 7:
                    // ResetCamera already rebuilds the matrix through MoveCamera(0). The LookAt
                    // after the switch then builds it again from the same eye.
                    ResetCamera( 0.75, -0.75, 16.0 );
                    break;
                default:
                    break;
            }
            cameraMatrix = Matrix4.LookAt(pov, target, up);            
            return cameraMatrix;
        }

        /// <summary>
        /// Only the upper radius limit of 500 is enforced here. A radius below 1.5, or a phi
        /// outside the 0 to -90 degree range, is kept as given. With the defaults, the eye comes
        /// out at about (7.98, -10.91, 8.57).
        /// </summary>
        public void ResetCamera(double t = 0.75, double p =  -0.75, double rad = 16.0)
        {            
            theta = t;
            phi = p;
            radius = rad;            
            if (radius > 500)
            {
                radius = 500;
            }

            CalcPov();
            MoveCamera(0);
            return;
        }

        public void ZoomTofitCamera()
        {
            // Reads the static Scene.Zfit. A value of zero falls back to a radius of 8. There is a
            // ceiling of 500 but no floor.
            if (Scene.Zfit == 0)
            {
                radius = 8;
            }
            else
            {
                radius = Scene.Zfit;
            }

            if (radius > 500)
            {
                radius = 500;
            }

            CalcPov();
            MoveCamera(0);
        }

        /// <summary>
        /// Converts spherical to Cartesian coordinates with Y as up. A phi of 0 puts the eye in the
        /// XZ plane, and a phi of -pi/2 puts it straight below the origin.
        /// </summary>
        void CalcPov()
        {
            pov.X = (float)(radius * Math.Sin(theta) * Math.Cos(phi));
            pov.Y = (float)(radius * Math.Sin(phi));
            pov.Z = (float)(radius * Math.Cos(theta) * Math.Cos(phi));
            return;
        }
    }
}
