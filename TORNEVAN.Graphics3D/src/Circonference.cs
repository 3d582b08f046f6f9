/*
 * Holds a circle's center and radius and precomputes a, b, c of x² + y² + ax + by + c = 0; center
 * (1,2) with r 3 gives -2, -4, -4.
 */
using System;
using System.Drawing;

namespace TORNEVAN.Graphics3D
{
    public class Circonference
    {
        public PointF center;
        public float r;
        public float a, b,c;
        
        public Circonference(PointF center, float r)
        {
            this.center = center;
            this.r = r;
            a = -2 * center.X;
            b = -2 * center.Y;

            c = (float)Math.Pow(center.X, 2) + (float)Math.Pow(center.Y, 2) - (float)Math.Pow(r, 2);
        }
    }
}
