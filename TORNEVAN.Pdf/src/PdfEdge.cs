/*
 * Wraps an Edge's four edge distances for the report, mapping the C1 values to the x pair and the
 * C2 values to the y pair.
 */
using TORNEVAN.Project;

namespace TORNEVAN.Pdf
{
    public class PdfEdge
    {
        public PdfEdge(Edge sourceEdge)
        {
            cxp = sourceEdge.C1p;
            cxn = sourceEdge.C1n;
            cyp = sourceEdge.C2p;
            cyn = sourceEdge.C2n;
        }

        public int cxp { get; set; }
        public int cxn { get; set; }
        public int cyp { get; set; }
        public int cyn { get; set; }
    }
}
