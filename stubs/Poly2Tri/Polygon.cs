// Stand-in for Poly2Tri's Polygon: a simple outline (no holes) and, after P2T.Triangulate, its
// triangles.
using System.Collections.Generic;

namespace TORNEVAN.Poly2Tri
{
    public class Polygon
    {
        public IList<PolygonPoint> Points { get; private set; }
        public IList<DelaunayTriangle> Triangles { get; private set; }

        public Polygon(IList<PolygonPoint> points)
        {
            Points = new List<PolygonPoint>(points);
            Triangles = new List<DelaunayTriangle>();
        }
    }
}
