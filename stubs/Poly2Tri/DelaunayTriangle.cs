// Stand-in for Poly2Tri's DelaunayTriangle: one triangle of the result, its three corners in
// counter-clockwise order. (The stand-in does ear clipping, so the triangles are not Delaunay.)
namespace TORNEVAN.Poly2Tri
{
    public class DelaunayTriangle
    {
        public PolygonPoint[] Points { get; private set; }

        public DelaunayTriangle(PolygonPoint a, PolygonPoint b, PolygonPoint c)
        {
            Points = new PolygonPoint[] { a, b, c };
        }
    }
}
