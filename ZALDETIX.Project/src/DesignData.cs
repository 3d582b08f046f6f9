using System;

namespace ZALDETIX.Project
{
    /// <summary>
    /// The first member maps to scene type 1, DesigWithRot to type 3 (one row of supports).
    /// </summary>
    public enum DesignCase
    {
        Design,
        DesignToFailure,
        DesigWithRot
    }

    public enum AnchoragePoints
    {
        n3,
        n4
    }

    /// <summary>
    /// Sizes in mm: member height H, support spacings s1 and s2, and the concrete edges on each
    /// side (6000 or more means no edge); a new project starts with a 300 mm member on 400 mm
    /// spacings.
    /// </summary>
    [Serializable]
    public class DesignData
    {
        public int H = 300;
        public int s1 = 400;
        public int s2 = 400;
        public int edgeXn = 200;
        public int edgeXp = 200;
        public int edgeYn = 200;
        public int edgeYp = 200;
        public double weight;
        public AnchoragePoints anchoragePoints = AnchoragePoints.n4;
        public DesignCase designCase = DesignCase.Design;
    }
}
