/*
 * Represents a straight line by two points and, unless it is vertical, by slope m and intercept q
 * of y = mx + q. It can be built from two points or from the general form ax + by + c = 0. It
 * tests whether a point falls within the endpoints' box, and it compares slopes to decide
 * parallelism.
 */
using System;
using System.Linq;
using System.Drawing;

namespace TORNEVAN.Graphics3D
{
    public class Line
    {
        public PointF A, B;
        public float m,q;
        public bool isParrallelToY;
        public Line(PointF A, PointF B)
        {
            this.A = A;
            this.B = B;
            // Equal X values mark a vertical line; m and q are then left at 0 and are not
            // meaningful.
            if (A.X - B.X == 0)
            {
                isParrallelToY = true;
                return;
            }
            m = (B.Y - A.Y) / (B.X - A.X);
            q = A.Y - m * A.X;
        }

        public Line(float a, float b, float c)
        {
            float x,y;
            // With b zero the line is x = -c/a; for example a = 2 and c = -6 give x = 3, with
            // endpoints (3, 6000) and (3, -6000).
            if (b == 0)
            {
                isParrallelToY = true;
                x = -(c/a);
                y = 6000;
                this.A = new PointF(x, y);
                this.B = new PointF(x, -y);
                return;
            }
            m = -(a/b);
            q = -(c/b);
            x = 6000;
            y = m * x + q;
            A = new PointF(x, y);
            x = -6000;
            y = m * x + q;
            B = new PointF(x, y);
        }

        /// <summary>
        /// Every comparison is strict, so an endpoint of a segment with two distinct ends returns
        /// false.
        /// </summary>
        public bool isPointInsideLine(PointF P)
        {
            if (A.X == B.X && A.X == P.X && A.Y == B.Y && A.Y == P.Y)
            {
                return true;
            }
            if (A.X == B.X && A.X == P.X && Math.Min(A.Y, B.Y) < P.Y && P.Y < Math.Max(A.Y, B.Y))
            {
                return true;
            }
            if (A.Y == B.Y && A.Y == P.Y && Math.Min(A.X, B.X) < P.X && P.X < Math.Max(A.X, B.X))
            {
                return true;
            }
            if (Math.Min(A.X, B.X) < P.X && P.X < Math.Max(A.X, B.X) && Math.Min(A.Y, B.Y) < P.Y && P.Y < Math.Max(A.Y, B.Y))
            {
                return true;
            }
            return false;
        }

        public bool isParallelToLine(Line l)
        {
            if (isParrallelToY || l.isParrallelToY)
            {
                if (isParrallelToY && l.isParrallelToY)
                {
                    return true;
                }
                return false;
            }
            
            if (m == l.m)
            {
                return true;
            }
            return false;
        }
    }
}
