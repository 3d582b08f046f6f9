/*
 * Abstract base for 2D shapes that store a center and answer containment and intersection tests,
 * with helpers for distance and for where a line meets a circle. Circles take the form x² + y² +
 * a·x + b·y + c = 0 from the Circonference coefficients. Lines are taken as y = m·x + q or, when
 * isParrallelToY, as x = A.X.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TORNEVAN.Graphics3D
{
    abstract class Shape
    {
        protected PointF center;

        public abstract bool IsInside(Shape shape);
        public abstract bool IsContainedIn(Circonference circle);
        public abstract bool HasIntersections(Line line);
        public abstract bool HasIntersections(Circonference circle);
        public abstract bool IsPointInside(PointF point);

        public PointF GetCenter(){
            return center;
        }

        /// <summary>
        /// Substitutes the line into the circle equation to get a quadratic in x (in y for a
        /// vertical line). It returns two points, one when the discriminant is exactly 0, or none.
        /// For example, a = b = 0, c = -1 and a line with m = 0, q = 0 give x² - 1, discriminant 4,
        /// and points (1, 0) and (-1, 0).
        /// </summary>
        protected List<PointF> GetIntersections(Line line, Circonference circle)
        {
            List<PointF> points = new List<PointF>();
            double a;
            double b;
            double c;

            if(line.isParrallelToY)
            {
                // For the vertical line x = A.X the quadratic is y² + b·y + (A.X² + a·A.X + c) =
                // 0.
                a = 1;
                b = circle.b;
                c = Math.Pow(line.A.X, 2) + circle.a * line.A.X + circle.c;
            }
            else
            {
                a = 1 + Math.Pow(line.m, 2);
                b = 2 * line.m * line.q + circle.a + circle.b * line.m;
                c = Math.Pow(line.q, 2) + circle.b * line.q + circle.c;
                
            }

            double det = Math.Pow(b, 2) - 4 * a * c;

            if (det > 0)
            {
                float x;
                float y;
                if (!line.isParrallelToY)
                {
                    // Roots are solved in double and narrowed to float for PointF.
                    x = (float)((-b + Math.Sqrt(det)) / (2 * a));
                    y = line.m * x + line.q;
                }
                else
                {
                    y = (float)((-b + Math.Sqrt(det)) / (2 * a));
                    x = line.A.X;
                }
                points.Add(new PointF(x, y));
                
                if (!line.isParrallelToY)
                {
                    x = (float)((-b - Math.Sqrt(det)) / (2 * a));
                    y = line.m * x + line.q;
                }
                else
                {
                    y = (float)((-b - Math.Sqrt(det)) / (2 * a));
                    x = line.A.X;
                }
                 points.Add(new PointF(x, y));
                   
            }
            else if (det == 0)
            {
                float x;
                float y;
                if (!line.isParrallelToY)
                {
                    x = (float)(-b / (2 * a));
                    y = line.m * x + line.q;
                }
                else
                {
                    y = (float)(-b / (2 * a));
                    x = line.A.X;
                }
                points.Add(new PointF(x, y));
                
            }

            return points;      
        }

        /// <summary>
        /// Euclidean distance from this shape's center to the point.
        /// </summary>
        protected float DistanceFrom(PointF point)
        {
            return (float)(Math.Sqrt(Math.Pow(point.X - center.X, 2) + Math.Pow(point.Y - center.Y, 2)));
        }

        protected Shape()
        {

        }
    }
}
