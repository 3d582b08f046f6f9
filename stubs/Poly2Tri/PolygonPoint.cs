// Stand-in for Poly2Tri's PolygonPoint (a corner of a polygon to triangulate).
namespace TORNEVAN.Poly2Tri
{
    public class PolygonPoint
    {
        public double X;
        public double Y;

        public PolygonPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public float Xf { get { return (float)X; } }
        public float Yf { get { return (float)Y; } }
    }
}
