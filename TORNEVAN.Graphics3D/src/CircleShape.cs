/*
 * Represents a circle in the plane for the Shape overlap tests, handing line and circle crossings
 * to Shape.GetIntersections on the wrapped Circonference.
 */
using System.Collections.Generic;
using System.Drawing;

namespace TORNEVAN.Graphics3D
{
    class CircleShape : Shape
    {
        Circonference circle;
        
        public CircleShape(PointF center, float r) 
        {
            this.center = center;
            this.circle = new Circonference(center, r);
        }

        /// <summary>
        /// Only intersection points that line.isPointInsideLine accepts count; a line that meets
        /// the circle only outside that range returns false.
        /// </summary>
        public override bool HasIntersections(Line line)
        {
            List<PointF> inters = GetIntersections(line, this.circle);
            foreach (PointF inter in inters)
            {
                if (line.isPointInsideLine(inter))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// The two circles' coefficients are subtracted pairwise into a Line. Any intersection of
        /// that line with this circle returns true, with no range check.
        /// </summary>
        public override bool HasIntersections(Circonference circle)
        {
            float a = this.circle.a - circle.a;
            float b = this.circle.b - circle.b;
            float c = this.circle.c - circle.c;
            Line line = new Line(a, b, c);
            if (GetIntersections(line, this.circle).Count != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// The test is strict, so touching the other circle's boundary from inside returns false.
        /// </summary>
        public override bool IsContainedIn(Circonference circle)
        {
            if ((this.DistanceFrom(circle.center) + this.circle.r) < circle.r)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns false if this center is outside the shape, if the shape fits in the circle
        /// around its own center reaching this circle's far side, or if the shape crosses this
        /// circle.
        /// </summary>
        public override bool IsInside(Shape shape)
        {
            if(!shape.IsPointInside(this.circle.center))
                return false;
                
            float range = this.DistanceFrom(shape.GetCenter()) + circle.r;
            if (shape.IsContainedIn(new Circonference(shape.GetCenter(), range)))
                return false;
            if (shape.HasIntersections(circle))
                return false;
        
            return true;
        }

        /// <summary>
        /// Inclusive, so a point exactly on the circle counts as inside.
        /// </summary>
        public override bool IsPointInside(PointF point)
        {
            if (this.circle.r >= this.DistanceFrom(point))
                    return true;
            return false;
        }
    }
}
