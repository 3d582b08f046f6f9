/*
 * Computes the area covered by a set of axis-aligned rectangles, counting overlaps once, by
 * inclusion–exclusion over pairwise intersections that Rectangle supplies. It also holds cloneable
 * containers for anchor groups and for calculation and plate-optimization results, and an equality
 * comparer that matches corner layouts by X and Y. ConvexHull sorts the points and splits them by
 * which side of the line from the first to the last sorted point they lie on. It builds two
 * circular linked lists, prunes each one, then joins them into the hull array.
 */
using TORNEVAN.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using TORNEVAN.Data;
using Helper;

namespace TORNEVAN.Calculate
{
    public class AreaCalculator
    {
        public List<Rectangle> rectangles = new List<Rectangle>();

        public void AddRectangle(double x, double y, double width, double height)
        {
            rectangles.Add(new Rectangle(x, y, width, height));
        }

        public void AddRectangle(Rectangle rect)
        {
            rectangles.Add(rect);
        }

        /// <summary>
        /// Example: squares (0,0,2,2) and (1,1,2,2) give 4 − 1 from the first call, because their
        /// 1×1 overlap is subtracted, plus 4 from the second call, for a total of 7.
        /// </summary>
        public double Calculate()
        {
            double totalArea = 0.0;

            for (int i = 0; i < rectangles.Count; i++)
            {
                totalArea += Calculate(rectangles[i], 1, i + 1);
            }

            return totalArea;
        }

        /// <summary>
        /// Adds the signed area of currentRectangle, then recurses on its overlap with each later
        /// rectangle with the sign flipped. Because only indices from nextRectangle onward are
        /// searched, each intersection of a subset of rectangles is counted exactly once, with sign
        /// (−1)^(k+1) for k rectangles.
        /// </summary>
        private double Calculate(Rectangle currentRectangle, int inclusionExclusion, int nextRectangle)
        {
            double area = currentRectangle.Area() * inclusionExclusion;

            for (int i = nextRectangle; i < rectangles.Count; i++)
            {
                Rectangle overlap = currentRectangle.FindOverlap(rectangles[i]);

                if (overlap != null)
                {
                    area += Calculate(overlap, inclusionExclusion * -1, i + 1);
                }
            }

            return area;
        }
    }

    public class Rectangle : ICloneable
    {
        public readonly double x;
        public readonly double y;
        public readonly double width;
        public readonly double height;
        /// <summary>
        /// Centre point of the rectangle, set from the bounds in the constructor.
        /// </summary>
        public double qx;
        public double qy;

        public Rectangle(double x,
            double y,
            double width,
            double height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;

            this.qx = (x + (x + width)) / 2;
            this.qy = (y + (y + height)) / 2;
        }

        public double Area()
        {
            return this.width * this.height;
        }

        /// <summary>
        /// Calculation of overlap between two rectangle areas
        /// </summary>
        /// <param name="other"></param>
        /// <returns>rectangle overlap</returns>
        public Rectangle FindOverlap(Rectangle other)
        {
            // Get horizontal and vertical boundaries
            double left = Math.Max(this.x, other.x);
            double right = Math.Min(this.x + this.width, other.x + other.width);
            double top = Math.Max(this.y, other.y);
            double bottom = Math.Min(this.y + this.height, other.y + other.height);

            double overlapHeight = bottom - top;
            double overlapWidth = right - left;   

            // Edges that only touch still give a rectangle, of zero width or height, which adds
            // zero area; only disjoint rectangles return null.
            if (overlapHeight >= 0 && overlapWidth >= 0)
            {
                return new Rectangle(left, top, overlapWidth, overlapHeight);
            }

            return null;
        }

        public object Clone()
        {
            // qx and qy are recomputed by the constructor from the bounds rather than copied from
            // this instance.
            return new Rectangle(x, y, width, height);
        }
    }

    public class AnchorGroup : ICloneable
    {
        internal List<int> anchorsInvolved;

        public AnchorGroup()
        {
            anchorsInvolved = new List<int>();
        }

        public object Clone()
        {
            return new AnchorGroup()
            {
                anchorsInvolved = anchorsInvolved != null ? new List<int>(anchorsInvolved) : null
            };
        }
    }

    public sealed class CalculationResult
    {
        /// <summary>
        /// Stores the given references as they are, so the caller's allResults dictionary and
        /// calculation object are shared with this result.
        /// </summary>
        public CalculationResult(Calculate calculation, Anchor anchor, Family family, int decisiveCombinationResult, int decisiveCombinationId, Dictionary<Int32, Double> allResults, string pdfJson)
        {
            Calculation = calculation;
            Anchor = anchor;
            Family = family;
            DecisiveCombinationResult = decisiveCombinationResult;
            DecisiveCombinationId = decisiveCombinationId;
            AllResults = allResults;
            PdfJson = pdfJson;
        }

        public Calculate Calculation { get; set; }
        public Anchor Anchor { get; set; } 
        public Family Family { get; set; } 
        public Int32 DecisiveCombinationResult { get; set; } 
        public Int32 DecisiveCombinationId { get; set; } 
        public Dictionary<Int32, Double> AllResults { get; set; } 
        public String PdfJson { get; set; } 
    }

    public class PlateOptimizationResult
    {
        public int statusID { get; set; }
        public List<AnchorLayout> coordinates { get; set; }
        public double beta { get; set; }
        public Family family { get; set; }
        public Calculate calc { get; set; }
        public PlateOptimizationResult(int statusID, List<AnchorLayout> coordinates, double beta, Family family, Calculate calc)
        {
            this.statusID = statusID;
            this.coordinates = coordinates;
            this.beta = beta;
            this.family = family;
            this.calc = calc;
        }
    }

	public class CornerLayoutComparer : IEqualityComparer<CornerLayout>
	{
		public bool Equals(CornerLayout first, CornerLayout second)
		{
			// Returns false when either argument is null, even when both are null.
			if (first == null || second == null)
			{
				return false;
			}

			if (first == second)
				return true;

			return first.X == second.X && first.Y == second.Y;
		}

		/// <summary>
		/// Hashes the same X and Y that Equals compares, so layouts that are equal always share a
		/// hash; unchecked lets the multiply wrap instead of throwing.
		/// </summary>
		public int GetHashCode(CornerLayout obj)
		{
			unchecked
			{
				int hash = 13;
				hash = (hash * 17) + obj.X.GetHashCode();
				hash = (hash * 17) + obj.Y.GetHashCode();
				return hash;
			}
		}
	}//CornerLayoutComparer

	public class ConvexHull
	{
		//************************
		// source: http://ocw.mit.edu/courses/electrical-engineering-and-computer-science/6-046j-design-and-analysis-of-algorithms-spring-2012/lecture-notes/MIT6_046JS12_lec02.pdf
		//************************
		public static Point[] convexhull(Point[] pts)
		{
			int n = pts.Length;
			// Array covariance makes prim the same array as pts, so the sort reorders pts in place
			// before p1 and pn are read.
			Ordered<Point>[] prim = pts;
			Polysort.Quicksort(prim);
			Point p1 = pts[0];
			Point pn = pts[n - 1];

			//Create connected lists for the clockwise and counterclockwise lists
			CDLL<Point> cc = new CDLL<Point>(p1);
			CDLL<Point> c = new CDLL<Point>(p1);

			for (int i = 0; i < n; i++)
			{
				if (pts[i] != p1 && pts[i] != pn)
				{
					if (Point.Area2(p1, pn, pts[i]) > 0) //counter-clockwise
					{
						c = c.Append(new CDLL<Point>(pts[i]));
					}
					else
					{
						cc = cc.Prepend(new CDLL<Point>(pts[i]));
					}
				}
			}
			// pn is added to both chains so that each chain runs between the two end points.
			cc = cc.Prepend(new CDLL<Point>(pn));
			c = c.Append(new CDLL<Point>(pn));
			// Moves c's head to the node after p1, so that p1 is not the start of both lists.
			c = c.Next;

			//Eliminate clockwise points
			eliminate(cc);

			//Eliminate counterclockwise points
			eliminate(c);

			//Join the lists
			if (cc.Prev.val.Equals(c.val))
			{
				cc.Prev.Delete();
			}

			if (c.Prev.val.Equals(cc.val))
			{
				c.Prev.Delete();
			}

			// cc is copied first and c after it.
			Point[] points = new Point[cc.Size() + c.Size()];
			cc.CopyInto(points, 0);
			c.CopyInto(points, cc.Size());
			return points;
		}//convexHull

		/// <summary>
		/// This method determines if the angle made by a list value and its neighbors turns to the right or to the left
		/// It then adjusts the linked list accordingly
		/// </summary>
		/// <param name="start">The CCW or CW list start</param>
		private static void eliminate(CDLL<Point> start)
		{
			CDLL<Point> l = start;
			CDLL<Point> prev = start.Prev;
			bool first = false;
			// The flag is set once the walk has reached the node that was before start, and the
			// loop stops only after that, when l.Next comes back to start, so the whole circle is
			// checked after deletions.
			while (!ReferenceEquals(l.Next, start) || !first)
			{
				if (ReferenceEquals(l.Next, prev))//we've hit the first value again
				{
					first = true;
				}

				if (Point.Area2(l.val, l.Next.val, l.Next.Next.val) <= 0)//if the angle is clockwise
				{
					l = l.Next;//retain the head node
				}
				else
				{
					l.Next.Delete();//else eliminate the head node
					// Stepping back rechecks the earlier triple, because deleting a node can make
					// a turn that passed before fail now.
					l = l.Prev;//retain the new head node
				}
			}
		}//eliminate
	}//ConvexHull

	/// <summary>
	/// Base type used by Polysort.Quicksort; Point must derive from Ordered&lt;Point&gt; for the
	/// array conversion in convexhull, and Less sets the sort order.
	/// </summary>
	public abstract class Ordered<T>
	{
		public abstract bool Less(Ordered<T> that);
	}
}
