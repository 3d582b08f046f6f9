/*
 * Defines plain containers for the results of an anchor calculation. CalcData gathers per-anchor
 * load lists, totals, a chosen anchor index, a list of int reason codes and one result object per
 * failure check. ConcreteConeFailure and SplittingFailure each hold a list of per-group records,
 * and each group record carries its own values object. Every constructor creates all lists and
 * nested objects, so a new instance has empty lists and non-null parts that callers can fill
 * straight away. Every Clone copies lists into new lists and clones nested objects through their
 * own Clone, keeping null as null. This lets a result set be copied and then changed without
 * touching the source.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace TORNEVAN.Data
{
    public class CalcData : ICloneable
    {
        /// <summary>
        /// The per-anchor and per-vertex lists start empty. They are filled by code outside this
        /// class.
        /// </summary>
        public List<double> loadOnPoliVertex;
        public List<double> loadOnPoliVertexsus;
        public List<double> tensionLoadOnAnchor;
        public List<double> tensionLoadOnAnchorsus;
        public List<double> tensionForceOnAnchor;
        public bool hasCompression;
        public List<double> ShearLoadX;
        public List<double> ShearLoadY;
        public List<double> ShearOnAnchor;
        public List<double> ShearAngleOnAnchor;
        public List<double> combinedLoadOnAnchor;

        public double ngsdtot;
        public double ngsdsustot;
        public double ngsd2tot;
        public double vgsdtot;

        /// <summary>
        /// Starts at -1 and stays there until some calculation assigns an index.
        /// </summary>
        public int winningAnchorIndex;

        /// <summary>
        /// Holds int codes and starts empty.
        /// </summary>
        public List<int> unsuitableReasonList;

        /// <summary>
        /// Not set in the constructor, so it starts at the default 0, as does ngsdsustot.
        /// </summary>
        public double alphasusCalc;

        /// <summary>
        /// ConcreteConeFailure is used for four separate fields (tension, dev5, shear and
        /// methodBVerifications), and the constructor gives each its own instance, so filling one
        /// leaves the others unchanged.
        /// </summary>
        public ConcreteConeFailure tensionConcreteConeFailure;
        public ConcreteConeFailure dev5ConcreteConeFailure;
        public SplittingFailure tensionsplittingFailure;
        public CombinedFailure tensionCombinedFailure;
        public TensionSteelFailure tensionSteelFailure;
        public TensionPulloutFailure tensionPulloutFailure;

        public ConcreteConeFailure shearConcreteConeFailure;
        public CombinedFailure shearCombinedFailure;
        public ShearPryoutFailure shearPryoutFailure;

        /// <summary>
        /// Starts empty; Clone clones each ConcreteEdgeCase one by one rather than copying the
        /// references.
        /// </summary>
        public List<ConcreteEdgeCase> edgeCaseList;
        public ShearSteelFailure shearSteelFailure;
        public ShearLeverArmSteelFailure shearLeverSteelFailure;

        public CombinedUtilizationFactors totalCombined;

        public ConcreteConeFailure methodBVerifications;

        public MethodCVerifications methodCVerifications;

        /// <summary>
        /// Sets every list and result object so that callers can Add or assign into them without
        /// null checks. The tension and shear numeric totals start at 0.
        /// </summary>
        public CalcData()
        {
            this.loadOnPoliVertex = new List<double>();
            this.loadOnPoliVertexsus = new List<double>();
            this.tensionLoadOnAnchor = new List<double>();
            this.tensionLoadOnAnchorsus = new List<double>();
            this.tensionForceOnAnchor = new List<double>();
            this.hasCompression = false;
            this.ShearLoadX = new List<double>();
            this.ShearLoadY = new List<double>();
            this.ShearOnAnchor = new List<double>();
            this.ShearAngleOnAnchor = new List<double>();
            this.combinedLoadOnAnchor = new List<double>();
            this.vgsdtot = 0;
            this.ngsdtot = 0;
            this.ngsd2tot = 0;
            this.winningAnchorIndex = -1;
            this.unsuitableReasonList = new List<int>();
            this.tensionConcreteConeFailure = new ConcreteConeFailure();
            this.dev5ConcreteConeFailure = new ConcreteConeFailure();
            this.tensionsplittingFailure = new SplittingFailure();
            this.tensionCombinedFailure = new CombinedFailure();
            this.tensionSteelFailure = new TensionSteelFailure();
            this.tensionPulloutFailure = new TensionPulloutFailure();

            this.shearConcreteConeFailure = new ConcreteConeFailure();
            this.shearCombinedFailure = new CombinedFailure();
            this.shearPryoutFailure = new ShearPryoutFailure();

            this.edgeCaseList = new List<ConcreteEdgeCase>();
            this.shearSteelFailure = new ShearSteelFailure();
            this.shearLeverSteelFailure = new ShearLeverArmSteelFailure();

            this.totalCombined = new CombinedUtilizationFactors();

            this.methodBVerifications = new ConcreteConeFailure();

            this.methodCVerifications = new MethodCVerifications();
        }

        /// <summary>
        /// List&lt;double&gt; and List&lt;int&gt; copies hold value types, so they are independent
        /// of the source. The result objects are copied through their own Clone methods. Any member
        /// that is null in the source stays null in the copy instead of throwing.
        /// </summary>
        public Object Clone()
        {
            var curData = new CalcData()
            {
                alphasusCalc = this.alphasusCalc,
                combinedLoadOnAnchor = this.combinedLoadOnAnchor != null ? new List<double>(this.combinedLoadOnAnchor) : null,
                dev5ConcreteConeFailure = this.dev5ConcreteConeFailure != null ? (ConcreteConeFailure)this.dev5ConcreteConeFailure.Clone() : null,
                edgeCaseList = this.edgeCaseList != null ? (from e in this.edgeCaseList select (ConcreteEdgeCase)e.Clone()).ToList() : null,
                hasCompression = this.hasCompression,
                loadOnPoliVertex = this.loadOnPoliVertex != null ? new List<double>(this.loadOnPoliVertex) : null,
                loadOnPoliVertexsus = this.loadOnPoliVertexsus != null ? new List<double>(this.loadOnPoliVertexsus) : null,
                methodBVerifications = this.methodBVerifications != null ? (ConcreteConeFailure)this.methodBVerifications.Clone() : null,
                methodCVerifications = this.methodCVerifications != null ? (MethodCVerifications)this.methodCVerifications.Clone() : null,
                ngsd2tot = this.ngsd2tot,
                ngsdsustot = this.ngsdsustot,
                ngsdtot = this.ngsdtot,
                ShearAngleOnAnchor = this.ShearAngleOnAnchor != null ? new List<double>(this.ShearAngleOnAnchor) : null,
                shearCombinedFailure = this.shearCombinedFailure != null ? (CombinedFailure)this.shearCombinedFailure.Clone() : null,
                shearConcreteConeFailure = this.shearConcreteConeFailure != null ? (ConcreteConeFailure)this.shearConcreteConeFailure.Clone() : null,
                shearLeverSteelFailure = this.shearLeverSteelFailure != null ? (ShearLeverArmSteelFailure)this.shearLeverSteelFailure.Clone() : null,
                ShearLoadX = this.ShearLoadX != null ? new List<double>(this.ShearLoadX) : null,
                ShearLoadY = this.ShearLoadY != null ? new List<double>(this.ShearLoadY) : null,
                ShearOnAnchor = this.ShearOnAnchor != null ? new List<double>(this.ShearOnAnchor) : null,
                shearPryoutFailure = this.shearPryoutFailure != null ? (ShearPryoutFailure)this.shearPryoutFailure.Clone() : null,
                shearSteelFailure = this.shearSteelFailure != null ? (ShearSteelFailure)this.shearSteelFailure.Clone() : null,
                tensionCombinedFailure = this.tensionCombinedFailure != null ? (CombinedFailure)this.tensionCombinedFailure.Clone() : null,
                tensionConcreteConeFailure = this.tensionConcreteConeFailure != null ? (ConcreteConeFailure)this.tensionConcreteConeFailure.Clone() : null,
                tensionForceOnAnchor = this.tensionForceOnAnchor != null ? new List<double>(this.tensionForceOnAnchor) : null,
                tensionLoadOnAnchor = this.tensionLoadOnAnchor != null ? new List<double>(this.tensionLoadOnAnchor) : null,
                tensionLoadOnAnchorsus = this.tensionLoadOnAnchorsus != null ? new List<double>(this.tensionLoadOnAnchorsus) : null,
                tensionPulloutFailure = this.tensionPulloutFailure != null ? (TensionPulloutFailure)this.tensionPulloutFailure.Clone() : null,
                tensionsplittingFailure = this.tensionsplittingFailure != null ? (SplittingFailure)this.tensionsplittingFailure.Clone() : null,
                tensionSteelFailure = this.tensionSteelFailure != null ? (TensionSteelFailure)this.tensionSteelFailure.Clone() : null,
                totalCombined = this.totalCombined != null ? (CombinedUtilizationFactors)this.totalCombined.Clone() : null,
                unsuitableReasonList = this.unsuitableReasonList != null ? new List<int>(this.unsuitableReasonList) : null,
                vgsdtot = this.vgsdtot,
                winningAnchorIndex = this.winningAnchorIndex
            };
            return curData;
        }
    }

    /// <summary>
    /// Stores frd and two lists, betaf and vrksla. The constructor starts frd at 0 and the lists
    /// empty.
    /// </summary>
    public class MethodCVerifications : ICloneable
    {
        public double frd;
        public List<double> vrksla;
        public List<double> betaf;

        public MethodCVerifications()
        {
            this.frd = 0;
            this.vrksla = new List<double>();
            this.betaf = new List<double>();
        }

        /// <summary>
        /// The lists are copied into new lists and null lists stay null, so the copy does not share
        /// list storage with the source.
        /// </summary>
        public Object Clone()
        {
            var curData = new MethodCVerifications()
            {
                frd = this.frd,
                vrksla = this.vrksla != null ? new List<double>(this.vrksla) : null,
                betaf = this.betaf != null ? new List<double>(this.betaf) : null
            };
            return curData;
        }
    }

    /// <summary>
    /// Holds four scalar values, the per-group records and the betaf and vrksla lists, all starting
    /// at 0 or empty.
    /// </summary>
    public class ConcreteConeFailure : ICloneable
    {
        public double hdeff;
        public double sdcrn;
        public double cdcrn;
        public double a0cn;
        /// <summary>
        /// Each entry describes one group of anchors; see ConcreteConeFailureGroup.
        /// </summary>
        public List<ConcreteConeFailureGroup> concreteConeFailureGroup;

        public List<double> betaf;
        public List<double> vrksla;

        public ConcreteConeFailure()
        {
            this.hdeff = 0;
            this.sdcrn = 0;
            this.cdcrn = 0;
            this.a0cn = 0;
            this.concreteConeFailureGroup = new List<ConcreteConeFailureGroup>();
            this.betaf = new List<double>();
            this.vrksla = new List<double>();
        }

        /// <summary>
        /// Each group is cloned separately, so changing a group in the copy leaves the source's
        /// groups unchanged.
        /// </summary>
        public Object Clone()
        {
            var curData = new ConcreteConeFailure()
            {
                a0cn = this.a0cn,
                betaf = this.betaf != null ? new List<double>(this.betaf) : null,
                cdcrn = this.cdcrn,
                concreteConeFailureGroup = this.concreteConeFailureGroup != null ? (from f in this.concreteConeFailureGroup select (ConcreteConeFailureGroup)f.Clone()).ToList() : null,
                hdeff = this.hdeff,
                sdcrn = this.sdcrn,
                vrksla = this.vrksla != null ? new List<double>(this.vrksla) : null
            };
            return curData;
        }
    }

    /// <summary>
    /// Holds the values for one group of anchors: the group's anchorId list, the gcd distances for
    /// the positive and negative x and y directions, the en offsets, nsdg and vsdg, and betanccone.
    /// The constructor creates TensConFailVal.
    /// </summary>
    public class ConcreteConeFailureGroup : ICloneable
    {
        public ConcreteConeFailureValues TensConFailVal;
        public double acn;
        /// <summary>
        /// Starts empty and is filled with the int IDs of the anchors in this group.
        /// </summary>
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

        public ConcreteConeFailureGroup()
        {
            this.TensConFailVal = new ConcreteConeFailureValues();
            this.acn = 0;
            this.anchorId = new List<int>();
            this.gcdxp = 0;
            this.gcdxn = 0;
            this.gcdyp = 0;
            this.gcdyn = 0;
            this.enx = 0;
            this.eny = 0;
            this.nsdg = 0;
            this.vsdg = 0;
            this.betanccone = 0;
        }

        /// <summary>
        /// TensConFailVal is cloned without a null check, so it must be non-null whenever Clone is
        /// called; the constructor ensures this until a caller replaces it.
        /// </summary>
        public Object Clone()
        {
            var curData = new ConcreteConeFailureGroup()
            {
                acn = this.acn,
                anchorId = this.anchorId != null ? new List<int>(this.anchorId) : null,
                betanccone = this.betanccone,
                eny = this.eny,
                enx = this.enx,
                gcdxp = this.gcdxp,
                gcdxn = this.gcdxn,
                gcdyp = this.gcdyp,
                gcdyn = this.gcdyn,
                nsdg = this.nsdg,
                TensConFailVal = (ConcreteConeFailureValues)this.TensConFailVal.Clone(),
                vsdg = this.vsdg
            };
            return curData;
        }
    }

    /// <summary>
    /// Follows the same layout as ConcreteConeFailure with sp-suffixed scalars. It also carries
    /// verificationIsPerformed, which starts false and is carried over by Clone.
    /// </summary>
    public class SplittingFailure : ICloneable
    {
        public double hdeffsp;
        public double sdcrsp;
        public double cdcrsp;
        public double a0cn;
        public List<SplittingFailureGroup> splittingFailureGroup;
        public bool verificationIsPerformed;
        public SplittingFailure()
        {
            this.hdeffsp = 0;
            this.sdcrsp = 0;
            this.cdcrsp = 0;
            this.a0cn = 0;
            this.splittingFailureGroup = new List<SplittingFailureGroup>();
            this.verificationIsPerformed = false;
        }

        public Object Clone()
        {
            var curData = new SplittingFailure()
            {
                a0cn = this.a0cn,
                cdcrsp = this.cdcrsp,
                hdeffsp = this.hdeffsp,
                sdcrsp = this.sdcrsp,
                splittingFailureGroup = this.splittingFailureGroup != null ? (from f in this.splittingFailureGroup select (SplittingFailureGroup)f.Clone()).ToList() : null,
                verificationIsPerformed = this.verificationIsPerformed
            };
            return curData;
        }
    }

    /// <summary>
    /// Follows the same layout as ConcreteConeFailureGroup, ending in betansplit. Its values object
    /// is built by passing true to the SplittingFailureValues constructor.
    /// </summary>
    public class SplittingFailureGroup : ICloneable
    {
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

        public SplittingFailureGroup()
        {
            this.TensSplFailVal = new SplittingFailureValues(true);
            this.acn = 0;
            this.anchorId = new List<int>();
            this.gcdxp = 0;
            this.gcdxn = 0;
            this.gcdyp = 0;
            this.gcdyn = 0;
            this.enx = 0;
            this.eny = 0;
            this.nsdg = 0;
            this.vsdg = 0;
            this.betansplit = 0;
        }

        /// <summary>
        /// Unlike the cone group's Clone, this one checks TensSplFailVal for null and keeps null as
        /// null in the copy.
        /// </summary>
        public Object Clone()
        {
            var curData = new SplittingFailureGroup()
            {
                acn = this.acn,
                anchorId = this.anchorId != null ? new List<int>(this.anchorId) : null,
                betansplit = this.betansplit,
                eny = this.eny,
                enx = this.enx,
                gcdxp = this.gcdxp,
                gcdxn = this.gcdxn,
                gcdyp = this.gcdyp,
                gcdyn = this.gcdyn,
                nsdg = this.nsdg,
                TensSplFailVal = (this.TensSplFailVal != null) ? (SplittingFailureValues)this.TensSplFailVal.Clone() : null,
                vsdg = this.vsdg
            };
            return curData;
        }
    }
}
