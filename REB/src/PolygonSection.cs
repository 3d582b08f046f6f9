using REB.Calculate;
using System.Collections.Generic;
using System.Linq;

namespace REB
{
    /// <summary>
    /// Rappresent a section as a polygon, used to manage shapes different from rectangular
    /// </summary>
    public class PolygonSection
    {
        /// <summary>
        /// X coordinates of the vertex
        /// </summary>
        public List<double> x;

        /// <summary>
        /// Y coordinates of the vertex
        /// </summary>
        public List<double> y;

        ///<summary>
        /// the number of vertex
        /// </summary>
        public int numv;

        /// <summary>
        /// the flag o homogeneized
        /// </summary>
        public double omog;

        /// <summary>
        /// the flag to if the diagrams are triangle
        /// </summary>
        public bool traz;

        public PolygonSection(Structure structure)
        {
            // The section's x list takes the vertices' Y values and its y list their Z values, so
            // the polygon lies in the Y-Z plane of the structure.
            x = structure.vertex.Select(i => i.Y).ToList();
            y = structure.vertex.Select(j => j.Z).ToList();
            // The vertex count is fixed at 4 whatever the length of structure.vertex, so the shape
            // is taken as a quadrilateral.
            numv = 4;
            // Defaults are omog = 1 and traz = false.
            omog = 1;
            traz = false;
        }
        /// <summary>
        /// Default
        /// </summary>
        public PolygonSection()
        {
        }
    }
}
