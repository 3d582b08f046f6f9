/*
 * Plain data holders for one anchor calculation. CalcData groups per-anchor load lists, one object
 * per tension and per shear failure check, and the utilization results. None of these types has
 * logic beyond setting start values; other code fills and reads them. Group and id lists start
 * empty, most numbers start at 0, and chosen-index fields start at -1. Value classes use decimal
 * while the containers use double. C# needs an explicit cast in both directions between double and
 * decimal, so every move between them must convert.
 */
using System;
using System.Collections.Generic;

namespace PELRETIX.Data
{
    #region Calc Data van cone failure tension

    /// <summary>
    /// Shared numbers for one cone check plus one ConcreteConeFailureGroup per anchor group.
    /// CalcData uses this type for both tensionConcreteConeFailure and shearConcreteConeFailure.
    /// </summary>
    public class ConcreteConeFailure
    {
        #region PROPERTIES
        public double hdeff;
        public double sdcrn;
        public double cdcrn;
        public double a0cn;
        /// <summary>
        /// Starts empty, so the number of groups is set entirely by the code that adds to it.
        /// </summary>
        public List<ConcreteConeFailureGroup> concreteConeFailureGroup;
        #endregion
        #region constructors
        /// <summary>
        /// An unfilled check reads as zeros, which cannot be told apart from a computed zero.
        /// </summary>
        public ConcreteConeFailure()
        {
            hdeff = 0;
            sdcrn = 0;
            cdcrn = 0;
            a0cn = 0;
            concreteConeFailureGroup = new List<ConcreteConeFailureGroup>();
        }
        #endregion
    }
    /// <summary>
    /// One anchor group: its own ConcreteConeFailureValues, the ids of the anchors in it, and
    /// double values for that group alone.
    /// </summary>
    public class ConcreteConeFailureGroup
    {
        #region PROPERTIES
        public ConcreteConeFailureValues TensConFailVal;
        public double acn;
        public List<int> anchorId;
        public double gcdxp;
        public double gcdxn;
        public double gcdyp;
        public double gcdyn;
        public double enx;
        public double eny;
        public double nsdg;
        public double vsdg;
        public double betanccone;
        #endregion
        #region constructors
        public ConcreteConeFailureGroup()
        {
            // Each group gets its own value object, so no two groups share one.
            TensConFailVal = new ConcreteConeFailureValues();
            acn = 0;
            anchorId = new List<int>();
            gcdxp = 0;
            gcdxn = 0;
            gcdyp = 0;
            gcdyn = 0;
            enx = 0;
            eny = 0;
            nsdg = 0;
            vsdg = 0;
            betanccone = 0;
        }
        #endregion
    }
    #endregion

    #region Calc Data van Splitting failure tension

    /// <summary>
    /// Same layout as ConcreteConeFailure, with SplittingFailureGroup as the group type and the
    /// hdeffsp, sdcrsp and cdcrsp field names.
    /// </summary>
    public class SplittingFailure
    {
        #region PROPERTIES
        public double hdeffsp;
        public double sdcrsp;
        public double cdcrsp;
        public double a0cn;
        public List<SplittingFailureGroup> splittingFailureGroup;
        #endregion
        #region constructors
        public SplittingFailure()
        {
            hdeffsp = 0;
            sdcrsp = 0;
            cdcrsp = 0;
            a0cn = 0;
            splittingFailureGroup = new List<SplittingFailureGroup>();
        }
        #endregion
    }
    public class SplittingFailureGroup
    {
        #region PROPERTIES
        /// <summary>
        /// Splitting groups carry SplittingFailureValues, which have no alphaseis or alphagap
        /// fields, unlike ConcreteConeFailureValues.
        /// </summary>
        public SplittingFailureValues TensSplFailVal;
        public double acn;
        public List<int> anchorId;
        public double gcdxp;
        public double gcdxn;
        public double gcdyp;
        public double gcdyn;
        public double enx;
        public double eny;
        public double nsdg;
        public double vsdg;
        public double betansplit;
        #endregion
        #region constructors
        public SplittingFailureGroup()
        {
            TensSplFailVal = new SplittingFailureValues();
            acn = 0;
            anchorId = new List<int>();
            gcdxp = 0;
            gcdxn = 0;
            gcdyp = 0;
            gcdyn = 0;
            enx = 0;
            eny = 0;
            nsdg = 0;
            vsdg = 0;
            betansplit = 0;
        }
        #endregion
    }

    #endregion

    #region Calc Data van Combined failure tension

    /// <summary>
    /// Field for field the same as ConcreteConeFailure; only the group type differs.
    /// </summary>
    public class CombinedFailure
    {
        #region PROPERTIES
        public double hdeff;
        public double sdcrn;
        public double cdcrn;
        public double a0cn;
        public List<CombinedFailureGroup> combinedFailureGroup;
        #endregion
        #region constructors
        public CombinedFailure()
        {
            hdeff = 0;
            sdcrn = 0;
            cdcrn = 0;
            a0cn = 0;
            combinedFailureGroup = new List<CombinedFailureGroup>();
        }
        #endregion
    }
    public class CombinedFailureGroup
    {
        #region PROPERTIES
        /// <summary>
        /// Reuses ConcreteConeFailureValues instead of a type of its own, so alphaseis and alphagap
        /// here start at 1.
        /// </summary>
        public ConcreteConeFailureValues TensCombFailVal;
        public double acn;
        public List<int> anchorId;
        public double gcdxp;
        public double gcdxn;
        public double gcdyp;
        public double gcdyn;
        public double enx;
        public double eny;
        public double nsdg;
        public double vsdg;
        /// <summary>
        /// s is the one field this group has beyond the cone group layout; betancombined takes the
        /// place of betanccone.
        /// </summary>
        public double s;
        public double betancombined;
        #endregion
        #region constructors
        public CombinedFailureGroup()
        {
            TensCombFailVal = new ConcreteConeFailureValues();
            acn = 0;
            anchorId = new List<int>();
            gcdxp = 0;
            gcdxn = 0;
            gcdyp = 0;
            gcdyn = 0;
            enx = 0;
            eny = 0;
            nsdg = 0;
            vsdg = 0;
            s = 0;
            betancombined = 0;
        }
        #endregion
    }
    #endregion

    #region Calc data voor alle shear failures gezaementlijk (pryout, cone, steel, steelwithlevel)

    /// <summary>
    /// One entry of CalcData.shearFailBodyList, with its own ConcreteEdgeFailureValue, an edge
    /// label and two separate anchor id lists.
    /// </summary>
    public class FailureBody
    {
        #region PROPERTIES
        public ConcreteEdgeFailureValue shearEdgeFailureVal;
        /// <summary>
        /// Starts as the empty string, not null.
        /// </summary>
        public string closeEdge;
        /// <summary>
        /// involvedAnchorId and anchorId are separate lists, and both start empty.
        /// </summary>
        public List<int> involvedAnchorId;
        public List<int> anchorId;

        public double c1;
        public double c2;
        public double a0cv;
        public double acv;
        public double vsdg;
        public double alphav;
        public double ev;
        public double betasedge;
        #endregion
        #region constructors
        public FailureBody()
        {
            shearEdgeFailureVal = new ConcreteEdgeFailureValue();
            closeEdge = "";
            involvedAnchorId = new List<int>();
            anchorId = new List<int>();

            c1 = 0;
            c2 = 0;
            a0cv = 0;
            acv = 0;
            vsdg = 0;
            alphav = 0;
            ev = 0;
            betasedge = 0;
        }
        #endregion
    }
    #endregion

    #region Calc data Steel failures

    public class ShearSteelFailure
    {
        #region PROPERTIES
        /// <summary>
        /// Starts empty. alphagap and alphaseis start at 0 here, unlike the decimal value classes
        /// where they start at 1, so any product that uses them stays 0 until they are set.
        /// </summary>
        public List<double> betasSteel;
        public double gammavrks;
        public double vrks;
        public double k51;
        public double alphagap;
        public double alphaseis;
        #endregion
        #region constructors
        public ShearSteelFailure()
        {
            betasSteel = new List<double>();
            gammavrks = 0;
            vrks = 0;
            k51 = 0;
            alphagap = 0;
            alphaseis = 0;
        }
        #endregion
    }

    public class ShearLeverArmSteelFailure
    {
        #region PROPERTIES
        /// <summary>
        /// betasSfla, vrksla and vrds are lists, while gammam0rks, m0rks and alpham are single
        /// values; all start empty or 0.
        /// </summary>
        public List<double> betasSfla;
        public double gammam0rks;
        public List<double> vrksla;
        public List<double> vrds;
        public double m0rks;
        public double alpham;
        #endregion
        #region constructors
        public ShearLeverArmSteelFailure()
        {
            betasSfla = new List<double>();
            gammam0rks = 0;
            vrksla = new List<double>();
            vrds = new List<double>();
            m0rks = 0;
            alpham = 0;
        }
        #endregion
    }

    /// Calc data of tension under steel failure

    public class TensionSteelFailure
    {
        #region PROPERTIES
        /// <summary>
        /// Starts empty, and alphaseis starts at 0 as in the other double-based failure classes.
        /// </summary>
        public List<double> betanSteel;
        public double gammanrks;
        public double nrks;

        public double alphaseis;

        #endregion
        #region constructors
        public TensionSteelFailure()
        {
            betanSteel = new List<double>();
            gammanrks = 0;
            nrks = 0;
            alphaseis = 0;

        }
        #endregion
    }

    public class TensionPulloutFailure
    {
        #region PROPERTIES
        /// <summary>
        /// psic is not assigned in the constructor and keeps the C# default of 0.
        /// </summary>
        public List<double> betanPullout;
        public double gammanrkp;
        public double local_nrkp;
        public double psic;

        public double alphaseis;
        #endregion
        #region constructors
        public TensionPulloutFailure()
        {
            betanPullout = new List<double>();
            gammanrkp = 0;
            local_nrkp = 0;
            alphaseis = 0;

        }
        #endregion
    }

    #endregion

    #region Calc data voor alle failure values gezaementlijk

    // only used as property in failurebody
    public class ConcreteEdgeFailureValue
    {
        #region PROPERTIES
        /// <summary>
        /// Every number is decimal. The constructor sets calculated to false, alphagap and
        /// alphaseis to 1.0m, and everything else to zero.
        /// </summary>
        public Decimal gammavrkc;
        public Decimal vrkc;
        public Decimal v0rkc;
        public Decimal acv;
        public Decimal psisv;
        public Decimal psihv;
        public Decimal psialphav;
        public Decimal psiecv;
        public Decimal psirev;
        public Decimal a0cv;
        /// <summary>
        /// ushort, so it holds 0 to 65535; it starts at 0.
        /// </summary>
        public ushort scefMaxId;

        public Decimal alphaseis;
        public Decimal alphagap;

        public bool calculated;
        # endregion
        #region Constructors
        public ConcreteEdgeFailureValue()
        {
            gammavrkc = 0.0m;
            vrkc = 0.0m; // default fallback value
            v0rkc = 0.0m;
            acv = 0.0m; // default fallback value
            psisv = 0.0m;
            psihv = 0.0m;
            psialphav = 0.0m;
            psiecv = 0.0m;
            psirev = 0.0m;
            a0cv = 0.0m; // default fallback value
            scefMaxId = 0;
            calculated = false;
            alphagap = 1.0m;
            alphaseis = 1.0m;
        }
        #endregion
    }

    public class ConcreteConeFailureValues
    {
        #region PROPERTIES
        public Decimal n0rkc;
        public Decimal a0cn;
        public Decimal acn;
        public Decimal psisn;
        public Decimal psiucrn;
        public Decimal nrkc;
        public Decimal psiren;
        public Decimal psiecn;
        public Decimal psignp;
        /// <summary>
        /// Both field initializers give 1m and the constructor sets 1m again, so either path leaves
        /// them at 1.
        /// </summary>
        public Decimal alphaseis = 1m;
        public Decimal alphagap = 1m;
        /// <summary>
        /// ushort starting at 0, like scefMaxId and tspMaxId.
        /// </summary>
        public ushort tccfMaxId;
        #endregion
        #region Constructor
        public ConcreteConeFailureValues()
        {
            n0rkc = 0m; // default fallback value
            a0cn = 0m; // default fallback value
            acn = 0m; // default fallback value
            psisn = 0m;
            psiucrn = 0m;
            psignp = 0m;
            nrkc = 0m; // default fallback value
            psiren = 0m;
            psiecn = 0m;
            tccfMaxId = 0;
            alphagap = 1m;
            alphaseis = 1m;
        }
        #endregion
    }

    public class SplittingFailureValues
    {
        #region PROPERTIES
        /// <summary>
        /// Same shape as ConcreteConeFailureValues, but with psihsp and nrksp instead of psignp and
        /// nrkc, and with no alpha fields.
        /// </summary>
        public Decimal n0rkc;
        public Decimal a0cn;
        public Decimal acn;
        public Decimal psisn;
        public Decimal psiucrn;
        public Decimal psihsp;
        public Decimal psiren;
        public Decimal psiecn;
        public Decimal nrksp;
        public ushort tspMaxId;
        #endregion
        #region Constructors
        public SplittingFailureValues()
        {
            n0rkc = 0m; // default fallback value
            a0cn = 0m; // default fallback value
            acn = 0m; // default fallback value
            psisn = 0m;
            psiucrn = 0m;
            psihsp = 0m;
            psiren = 0m;
            psiecn = 0m;
            nrksp = 0m; // default fallback value
            tspMaxId = 0;
        }
        #endregion
    }
    #endregion

    public class ShearPryoutFailure
    {
        #region PROPERTIES
        /// <summary>
        /// Starts as "" and the list starts empty; alphagap and alphaseis start at 0 here, not 1.
        /// </summary>
        public string origin;
        public List<double> betasPryout;
        public double gammavrkcp;
        public double k3;
        public double nrkc;
        public double nrkpb;
        public double alphagap;
        public double alphaseis;
        #endregion
        #region Constructors
        public ShearPryoutFailure()
        {
            origin = "";
            betasPryout = new List<double>();
            gammavrkcp = 0;
            k3 = 0;
            nrkc = 0;
            nrkpb = 0;
            alphagap = 0;
            alphaseis = 0;
        }
        #endregion
    }
    public class CombinedUtilizationFactors
    {
        #region PROPERTIES
        /// <summary>
        /// The PDF-suffixed values are single doubles, while the fields below of matching name are
        /// lists; all start at 0 or empty.
        /// </summary>
        public double betaTensionSteelMaxPDF;
        public double betaShearSteelMaxPDF;
        public double betaCombinedSteelPDF;
        public double betaTensionMaxPDF;
        public double betaShearMaxPDF;
        public double betaCombinedMaxPDF;

        /// <summary>
        /// Starts at -1, a value outside any list index.
        /// </summary>
        public int combinedUsedFormula;
        /// <summary>
        /// Created here so that the field is never null on a new instance.
        /// </summary>
        public BetaOnAnchors betasOnSingleAnchors;

        public List<double> betaTensionSteelMax;
        public List<double> betaShearSteelMax;
        public List<double> betaCombinedSteel;
        public List<double> betaTensionMax;
        public List<double> betaShearMax;
        public List<double> betaCombined;
        public List<double> betaCombinedMax;

        public List<int> AllCombinedUsedFormula;
        /// <summary>
        /// Each winning field starts at -1, which is not a valid list index, so check for it before
        /// using one of these fields to index a list.
        /// </summary>
        public int winningTensionSteel;
        public int winningTensionPullout;
        public int winningTensionCombined;
        public int winningTensionConcrete;
        public int winningTensionSplitting;
        public int winningShearSteel;
        public int winningShearfla;
        public int winningShearpryout;
        public int winningShearEdge;
        public int winningCombinedSteel;
        #endregion
        #region CONSTRUCTORS
        public CombinedUtilizationFactors()
        {
            betaTensionSteelMaxPDF = 0;
            betaShearSteelMaxPDF = 0;
            betaCombinedSteelPDF = 0;
            betaTensionMaxPDF = 0;
            betaShearMaxPDF = 0;
            betaCombinedMaxPDF = 0;

            combinedUsedFormula = -1;
            betasOnSingleAnchors = new BetaOnAnchors();
            betaTensionSteelMax = new List<double>();
            betaShearSteelMax = new List<double>();
            betaCombinedSteel = new List<double>();
            betaTensionMax = new List<double>();
            betaShearMax = new List<double>();
            betaCombined = new List<double>();
            betaCombinedMax = new List<double>();
            AllCombinedUsedFormula = new List<int>();

            winningTensionSteel = -1;
            winningTensionPullout = -1;
            winningTensionCombined = -1;
            winningTensionConcrete = -1;
            winningTensionSplitting = -1;
            winningShearSteel = -1;
            winningShearfla = -1;
            winningShearpryout = -1;
            winningShearEdge = -1;
            winningCombinedSteel = -1;
        }
        #endregion
    }
    public class CalcData
    {
        #region PROPERTIES ALGEMEEN
        /// <summary>
        /// These lists start empty; their lengths come only from what the calculation adds.
        /// </summary>
        public List<double> loadOnPoliVertex;
        public List<double> tensionLoadOnAnchor;
        public List<double> ShearLoadX;
        public List<double> ShearLoadY;
        public List<double> ShearOnAnchor;
        public List<double> ShearAngleOnAnchor;
        public double vgsdtot;
        public double alphatot;
        /// <summary>
        /// Starts at -1; check for it before using it as an index.
        /// </summary>
        public int winningAnchorIndex;
        #endregion

        // ————————————————————————————————————
        #region PROPERTIES TENSION
        public ConcreteConeFailure tensionConcreteConeFailure;
        /// <summary>
        /// The tension side has splitting, combined, steel and pull-out checks besides the cone
        /// check declared just above.
        /// </summary>
        public SplittingFailure tensionsplittingFailure;
        public CombinedFailure tensionCombinedFailure;
        public TensionSteelFailure tensionSteelFailure;
        public TensionPulloutFailure tensionPulloutFailure;
        #endregion

        // ————————————————————————————————————
        #region PROPERTIES SHEAR
        public ConcreteConeFailure shearConcreteConeFailure;
        /// <summary>
        /// The shear side reuses the tension types ConcreteConeFailure and CombinedFailure instead
        /// of types of its own.
        /// </summary>
        public CombinedFailure shearCombinedFailure; // vgl splitting für shear gibt es noch nicht
        public ShearPryoutFailure shearPryoutFailure;
        /// <summary>
        /// Starts empty; each FailureBody added here carries its own ConcreteEdgeFailureValue.
        /// </summary>
        public List<FailureBody> shearFailBodyList;
        #endregion
        // ————————————————————————————————————
        // Belastbarkeit bolzen
        public ShearSteelFailure shearSteelFailure;
        /// <summary>
        /// Both steel-side holders are created in the constructor along with everything else, so no
        /// field of CalcData is null on a new instance.
        /// </summary>
        public ShearLeverArmSteelFailure shearLeverSteelFailure;

        #region PROPERTIES UTILIZATION
        /// <summary>
        /// Gathers the utilization results, with its -1 start values for every winning index.
        /// </summary>
        public CombinedUtilizationFactors totalCombined;
        #endregion
        // ————————————————————————————————————

        #region CONSTRUCTORS
        public CalcData()
        {
            //hier sind alle default values for CalcData Set

            //primär Values:
            loadOnPoliVertex = new List<double>();
            // Every list is new for each CalcData, so two instances never share a list.
            tensionLoadOnAnchor = new List<double>();
            ShearLoadX = new List<double>();
            ShearLoadY = new List<double>();
            ShearOnAnchor = new List<double>();
            ShearAngleOnAnchor = new List<double>();
            vgsdtot = 0;
            alphatot = 0;
            // -1 means no anchor index is set yet.
            winningAnchorIndex = -1;

            //TENSION
            tensionConcreteConeFailure = new ConcreteConeFailure();
            tensionsplittingFailure = new SplittingFailure();
            tensionCombinedFailure = new CombinedFailure();
            tensionSteelFailure = new TensionSteelFailure();
            tensionPulloutFailure = new TensionPulloutFailure();
            // ————————————————————————————————————
            //SHEAR
            shearConcreteConeFailure = new ConcreteConeFailure();
            // A separate CombinedFailure from tensionCombinedFailure, so filling one does not
            // change the other.
            shearCombinedFailure = new CombinedFailure(); // vgl splitting für shear gibt es noch nicht

            shearPryoutFailure = new ShearPryoutFailure();
            shearFailBodyList = new List<FailureBody>();

            // Belasrbarkeit Bolzen
            shearSteelFailure = new ShearSteelFailure();
            // Ends the set of checks, each of which starts at its own defaults: most numbers 0,
            // lists empty.
            shearLeverSteelFailure = new ShearLeverArmSteelFailure();
            // ————————————————————————————————————
            //BETAS:
            totalCombined = new CombinedUtilizationFactors();
        }
        #endregion
    }
}
