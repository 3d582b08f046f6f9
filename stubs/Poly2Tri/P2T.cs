// Stand-in for Poly2Tri's P2T entry point. Triangulates a simple polygon, convex or concave, in
// either winding, by ear clipping. Repeated corners (such as a closing copy of the first one) and
// corners on a straight edge are dropped. An outline that crosses itself has no ears left at some
// point: the triangulation then stops with the triangles found so far.
using System.Collections.Generic;

namespace TORNEVAN.Poly2Tri
{
    public static class P2T
    {
        public static void Triangulate(Polygon polygon)
        {
            polygon.Triangles.Clear();
            List<PolygonPoint> ring = new List<PolygonPoint>();
            foreach (PolygonPoint p in polygon.Points)
            {
                if (ring.Count == 0 || !Same(ring[ring.Count - 1], p))
                    ring.Add(p);
            }
            while (ring.Count > 1 && Same(ring[0], ring[ring.Count - 1]))
                ring.RemoveAt(ring.Count - 1);

            if (SignedArea(ring) < 0)
                ring.Reverse();

            while (ring.Count >= 3)
            {
                int n = ring.Count;
                bool clipped = false;
                for (int i = 0; i < n; i++)
                {
                    PolygonPoint a = ring[(i + n - 1) % n], b = ring[i], c = ring[(i + 1) % n];
                    double turn = Cross(a, b, c);
                    if (turn == 0)
                    {
                        ring.RemoveAt(i);
                        clipped = true;
                        break;
                    }
                    if (turn < 0 || !IsEar(ring, a, b, c))
                        continue;
                    polygon.Triangles.Add(new DelaunayTriangle(a, b, c));
                    ring.RemoveAt(i);
                    clipped = true;
                    break;
                }
                if (!clipped)
                    return;
            }
        }

        private static bool IsEar(List<PolygonPoint> ring, PolygonPoint a, PolygonPoint b, PolygonPoint c)
        {
            foreach (PolygonPoint p in ring)
            {
                if (Same(p, a) || Same(p, b) || Same(p, c))
                    continue;
                if (Cross(a, b, p) >= 0 && Cross(b, c, p) >= 0 && Cross(c, a, p) >= 0)
                    return false;
            }
            return true;
        }

        private static double Cross(PolygonPoint a, PolygonPoint b, PolygonPoint c)
        {
            return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
        }

        private static double SignedArea(List<PolygonPoint> ring)
        {
            double area = 0;
            for (int i = 0; i < ring.Count; i++)
            {
                PolygonPoint p = ring[i], q = ring[(i + 1) % ring.Count];
                area += p.X * q.Y - q.X * p.Y;
            }
            return area / 2;
        }

        private static bool Same(PolygonPoint p, PolygonPoint q)
        {
            return p.X == q.X && p.Y == q.Y;
        }
    }
}
