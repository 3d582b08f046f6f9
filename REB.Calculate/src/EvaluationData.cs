using System;
using System.Linq;

namespace REB.Calculate
{
    /// <summary>
    /// The verification of a layer of new bars. Evaluation writes its first names; the second
    /// names are the same values as the printer reads them: no existing bars take the force, so
    /// the new bars are anchored (CASE12), or existing bars take it over in a lap (ANKERAGE,
    /// ARTICOLOSETTE), or the layer is not verified (CASE11).
    /// </summary>
    public enum VerificationType
    {
        NotVerificated,
        CASE11 = NotVerificated,
        Anchorage,
        CASE12 = Anchorage,
        Splice,
        ANKERAGE = Splice,
        ARTICOLOSETTE = Splice
    }

    /// <summary>
    /// What Evaluation works out from the project for the calculation: the structures with their
    /// vertices and bars, and the verification type of the upper and bottom layers.
    /// </summary>
    public class EvaluationData
    {
        public NewStructure newStructure;
        public ExistingStructure existingStructure;
        public VerificationType verificationTypeUpper;
        public VerificationType verificationTypeBottom;

        public EvaluationData(Project.Base projectData)
        {
            newStructure = new NewStructure();
            existingStructure = new ExistingStructure(projectData.newStructure.displacement);
        }
    }

    /// <summary>
    /// A point of the joint's coordinate system: X along the bars (the joint at X = 0, the new
    /// structure on the positive side), Y across the width, Z across the thickness (upward).
    /// </summary>
    public class Point
    {
        public double X, Y, Z;

        public Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
    }

    /// <summary>
    /// One bar: its forces in N (positive in tension; tensacp from axial force and bending,
    /// tensvsd from shear, tenstot their sum) and its covers to the faces of the existing
    /// structure, in which every bar of the joint is anchored (tcces top or bottom, scces side,
    /// cd = min(a/2, c1, c) of EN 1992-1-1 figure 8.3).
    /// </summary>
    public class Rebar
    {
        public Point coordinates = new Point(0, 0, 0);
        public double tensacp, tensvsd, tenstot;
        public double tcces, scces, cd;
    }

    public class Reinforcement
    {
        /// <summary>
        /// Area of one bar (mm²).
        /// </summary>
        public double af;
        public Rebar[] rebars = new Rebar[0];
    }

    public class NSLayer
    {
        public Reinforcement longitudinal = new Reinforcement();
        public AnchorageVerification anchorageVerification = new AnchorageVerification();
        public SpliceVerification spliceVerification = new SpliceVerification();
        public BetaValues betaValues;
    }

    public class ESLayer
    {
        public Reinforcement longitudinal = new Reinforcement();
        public Reinforcement transverse = new Reinforcement();
        /// <summary>
        /// Existing bars that take over the force of the new bars.
        /// </summary>
        public int nactive;
        /// <summary>
        /// Utilisation of the existing bars in a lap (%).
        /// </summary>
        public double betas;
        public SpliceVerification spliceVerification = new SpliceVerification();
    }

    /// <summary>
    /// A section of the joint: its four vertices and its bars.
    /// </summary>
    public abstract class Structure
    {
        public Point[] vertex = new Point[0];
        protected double centreY, centreZ;

        /// <summary>
        /// The rectangle width × thickness around the structure's centre, clockwise in the Y-Z
        /// plane (Y to the right, Z up): the order for which Evaluation's edge sums give a positive
        /// area.
        /// </summary>
        public void EvaluateVertex(double width, double thickness)
        {
            vertex = new Point[]
            {
                new Point(0, centreY - width / 2, centreZ - thickness / 2),
                new Point(0, centreY - width / 2, centreZ + thickness / 2),
                new Point(0, centreY + width / 2, centreZ + thickness / 2),
                new Point(0, centreY + width / 2, centreZ - thickness / 2)
            };
        }

        public abstract void EvaluateCoordinates(Project.Base projectData);

        public abstract void EvaluateConcreteCover(Project.Base projectData);

        /// <summary>
        /// n bars spread evenly across the width between the side covers, at cover + d/2 from the
        /// upper or bottom face.
        /// </summary>
        protected Rebar[] LongitudinalBars(Project.ReinforcementData data, double width, double thickness, bool upper)
        {
            Rebar[] rebars = new Rebar[Math.Max(data.n, 0)];
            double step = data.n > 1 ? (width - 2 * data.sideConcreteCover - data.diameter) / (data.n - 1) : 0;
            double first = data.n > 1 ? centreY - width / 2 + data.sideConcreteCover + data.diameter / 2 : centreY;
            double z = centreZ + (upper ? 1 : -1) * (thickness / 2 - data.ConcreteCover - data.diameter / 2);
            for (int i = 0; i < rebars.Length; i++)
                rebars[i] = new Rebar { coordinates = new Point(0, first + i * step, z) };
            return rebars;
        }

        /// <summary>
        /// Covers of the bars to the faces of the existing structure, whose centre lies at minus
        /// the new structure's displacement.
        /// </summary>
        protected static void EvaluateCovers(Rebar[] rebars, double diameter, Project.Base projectData)
        {
            Project.Dimensions existing = projectData.existingStructure.dimensions;
            double y = -projectData.newStructure.displacement.yDirection;
            double z = -projectData.newStructure.displacement.zDirection;
            double clearSpacing = rebars.Length > 1 ? Math.Abs(rebars[1].coordinates.Y - rebars[0].coordinates.Y) - diameter : double.PositiveInfinity;
            foreach (Rebar rebar in rebars)
            {
                rebar.tcces = existing.thickness / 2 - Math.Abs(rebar.coordinates.Z - z) - diameter / 2;
                rebar.scces = existing.width / 2 - Math.Abs(rebar.coordinates.Y - y) - diameter / 2;
                rebar.cd = Math.Min(clearSpacing / 2, Math.Min(rebar.scces, rebar.tcces));
            }
        }
    }

    /// <summary>
    /// The new structure, centred on the origin, with its post-installed bars.
    /// </summary>
    public class NewStructure : Structure
    {
        public NSLayer upperLayer = new NSLayer();
        public NSLayer bottomLayer = new NSLayer();
        public AdditionalShearVerification additionalShearVerification;

        public override void EvaluateCoordinates(Project.Base projectData)
        {
            Project.NewStructure ns = projectData.newStructure;
            upperLayer.longitudinal.rebars = LongitudinalBars(ns.upper.longitudinal, ns.dimensions.width, ns.dimensions.thickness, true);
            bottomLayer.longitudinal.rebars = LongitudinalBars(ns.bottom.longitudinal, ns.dimensions.width, ns.dimensions.thickness, false);
        }

        public override void EvaluateConcreteCover(Project.Base projectData)
        {
            EvaluateCovers(upperLayer.longitudinal.rebars, projectData.newStructure.upper.longitudinal.diameter, projectData);
            EvaluateCovers(bottomLayer.longitudinal.rebars, projectData.newStructure.bottom.longitudinal.diameter, projectData);
        }
    }

    /// <summary>
    /// The existing structure, centred at minus the new structure's displacement, with its
    /// longitudinal bars (across the width) and transverse bars (along the length, X < 0), and
    /// the strengths of its concrete.
    /// </summary>
    public class ExistingStructure : Structure
    {
        public ESLayer upperLayer = new ESLayer();
        public ESLayer bottomLayer = new ESLayer();
        public double fck, fcd, fctd;

        public ExistingStructure(Project.Displacement displacement)
        {
            centreY = -displacement.yDirection;
            centreZ = -displacement.zDirection;
        }

        /// <summary>
        /// EN 1992-1-1 table 3.1 (fctk,0.05 = 0.7·0.30·fck^(2/3), classes up to C50/60), 3.1.6
        /// (gamma_c 1.5, alpha_cc = alpha_ct = 1) and 8.4.2: the bond strength of the existing
        /// bars, fbd = 2.25·fctd for good bond conditions, with no amplification of the minimum
        /// lengths (alpha_lb 1).
        /// </summary>
        public void EvaluateConcreteData(Project.ExistingStructure existing)
        {
            fck = Helper.Helper.GetCylindricalResistanceFccyl(existing.strengthClass);
            fcd = fck / 1.5;
            fctd = 0.7 * 0.30 * Math.Pow(fck, 2.0 / 3.0) / 1.5;
            foreach (Project.ReinforcementData bars in new[] { existing.upper.longitudinal, existing.upper.transverse, existing.bottom.longitudinal, existing.bottom.transverse })
            {
                bars.fbd = 2.25 * fctd;
                bars.alphalb = 1;
            }
        }

        public override void EvaluateCoordinates(Project.Base projectData)
        {
            Project.ExistingStructure es = projectData.existingStructure;
            upperLayer.longitudinal.rebars = LongitudinalBars(es.upper.longitudinal, es.dimensions.width, es.dimensions.thickness, true);
            bottomLayer.longitudinal.rebars = LongitudinalBars(es.bottom.longitudinal, es.dimensions.width, es.dimensions.thickness, false);
            upperLayer.transverse.rebars = TransverseBars(es.upper.transverse, es.dimensions, true);
            bottomLayer.transverse.rebars = TransverseBars(es.bottom.transverse, es.dimensions, false);
        }

        public override void EvaluateConcreteCover(Project.Base projectData)
        {
            EvaluateCovers(upperLayer.longitudinal.rebars, projectData.existingStructure.upper.longitudinal.diameter, projectData);
            EvaluateCovers(bottomLayer.longitudinal.rebars, projectData.existingStructure.bottom.longitudinal.diameter, projectData);
        }

        private Rebar[] TransverseBars(Project.ReinforcementData data, Project.Dimensions dimensions, bool upper)
        {
            Rebar[] rebars = new Rebar[Math.Max(data.n, 0)];
            double step = data.n > 1 ? (dimensions.length - 2 * data.sideConcreteCover - data.diameter) / (data.n - 1) : 0;
            double z = centreZ + (upper ? 1 : -1) * (dimensions.thickness / 2 - data.ConcreteCover - data.diameter / 2);
            for (int i = 0; i < rebars.Length; i++)
                rebars[i] = new Rebar { coordinates = new Point(-(data.sideConcreteCover + data.diameter / 2 + i * step), centreY, z) };
            return rebars;
        }
    }
}
