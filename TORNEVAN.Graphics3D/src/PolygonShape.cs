/*
 * Models a polygon as ordered corners plus the closed chain of Line sides built from them, and
 * answers containment and intersection queries against lines, circles and other shapes. Queries
 * walk the corners or the sides, so they see nothing until SetCorners fills them. Line crossings
 * are found by solving the slope-intercept equations and then checking both segments' bounding
 * boxes. Point containment sums the signed angles that the edges subtend around the point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TORNEVAN.Graphics3D
{
    class PolygonShape : Shape
    {
        private List<PointF> corners;
        private List<Line> sides;

        /// <summary>
        /// With both lists empty, IsPointInside returns false and HasIntersections finds nothing.
        /// </summary>
        public PolygonShape(PointF center)
        {
            this.center = center;
            corners = new List<PointF>();
            sides = new List<Line>();
        }

        public PolygonShape(PointF center, List<PointF> corners)
        {
            this.center = center;
            SetCorners(corners);
        }

        public void SetCorners(List<PointF> corners)
        {
            this.corners = corners;
            sides = new List<Line>();
            for (int i = 0; i < corners.Count; i++)
            {
                PointF a = corners[i];
                PointF b = i + 1 != corners.Count ? corners[i + 1] : corners[0];
                Line l = new Line(a, b);
                sides.Add(l);
            }
        }


        /// <summary>
        /// True only when every corner lies inside the other shape and none of these sides crosses
        /// it.
        /// </summary>
        public override bool IsInside(Shape shape)
        {
            foreach (PointF corner in corners)
            {
                if (!shape.IsPointInside(corner))
                {
                    return false;
                }
            }
            foreach (Line side in sides)
            {
                if (shape.HasIntersections(side))
                {
                    return false;
                }
            }      
            return true;
        }

        public override bool HasIntersections(Line line)
        {
            foreach (Line side in sides)
            {
                if (!line.isParallelToLine(side))
                {
                    float x, y;

                    // Only one of the two lines can be vertical here; its x is fed into the other
                    // line's equation.
                    if (line.isParrallelToY)
                    {
                        x = line.A.X;
                        y = (side.m * x) + side.q;
                    }
                    else if (side.isParrallelToY)
                    {
                        x = side.A.X;
                        y = line.m * x + line.q;
                    }
                    else
                    {
                        // Equating the two mx + q forms gives x = (q1 - q2)/(m2 - m1); for example
                        // y = x against y = -x + 2 gives x = 1 and y = 1.
                        x = (line.q - side.q) / (side.m - line.m);
                        y = line.m * x + line.q;
                    }
                    PointF intersection = new PointF(x, y);
                    // The crossing must fall within both segments' bounding boxes, not just on the
                    // infinite lines.
                    if (side.isPointInsideLine(intersection) && line.isPointInsideLine(intersection))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool IsPointInside(PointF point)
        {
            double angleSum = 0;
            //Hack perchè altrimenti si accavallano i punti...
            if (point.X < 0)
                point.X += 0.01f;
            else
                point.X -= 0.01f;
            if (point.Y < 0)
                point.Y += 0.01f;
            else
                point.Y -= 0.01f;

            // Sums the signed angle each edge subtends from the point; the closing edge from the
            // last corner back to the first is included in this loop.
            for (int i = 0; i < corners.Count; i++)
            {
                PointF p1 = new PointF(corners[i].X - point.X, corners[i].Y - point.Y);
                PointF p2 = new PointF(corners[(i + 1) % corners.Count].X - point.X, corners[(i + 1) % corners.Count].Y - point.Y);
                double p1A = Math.Atan2(p1.Y, p1.X);
                double p2A = Math.Atan2(p2.Y, p2.X);
                double diff = p2A - p1A;
                while (diff > Math.PI) diff -= 2 * Math.PI;
                while (diff < -Math.PI) diff += 2 * Math.PI;
                angleSum += diff;
            }

            // The sum is near ±2π for an enclosed point and near 0 outside, so π separates the two
            // cases.
            if (Math.Abs(angleSum) < Math.PI) return false;
            return true;
        }

        /// <summary>
        /// Points from GetIntersections count only if they lie within the side's bounding box.
        /// </summary>
        public override bool HasIntersections(Circonference circle)
        {           
            foreach (Line l in sides)
            {
                List<PointF> intersections = GetIntersections(l, circle);
                foreach (PointF p in intersections)
                {
                    if (l.isPointInsideLine(p))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override bool IsContainedIn(Circonference circle)
        {
            foreach(PointF corner in corners)
            {
                float distance = (float)Math.Sqrt(Math.Pow(corner.X - circle.center.X, 2) +
                    Math.Pow(corner.Y - circle.center.Y, 2));
                // Any corner farther than r from the center fails; a corner at exactly r still
                // passes.
                if (circle.r < distance)
                {
                    return false;
                }
            }
            foreach (Line l in sides)
            {
                // Even with all corners within r, the polygon is rejected when
                // HasIntersections(circle) reports a side meeting the circle.
                if (HasIntersections(circle))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
