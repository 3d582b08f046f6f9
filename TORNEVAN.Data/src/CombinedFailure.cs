using System;
using System.Collections.Generic;
using System.Linq;

namespace TORNEVAN.Data
{
    /// <summary>
    /// Combined failure body that contains all the combined steel failure informations
    /// </summary>
    public class CombinedFailure : ICloneable
    {
        public double hdeff = 0; // effective embedment depth of the anchors (can be user defined)
        public double sdcrn = 0; // effective distance between axes of the anchors to apply combined failure
        public double cdcrn = 0; // distance between edge and axes of the anchors to apply combined failure
        public double a0cn = 0; // single anchor area to apply combined failure
        public List<CombinedFailureGroup> combinedFailureGroup = new List<CombinedFailureGroup>();

        public CombinedFailure() { }

        /// <summary> Deep copy </summary/>
        public object Clone()
        {
            // Copies every field; the group list is cloned element by element, so editing a group
            // in the copy never touches the original. A null list stays null, while a null element
            // inside it would throw when cloned.
            return new CombinedFailure() {
                hdeff = hdeff,
                sdcrn = sdcrn,
                cdcrn = cdcrn,
                a0cn = a0cn,
                combinedFailureGroup = combinedFailureGroup?.Select(f => (CombinedFailureGroup)f.Clone())?.ToList()
            };
        }
    }

    /// <summary> Combined steel failure for tension and shear </summary/> 
    public class CombinedFailureGroup : ICloneable
    {
        /// <summary>
        /// Holds the concrete cone values for this group; the clone copies it through its own
        /// Clone, so copies never share it.
        /// </summary>
        public ConcreteConeFailureValues TensCombFailVal = new ConcreteConeFailureValues(); // failure ofr combined tension
        public double acn = 0; // (userdefined) begin area to apply combined failure for each specific cracked surface
        /// <summary>
        /// Ids of the anchors that share this cracked surface; the clone takes a new list with the
        /// same ids, so adding or removing ids on a copy leaves the original unchanged.
        /// </summary>
        public List<int> anchorId = new List<int>(); // The group of integers that explain which anchors are in the same area
        public double gcdxp = 0; // edge distance in positive x-direction
        public double gcdxn = 0; // edge distance in negative x-direction
        public double gcdyp = 0; // edge distance in positive y-direction
        public double gcdyn = 0;// edge distance in negative y-direction
        public double enx = 0; // external distance between nearest row and edge distances for each side
        public double eny = 0; // external distance between nearest row and edge distances for each side
        public double nsdg = 0; // sustained load [N]
        public double vsdg = 0; // sustained load [N]
        public double s = 0; // eccentricity for combined failure (for HCFA)
        public double betancombined = 0; // utilisation factor for combined concrete cone and bond failure
        
        public CombinedFailureGroup() { }

        /// <summary> Deep copy </summary/>
        public object Clone()
        {
            // Reference fields are copied into new objects and nulls stay null; all numeric fields
            // are copied by value.
            return new CombinedFailureGroup()
            {
                TensCombFailVal = TensCombFailVal != null ? (ConcreteConeFailureValues)TensCombFailVal.Clone() : null,
                acn = acn,
                anchorId = anchorId != null ? new List<int>(anchorId) : null,
                gcdxp = gcdxp,
                gcdxn = gcdxn,
                gcdyp = gcdyp,
                gcdyn = gcdyn,
                enx = enx,
                eny = eny,
                nsdg = nsdg,
                vsdg = vsdg,
                s = s,
                betancombined = betancombined
            };
        }
    }

    /// <summary>
    /// Shear edge failure data for one set of anchors against one edge; its values are kept next to
    /// the edge case that holds it in a list.
    /// </summary>
    public class FailureBody : ICloneable
    {
        public ConcreteEdgeFailureValue shearEdgeFailureVal = new ConcreteEdgeFailureValue(); // shear failure values for the edge failure
        public String closeEdge = ""; // edge that is closest to tension vrectan component, to calculate concrete edge failure formule
        /// <summary>
        /// Kept apart from anchorId below; both are cloned as separate new lists, so the two never
        /// share storage in a copy.
        /// </summary>
        public List<int> involvedAnchorId = new List<int>(); // The group of integers that group some anchors in case that they are taken into account
        public List<int> anchorId = new List<int>(); // The group of integers that group some anchors in case that they are taken into account
        public double c1 = 0; // edge distance of closest row for the shear failure
        public double c2 = 0; // edge distance of farthest away of all anchors for shear edge failure
        public double a0cv = 0; // failure surface for edge failure
        public double acv = 0; // failure surface for edge failure
        public double vsdg = 0; // sustained load [N]
        public double alphav = 0; // factor to deal with thickness reduction normal
        public double ev = 0; // equivalent distance for shear failure
        public double betasedge = 0; // utilisation factor for shear steel failure

        public FailureBody () { }

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            // The edge failure values are cloned through their own Clone and both id lists are
            // copied into new lists, so a copy can be changed without touching the source.
            return new FailureBody () {
                shearEdgeFailureVal = shearEdgeFailureVal != null ? (ConcreteEdgeFailureValue)shearEdgeFailureVal.Clone () : null,
                closeEdge = closeEdge,
                involvedAnchorId = involvedAnchorId != null ? new List<int> (involvedAnchorId) : null,
                anchorId = anchorId != null ? new List<int> (anchorId) : null,
                c1 = c1,
                c2 = c2,
                a0cv = a0cv,
                acv = acv,
                vsdg = vsdg,
                alphav = alphav,
                ev = ev,
                betasedge = betasedge
            };
        }
    }

    /// <summary>
    /// Shear steel failure results; betasSteel holds one utilisation value per entry, and the other
    /// fields are single values shared by all of them.
    /// </summary>
    public class ShearSteelFailure : ICloneable
    {
        public List<double> betasSteel = new List<double>();
        public double gammavrks = 0; // partial safety factor for shear steel failure
        public double vrks = 0; // factored resistance of anchor
        public double v0rks = 0; // characteristic shear failure resistance
        public double alphagap = 0;
        public double alphaseis = 0;
        public double vrds = 0;
        public double k51 = 0; // pry out factor
        public double tgrout = 0;

        public ShearSteelFailure () {}

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            // Only betasSteel needs a new list; every other field is a value type and is copied
            // directly.
            return new ShearSteelFailure () {
                betasSteel = betasSteel != null? new List<double> (betasSteel) : null,
                gammavrks = gammavrks,
                v0rks = v0rks,
                vrks = vrks,
                vrds = vrds,
                k51 = k51,
                alphagap = alphagap,
                alphaseis = alphaseis,
                tgrout = tgrout
            };
        }
    }
    /// <summary>
    /// Results for shear with lever arm; betasSfla, vrksla and vrds are lists that Clone copies one
    /// by one into new lists.
    /// </summary>
    public class ShearLeverArmSteelFailure : ICloneable
    {
        public List<double> betasSfla = new List<double>();
        public double gammam0rks = 0; // partial safety factor for shear lever arm steel failure
        public List<double> vrksla = new List<double>();
        public List<double> vrds = new List<double>();
        public double m0rks = 0; // moment capacity
        public double alpham = 0; // factor influence of tension load
        public bool eurocodeSpecialCase = false;
        
        public ShearLeverArmSteelFailure () {}

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            // The three lists are copied into new lists and a null list stays null; the scalars
            // and the flag are copied by value.
            return new ShearLeverArmSteelFailure () {
                betasSfla = betasSfla != null? new List<double> (betasSfla) : null,
                gammam0rks = gammam0rks,
                vrksla = vrksla != null ? new List<double>(vrksla) : null,
                vrds = vrds != null ? new List<double>(vrds) : null,
                m0rks = m0rks,
                alpham = alpham,
                eurocodeSpecialCase = eurocodeSpecialCase
};
        }
    }

    /// <summary>
    /// Tension steel failure results; betanSteel is the only list, the rest are single values.
    /// </summary>
    public class TensionSteelFailure : ICloneable
    {
        public List<double> betanSteel = new List<double>();
        public double gammanrks = 0; // partial safety factor for tension steel failure
        public double nrks = 0; // factored resistance of anchor (for HCFA)
        public double nrds = 0;
        public double alphaseis = 0;

        public TensionSteelFailure () {}

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            return new TensionSteelFailure () {
                betanSteel = betanSteel != null? new List<double> (betanSteel) : null,
                gammanrks = gammanrks,
                nrks = nrks,
                nrds = nrds,
                alphaseis = alphaseis
            };
        }
    }
    /// <summary>
    /// Pull-out failure results; betanPullout is the only list and is copied into a new list on
    /// Clone.
    /// </summary>
    public class TensionPulloutFailure : ICloneable
    {
        public List<double> betanPullout = new List<double>();
        public double gammanrkp = 0; // partial safety factor for tension steel failure
        public double local_nrkp = 0; // characteristic resistance for pull-out failure (local index)
        public double psic = 0; // factor of reduction of the bond resistance
        public double nrdp = 0; // factored resistance for pull-out failure (for HCFA)
        public double alphaseis = 0;

        public TensionPulloutFailure () {}

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            return new TensionPulloutFailure () {
                betanPullout = betanPullout != null? new List<double> (betanPullout) : null,
                gammanrkp = gammanrkp,
                local_nrkp = local_nrkp,
                psic = psic,
                nrdp = nrdp,
                alphaseis = alphaseis
            };
        }
    }

    /// <summary>
    /// Concrete edge failure values; alphaseis and alphagap start at 1 rather than 0, so a value
    /// that is never set leaves a product unchanged.
    /// </summary>
    public class ConcreteEdgeFailureValue : ICloneable
    {
        public double gammavrkc = 0; // partial factor for edge failure
        public double vrdc = 0;
        public double vrkc = 0;
        public double v0rkc = 0;
        public double acv = 0;
        public double psisv = 0;
        public double psihv = 0;
        public double psialphav = 0;
        public double psiecv = 0;
        public double psirev = 0;
        public double a0cv = 0;
        public double k1 = 0;
        public double alphaseis = 1;
        public double alphagap = 1;

        /// <summary>
        /// Together with calculated this is copied by Clone, so a copy keeps whether the values
        /// were worked out.
        /// </summary>
        public ushort scefMaxId = 0;
        public bool calculated = false;

        public ConcreteEdgeFailureValue () { }

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            return new ConcreteEdgeFailureValue () {
                gammavrkc = gammavrkc,
                vrdc = vrdc,
                vrkc = vrkc,
                v0rkc = v0rkc,
                acv = acv,
                psisv = psisv,
                psihv = psihv,
                psialphav = psialphav,
                psiecv = psiecv,
                psirev = psirev,
                a0cv = a0cv,
                k1 = k1,
                scefMaxId = scefMaxId,
                alphagap = alphagap,
                alphaseis = alphaseis,
                calculated = calculated
            };
        }
    }

    /// <summary>
    /// Concrete cone values; as in the edge values, alphaseis and alphagap start at 1 while the
    /// other fields start at 0.
    /// </summary>
    public class ConcreteConeFailureValues : ICloneable
    {
        public double vrkcp = 0;
        public double vrdcp = 0;
        public double n0rkc = 0;
        public double a0cn = 0; // The area facing concrete failure
        public double acn = 0; // The area facing concrete failure
        public double gammanrkc = 0;
        public double psisn = 0;
        public double nrdc = 0;
        public double nrdpb = 0;
        public double nrkc = 0;
        public double psiren = 0; // correction factor for the edge distance
        public double psiecn = 0; // correction factor for an eccentrically loaded anchor or group of anchors
        public double psignp = 0; // correction factor due to the closeness of the base material concrete to the mounting base 
        public double psimn = 0; // correction factor for compression stresses
        public double psisus = 0; // correction factor for sustained load on a group of anchors
        public double alphaseis = 1;
        public double alphagap = 1;

        /// <summary>
        /// Stored as double although the name reads as an id; Clone copies it unchanged.
        /// </summary>
        public double tccfMaxId = 0;
        
        public double f0rd = 0;
        public double frd = 0;


        public ConcreteConeFailureValues () {}

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            // Copies every field into a new instance; there are no reference fields to clone.
            return new ConcreteConeFailureValues () {
                vrkcp = vrkcp,
                vrdcp = vrdcp,
                n0rkc = n0rkc,
                a0cn = a0cn,
                acn = acn,
                gammanrkc = gammanrkc,
                psisn = psisn,
                psignp = psignp,
                psimn = psimn,
                psisus = psisus,
                nrdc = nrdc,
                nrdpb = nrdpb,
                nrkc = nrkc,
                psiren = psiren,
                psiecn = psiecn,
                tccfMaxId = tccfMaxId,
                alphagap = alphagap,
                alphaseis = alphaseis,
                f0rd = f0rd,
                frd = frd
            };
        }
    }

    /// <summary>
    /// Splitting failure values; the flag calculated is set through the constructor.
    /// </summary>
    public class SplittingFailureValues : ICloneable
    {
        public double n0rkc = 0;
        public double gammacrsp = 0;
        public double psisn = 0; // correction factor for spacing
        public double psihsp = 0; // correction factor for member depth
        public double psiren = 0; // correction factor for the edge distance
        public double psiecn = 0;
        public double nrksp = 0;
        public double nrdsp = 0;
        public bool calculated = false;
        public double alphaseis = 0; // reduction factor for using seismic condition
        
        /// <summary>
        /// calculated defaults to true when no argument is given; alphaseis is set to 0 here as
        /// well as in its initialiser.
        /// </summary>
        public SplittingFailureValues (bool calculated = true)
        {
            this.calculated = calculated;
            alphaseis = 0;
        }
        
        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            // Built with true, but the initialiser then sets calculated from the source, so the
            // copy always keeps the original flag.
            return new SplittingFailureValues (true) {
                n0rkc = n0rkc,
                gammacrsp = gammacrsp,
                psisn = psisn,
                psihsp = psihsp,
                psiren = psiren,
                psiecn = psiecn,
                nrksp = nrksp,
                nrdsp = nrdsp,
                calculated = calculated,
                alphaseis = alphaseis
            };
        }
    }

    /// <summary>
    /// Pry-out failure results; origin is a string copied by reference, which is harmless because
    /// strings never change.
    /// </summary>
    public class ShearPryoutFailure : ICloneable
    {
        public string origin = "";
        public List<double> betasPryout = new List<double>();
        public double gammavrkcp = 0; // partial safety factor for pry out failure
        public double k3 = 0;
        public double nrkc = 0; // concrete tension resistance sigma anchors
        public double nrkpb = 0;
        public double alphagap = 0;
        public double alphaseis = 0;

        public ShearPryoutFailure () {}

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            // Only betasPryout is copied into a new list; every other field is a value or a
            // string.
            return new ShearPryoutFailure () {
                origin = origin,
                betasPryout = betasPryout != null? new List<double> (betasPryout) : null,
                gammavrkcp = gammavrkcp,
                k3 = k3,
                nrkc = nrkc,
                nrkpb = nrkpb,
                alphagap = alphagap,
                alphaseis = alphaseis
            };
        }
    }

    /// <summary> All informations about possible failure points from concrete edge side </summary>
    public class ConcreteEdgeCase : ICloneable
    {
        /// <summary>
        /// The anchor ids start at -1, which is outside the range of list indexes, and Clone keeps
        /// them as they are.
        /// </summary>
        public string closeEdge = "";
        public int firstAnchorId = -1;
        public int secondAnchorId = -1;
        public List<int> anchorsRow = new List<int>();
        public List<double> Vtot = new List<double>(); // Total shear from user
        public List<double> Vparall = new List<double>(); // Shear parallel to the edge
        public List<double> Vperp = new List<double>(); // Shear perpendicular to the edge
        public List<double> Qx = new List<double>(); // Component of shear force in X-direction
        public List<double> Qy = new List<double>(); // Component of shear force in Y-direction

        /// <summary>
        /// Each body is cloned on copy, so the shear failure bodies of a copy are separate objects.
        /// </summary>
        public List<FailureBody> shearFailBodyList = new List<FailureBody>();

        public ConcreteEdgeCase () { }

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            // All six lists are copied into new lists and the body list is cloned element by
            // element; a null list stays null.
            return new ConcreteEdgeCase () {
                closeEdge = closeEdge,
                firstAnchorId = firstAnchorId,
                secondAnchorId = secondAnchorId,
                anchorsRow = anchorsRow != null ? new List<int> (anchorsRow) : null,
                Vtot = Vtot != null ? new List<double> (Vtot) : null,
                Vparall = Vparall != null ? new List<double> (Vparall) : null,
                Vperp = Vperp != null ? new List<double> (Vperp) : null,
                Qx = Qx != null ? new List<double> (Qx) : null,
                Qy = Qy != null ? new List<double> (Qy) : null,
                shearFailBodyList = shearFailBodyList?.Select(f => (FailureBody)f.Clone())?.ToList()
            };
        }
    }

    /// <summary>
    /// Summary of all utilisation factors. The winning and highest indexes start at -1, which is
    /// outside the range of list indexes.
    /// </summary>
    public class CombinedUtilizationFactors : ICloneable
    {
        public bool approved =false;
        public bool firstIcon = false;
        public bool secondIcon = false;

        /// <summary>
        /// Not in the same place in Clone as in this field list, but it is still copied.
        /// </summary>
        public double betaCombinedPDF = 0;
        public int winningAnchorPDF = -1;
        public double betaTensionSteelMaxPDF = 0;
        public double betaShearSteelMaxPDF = 0;
        public double betaCombinedSteelPDF = 0;
        public double betaTensionMaxPDF = 0;
        public double betaShearMaxPDF = 0;
        public double betaCombinedMaxPDF = 0;
        public double betaTotal = 0;
        public int combinedUsedFormula = -1;
        public List<int> AllCombinedUsedFormula = new List<int>();

        public BetaOnAnchors betasOnSingleAnchors = new BetaOnAnchors();
        public List<double> betaTensionSteelMax = new List<double>();
        public List<double> betaShearSteelMax = new List<double>();
        public List<double> betaCombinedSteel = new List<double>();
        public List<double> betaTensionMax = new List<double>();
        public List<double> betaShearMax = new List<double>();
        public List<double> betaCombined = new List<double>();
        public List<double> betaCombinedMax = new List<double>();

        public int winningTensionSteel = -1;
        public int winningTensionPullout = -1;
        public int winningTensionCombined = -1;
        public int winningTensionConcrete = -1;
        public int winningTensionSplitting = -1;
        public int winningShearSteel = -1;
        public int winningShearfla = -1;
        public int winningShearpryout = -1;
        public int winningShearEdgeCase = -1;
        public int highestShearEdgeCase = -1;
        public int winningShearEdgeFailure = -1;
        public int highestShearEdgeFailure = -1;
        public int winningCombinedSteel = -1;
        public int winningConcretePryout = -1;
        public int winningCombinedPryout = -1;

        public CombinedUtilizationFactors () { }

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            // The nested BetaOnAnchors is cloned and every list is copied into a new list; ints,
            // doubles and flags are copied directly.
            return new CombinedUtilizationFactors () {
                approved = approved,
                firstIcon = firstIcon,
                secondIcon = secondIcon,
                winningAnchorPDF = winningAnchorPDF,
                betaTensionSteelMaxPDF = betaTensionSteelMaxPDF,
                betaShearSteelMaxPDF = betaShearSteelMaxPDF,
                betaCombinedSteelPDF = betaCombinedSteelPDF,
                betaTensionMaxPDF = betaTensionMaxPDF,
                betaShearMaxPDF = betaShearMaxPDF,
                betaCombinedMaxPDF = betaCombinedMaxPDF,
                betaTotal = betaTotal,
                combinedUsedFormula = combinedUsedFormula,
                betasOnSingleAnchors = betasOnSingleAnchors != null ? (BetaOnAnchors)betasOnSingleAnchors.Clone () : null,
                betaTensionSteelMax = betaTensionSteelMax != null? new List<double> (betaTensionSteelMax) : null,
                betaShearSteelMax = betaShearSteelMax != null ? new List<double>(betaShearSteelMax) : null,
                betaCombinedSteel = betaCombinedSteel != null ? new List<double>(betaCombinedSteel) : null,
                betaTensionMax = betaTensionMax != null? new List<double> (betaTensionMax) : null,
                betaShearMax = betaShearMax != null ? new List<double>(betaShearMax) : null,
                betaCombined = betaCombined != null ? new List<double>(betaCombined) : null,
                betaCombinedMax = betaCombinedMax != null ? new List<double>(betaCombinedMax) : null,
                AllCombinedUsedFormula = AllCombinedUsedFormula != null? new List<int> (AllCombinedUsedFormula) : null,
                winningTensionSteel = winningTensionSteel,
                winningTensionPullout = winningTensionPullout,
                winningTensionCombined = winningTensionCombined,
                winningTensionConcrete = winningTensionConcrete,
                winningTensionSplitting = winningTensionSplitting,
                winningShearSteel = winningShearSteel,
                winningShearfla = winningShearfla,
                winningShearpryout = winningShearpryout,
                winningShearEdgeCase = winningShearEdgeCase,
                highestShearEdgeCase = highestShearEdgeCase,
                highestShearEdgeFailure = highestShearEdgeFailure, 
                winningShearEdgeFailure = winningShearEdgeFailure,
                winningCombinedSteel = winningCombinedSteel,
                winningConcretePryout = winningConcretePryout,
                winningCombinedPryout = winningCombinedPryout,
                betaCombinedPDF = betaCombinedPDF
            };
        }
    }

    /// <summary>
    /// Utilisation values for each failure mode, one list per mode; Clone copies each list into a
    /// new one.
    /// </summary>
    public class BetaOnAnchors : ICloneable
    {
        public List<double> betansteel = new List<double>();
        public List<double> betanpullout = new List<double>();
        public List<double> betancombined = new List<double>();
        public List<double> betanccone = new List<double>();
        public List<double> betansplit = new List<double>();
        public List<double> betassteel = new List<double>();
        public List<double> betassfla = new List<double>();
        public List<double> betaspryout = new List<double>();
        public List<double> betasedge = new List<double>();

        public BetaOnAnchors () { }

        /// <summary> Deep copy </summary/>
        public object Clone ()
        {
            return new BetaOnAnchors () {
                betansteel = betansteel != null? new List<double> (betansteel) : null,
                betanpullout = betanpullout != null? new List<double> (betanpullout) : null,
                betancombined = betancombined != null ? new List<double>(betancombined) : null,
                betanccone = betanccone != null ? new List<double>(betanccone) : null,
                betansplit = betansplit != null? new List<double> (betansplit) : null,
                betassteel = betassteel != null? new List<double> (betassteel) : null,
                betassfla = betassfla != null? new List<double> (betassfla) : null,
                betaspryout = betaspryout != null? new List<double> (betaspryout) : null,
                betasedge = betasedge != null ? new List<double>(betasedge) : null
            };
        }
    }
}
