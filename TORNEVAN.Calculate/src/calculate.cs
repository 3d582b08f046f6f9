/*
 * Checks fastening conditions for a plate on anchors, with most inputs and results kept in public
 * fields that the methods read and overwrite in turn. VerifyAdvancedSeismicSpecialConditions
 * scales characteristic resistances by alphaseis and compares them with per-anchor and per-group
 * loads in finalData. It then tests a rotation ratio built with CalculateSmax. VerifySLEsus,
 * reached through GenericGeometryCalcSus, first calls ElasticCalculationsus, which sets xg and yg,
 * then AnchorsCentroidsus, which needs them to move the moments to the anchor centroid. It then
 * loops: it keeps the part of poli where the linear field u0 + u1·(y−yg) + u2·(x−xg) is positive,
 * solves a new u with CalcDefVectorsus, and stops when GetExitConditionsus accepts the change in
 * the vector's norm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using TORNEVAN.Data;
using TORNEVAN.Project;
using Helper;

namespace TORNEVAN.Calculate
{
    [Guid("63115a18-d1db-4fe1-802d-9d976690ef98")]
    public partial class Calculate : ICloneable
    {
        /// <summary>
        /// Set inside each pass of VerifySLEsus when any vertex value is zero or more.
        /// CalcDefVectorsus takes its degenerate-section branches only while it is false.
        /// </summary>
        private bool atLeastOneCompressedVertexsus;
        private readonly bool debugMode;
        private readonly bool debugGeoMode;
        private bool atLeastOneCompressedVertex;
        /// <summary>
        /// Project settings read here: Seismic, Leverarm.Installation and PlateOptimization.Active.
        /// </summary>
        public Base localTornevanProject;
        /// <summary>
        /// Holds the per-anchor tensions and the failure groups (anchor ids, nsdg, resistances)
        /// that the seismic check reads.
        /// </summary>
        public CalcData finalData;
        /// <summary>
        /// Plate polygon with x, y, numv vertices and the omog weight. VerifySLEsus cuts it into
        /// the compressed polygon on each pass.
        /// </summary>
        polygon_section poli;
        /// <summary>
        /// Anchor coordinates x and y, count numarm and area af. The seismic check uses anchor
        /// index i directly as the id searched in the failure groups.
        /// </summary>
        armor_section arm;
        sollecitazioni_esterne sollec;
        /// <summary>
        /// Actions n, mx and my used by VerifySLEsus. When all three are zero the start vector is
        /// zero, and the general non-lever-arm branch of CalcDefVectorsus reads them directly.
        /// </summary>
        sollecitazioni_esterne sollecsus;
        public List<int> errorList;
        public List<int> warningList;
        private bool plateIsOverEdge;
        private bool plateIsRectangularAndAlignedWithAxis;
        private LoadsPOA loadsPointOfApplication;
        private polygon_section artificialPlatePoli;
        private armor_section artificialPlateArm;
        private polygon_section platePoli;
        private armor_section plateArm;
        public bool specialCaseGeo;
        public bool specialCaseGeosus;
        /// <summary>
        /// xg and yg are the reference point of the vertex field, and ElasticCalculationsus sets
        /// both to 0. xga and yga are the anchor centroid, rounded to 12 decimals.
        /// </summary>
        public double xg, yg, xga, yga;
        public int zeroVertexPolic;
        /// <summary>
        /// When true, a pass with no compressed polygon, or with no vertex at zero or above, shifts
        /// u[0] instead of solving with CalcDefVectorsus.
        /// </summary>
        private bool compressionFlag;
        public int H;
        public double dia;
        public double dist_re;
        public double dist_st;
        public double vsd1d;
        public double vsd2d;
        public double nsdd;
        public double msd1d;
        public double msd2d;
        public double mtsdd;
        /// <summary>
        /// Actions taken about xg, yg. AnchorsCentroidsus copies nsddsus and shifts the two moments
        /// into nsddasus, msd1dasus and msd2dasus.
        /// </summary>
        public double nsddsus;
        public double msd1dsus;
        public double msd2dsus;
        public double fck;
        public double fckcube;
        public double bfck;
        public double bfckcube;
        public int anchorId;
        public string anchorDim;
        public int groupoption;
        public bool undercatSeis;
        public double k1;
        public double k3;
        public double k51;
        public double d;
        public double dnom;
        /// <summary>
        /// VerifyAdvancedSeismicSpecialConditions runs its per-anchor group checks only when this
        /// equals 29, and otherwise compares the group values alone.
        /// </summary>
        public double Diviation;
        public double lf;
        public double e1;
        public double a3;
        public double df;
        public double ccrn;
        public double ccrsp;
        public double scrNp;
        public double ccrNp;
        public double scrn;
        public double scrsp;
        public double heff;
        public double hmin;
        public double nrkp;
        public double ncrkp;
        public double n0rksp_div3;
        public double n0rksp_euro;
        public double nrks;
        public double n0rkc1;
        public double m0rks;
        public double nrkks;
        public double nrkkp;
        /// <summary>
        /// Per-group resistances scaled by alphaseis. They are rebuilt in group order on each call
        /// of the seismic check, so index j matches group j of finalData.
        /// </summary>
        public List<double> nrkkpb;
        public List<double> nrkkc;
        public List<double> nrkkcsp;
        public double gammanrkc;
        public double gammacrsp;
        public double gammanrks;
        public double gammanrkp;
        public double vrks;
        public double gammavrks;
        public double gammavrkcp;
        public double gammavrkc;
        public double gammam0rks;
        /// <summary>
        /// Divisor of the 0.7-scaled resistances in the seismic special-conditions check.
        /// </summary>
        public double gamma2;
        public double gamma2_seis;
        public double gamma2drywet_seis;
        public double gamma2flooded_seis;
        public double sdcrn;
        public double cdcrn;
        public bool anchorSeisMethodB;
        public bool anchorSeisC1;
        public bool anchorSeisC2;
        public bool anchorSeisApproved;
        public double tfix;
        public double tfixmax;
        public double tfixmin;
        public double scr;
        public double ccr;
        public double smin;
        public double cmin;
        public double sccr;
        public double scmin;
        public double ccmin;
        public double cccr;
        public double nutheight;
        public double frkfi;
        public double gammaMfi;
        public double gammainst;
        public double m0rksfi;
        public double nrksfi;
        public double nrkpfi;
        public double tRkfi;
        public double vrksfi;
        public double psic3037;
        public double psic4050;
        public double psic5060;
        public double psic3037c;
        public double psic4050c;
        public double psic5060c;
        public double psic3037seis;
        public double psic4050seis;
        public double psic5060seis;
        public bool clamped;
        public bool noClampedInCompr;
        public bool clampedInCompr;
        private List<int> loadedInTensionAnchorsId;
        private List<int> loadedInShearAnchorsId;
        private List<int> loadedInCombinationAnchorsId;
        private List<Rectangle> rectanglesList;
        private List<AnchorGroup> anchorGroups;
        private List<int> ynEdgeFrontAnchors;
        private List<int> xnEdgeFrontAnchors;
        private List<int> ypEdgeFrontAnchors;
        private List<int> xpEdgeFrontAnchors;
        private List<int> ynFailureFrontAnchors;
        private List<int> xnFailureFrontAnchors;
        private List<int> ypFailureFrontAnchors;
        private List<int> xpFailureFrontAnchors;
        private List<int> savedSlottedX;
        private List<int> savedSlottedY;
        public bool methodB;
        public bool methodC;
        public bool stdGeometry;
        int loopCount;
        /// <summary>
        /// Counts the passes of the VerifySLEsus loop. It is reset at the loop's start, and more
        /// than 1000 passes stop the calculation.
        /// </summary>
        int loopCountsus;
        public double Mt;
        public double Jp;
        public bool suitableForETAG;
        public bool suitableForEurocode;
        public bool suitableForFire;
        public double nsdda;
        public double msd1da;
        public double msd2da;
        /// <summary>
        /// Values of nsddsus, msd1dsus and msd2dsus moved to the anchor centroid. CalcDefVectorsus
        /// uses them for installation types 1 and 2.
        /// </summary>
        public double nsddasus;
        public double msd1dasus;
        public double msd2dasus;
        int dxp;
        int dyp;
        int dxn;
        int dyn;
        int dc;
        double cmax;
        double cmaxxp;
        double cmaxxn;
        double cmaxyp;
        double cmaxyn;
        public double minX;
        public double maxX;
        public double minY;
        public double maxY;
        public double minTensX;
        public double maxTensX;
        public double minTensY;
        public double maxTensY;
        public double cxp, cxn, cyp, cyn, cdxp, cdxn, cdyp, cdyn, minc, ced, z, cednsdgRatio, closeDistance;
        bool singleConcreteGroup;
        /// <summary>
        /// Factor applied to every characteristic resistance in the seismic special-conditions
        /// check.
        /// </summary>
        public double alphaseis;
        public double alphagap;
        public double psisus;
        public double psi0sus;
        public double alphasus;
        public double psic;
        public double psisn, psiren, psiecn1, psiecn2, psignp,psiecn, psimn, psius;
        public double dpsihsp;
        public double n0rkp, n0rkc;
        public double nrkc, nrkpb, tRk, trkcalc, tRkucr, kucrN, kcrN;
        public bool EdgeDistanceMinimumConcreteCover;
        public double hefcalc, hdeff;
        public double gammafrk;
        public double frk, fcrk;
        public bool validprofile;
        public bool noTensionInProject;
        public bool noTensionInProjectsus;
        public bool spacingWarning;
        public bool distanceWarning;
        public bool distanceRWarning;
        public bool overhangingInsideConcrete;
        public bool overhangingWithinLimit;
        public bool plateOverhanging;
        /// <summary>
        /// Text buffer for tracing the geometry loop. It is written to geoTxtPathsus only when
        /// debugGeoMode is true.
        /// </summary>
        public string leoDebug;
        public bool realConcrete;
        public string realConcreteQuality;
        public double realFckcube;
        public double realFck;
        private bool leverarm;
        private bool shear;
        private bool eurocode;
        private const int DefaultN0rksp = 999;

        /// <summary>
        /// Returns false at the first failed condition and true when all pass. Steel and single
        /// pull-out values are multiplied by alphaseis and by 1000, group values by alphaseis only.
        /// After the resistance checks, the plate rotation ratio must reach
        /// Seismic.requiredRotation.
        /// </summary>
        public bool VerifyAdvancedSeismicSpecialConditions()
        {
            // New lists on every call, so repeated runs don't append to earlier results.
            nrkkpb = new List<double>();
            nrkkc = new List<double>();
            nrkkcsp = new List<double>();

            // Example: nrks 20 and alphaseis 0.85 give nrkks 17000.
            this.nrkks = this.nrks * this.alphaseis * 1000;
            this.nrkkp = this.nrkp * this.alphaseis * 1000;

            for (int i = 0; i < this.finalData.tensionConcreteConeFailure.concreteConeFailureGroup.Count; i++)
            {
                this.nrkkc.Add(this.finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.nrkc * this.alphaseis);
            }
            for (int i = 0; i < this.finalData.tensionCombinedFailure.combinedFailureGroup.Count; i++)
            {
                this.nrkkpb.Add(this.finalData.tensionCombinedFailure.combinedFailureGroup[i].TensCombFailVal.nrkc * this.alphaseis);
            }
            for (int i = 0; i < this.finalData.tensionsplittingFailure.splittingFailureGroup.Count; i++)
            {
                this.nrkkcsp.Add(this.finalData.tensionsplittingFailure.splittingFailureGroup[i].TensSplFailVal.nrksp * this.alphaseis);
            }

            // Both branches divide by gamma2, and the per-anchor branch also divides by each
            // anchor's tension and each group's nsdg.
            if (this.Diviation == 29)
            {
                // Each anchor index i is looked up in the combined-failure groups, then tested
                // against its group's pull-out resistance or against the single-anchor value.
                for (int i = 0; i < this.arm.numarm; i++)
                {
                    int idx = -1;

                    // The search does not break, so an anchor listed in several groups is checked
                    // against the last one.
                    for (int j = 0; j < this.finalData.tensionCombinedFailure.combinedFailureGroup.Count; j++)
                    {
                        if (this.finalData.tensionCombinedFailure.combinedFailureGroup[j].anchorId.Contains(i))
                        {
                            idx = j; // Trova il gruppo che contiene i
                        }
                    }

                    if (idx != -1)
                    {
                        // Compares the steel-to-load ratio of the anchor with the group's scaled
                        // resistance over gamma2 times the group load. Example: nrkks 17000 and
                        // load 5000 give 3.4; nrkkpb 20000, gamma2 1.2 and nsdg 8000 give
                        // 14000/9600 ≈ 1.46, so the check fails.
                        if ((this.nrkks / this.finalData.tensionLoadOnAnchor[i]) > ((0.7f * this.nrkkpb[idx]) / (this.gamma2 * this.finalData.tensionCombinedFailure.combinedFailureGroup[idx].nsdg)))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // An anchor in no group is checked against the single-anchor pull-out
                        // resistance.
                        if (this.nrkks > (0.7f * this.nrkkp) / this.gamma2)
                        {
                            return false;
                        }
                    }
                }

                // Same search over the concrete-cone groups; an anchor in no cone group uses
                // n0rkc.
                for (int i = 0; i < this.arm.numarm; i++)
                {
                    int idx = -1;

                    for (int j = 0; j < this.finalData.tensionConcreteConeFailure.concreteConeFailureGroup.Count; j++)
                    {
                        if (this.finalData.tensionConcreteConeFailure.concreteConeFailureGroup[j].anchorId.Contains(i))
                        {
                            idx = j; // Trova il gruppo che contiene i
                        }
                    }

                    if (idx != -1)
                    {
                        if ((this.nrkks / this.finalData.tensionLoadOnAnchor[i]) > ((0.7f * this.nrkkc[idx]) / (this.gamma2 * this.finalData.tensionConcreteConeFailure.concreteConeFailureGroup[idx].nsdg)))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // An anchor in no group is checked against the single-anchor cone
                        // resistance, scaled as the group values are.
                        if (this.nrkks > (0.7f * this.n0rkc * this.alphaseis) / this.gamma2)
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                // Without a per-anchor ratio, nrkks alone must stay within 0.7·resistance/gamma2
                // for every cone group and for pull-out. Example: nrkks 17000, nrkkc 30000 and
                // gamma2 1.5 give a limit of 14000, so the check fails.
                for (int i = 0; i < this.nrkkc.Count; i++)
                {
                    if (this.nrkks > 0.7f * this.nrkkc[i] / this.gamma2)
                    {
                        return false;
                    }
                }

                if (this.nrkks > 0.7f * this.nrkkp / this.gamma2)
                {
                    return false;
                }
            }



            // Multiplies strLenght by the largest anchor tension divided by af, then divides by
            // 210000. Max throws if tensionLoadOnAnchor is empty.
            double leverArm = ((double)this.localTornevanProject.Seismic.strLenght * (this.finalData.tensionLoadOnAnchor.Max() / this.arm.af) / 210000);
            double smax = this.CalculateSmax();
            // That value divided by the span from CalculateSmax must not fall below
            // requiredRotation. Example: 0.6 over 300 gives 0.002, which fails against 0.003.
            if ((leverArm / smax) < (double)this.localTornevanProject.Seismic.requiredRotation)
            {
                return false;
            }



            return true;
        }

        /// <summary>
        /// Returns the largest of four distances between opposite extremes of anchors and plate
        /// polygon. On ties the last branch returns the largest of the four. Example:
        /// deltas 5, 5, 3, 2 return 5. Throws if either coordinate list is empty, because Max and
        /// Min throw on an empty sequence.
        /// </summary>
        private double CalculateSmax()
        {
            double maxXArm = this.arm.x.Max();
            double maxYArm = this.arm.y.Max();

            double minXArm = this.arm.x.Min();
            double minYArm = this.arm.y.Min();

            double maxXPoli = this.poli.x.Max();
            double maxYPoli = this.poli.y.Max();

            double minXPoli = this.poli.x.Min();
            double minYPoli = this.poli.y.Min();

            // deltaY1 and deltaX1 pair x coordinates, and deltaY2 and deltaX2 pair y coordinates,
            // each taken between an anchor extreme and the opposite plate extreme.
            double deltaY1 = Math.Abs(maxXArm - minXPoli);
            double deltaY2 = Math.Abs(maxYArm - minYPoli);

            double deltaX1 = Math.Abs(minXArm - maxXPoli);
            double deltaX2 = Math.Abs(minYArm - maxYPoli);

            // Trova il delta massimo
            if (deltaY1 > deltaY2 && deltaY1 > deltaX1 && deltaY1 > deltaX2)
            {
                return deltaY1;
            }
            else if (deltaY2 > deltaY1 && deltaY2 > deltaX1 && deltaY2 > deltaX2)
            {
                return deltaY2;
            }
            else if (deltaX1 > deltaY1 && deltaX1 > deltaY2 && deltaX1 > deltaX2)
            {
                return deltaX1;
            }
            else
            {
                return Math.Max(Math.Max(deltaY1, deltaY2), Math.Max(deltaX1, deltaX2));
            }
        }
        /// <summary>
        /// Only forwards to VerifySLEsus.
        /// </summary>
        private bool GenericGeometryCalcSus()
        {
            return VerifySLEsus();
        }
        /// <summary>
        /// Iterates the compressed region and the deformation vector together. Returns false on a
        /// zero-area plate or a refusal from CalcDefVectorsus, and, in plate optimization, on a
        /// stalled or NaN loop. Throws on a stall outside optimization or when no shift of u[0]
        /// gives a usable polygon.
        /// </summary>
        private bool VerifySLEsus()
        {
            int i;
            // norm0 starts at 1, so the first norm1 is 1. exitNorm is recomputed on each pass
            // before the loop test.
            double norm0 = 1;
            double norm1;
            double exitNorm = 0.001f;

            geometry_section secgeoxa = new geometry_section();
            geometry_section secgeoya = new geometry_section();
            polygon_section polyca = new polygon_section();
            polyca.x = new List<double>();
            polyca.y = new List<double>();
            deform defvecx = new deform();
            // The start vector (1,0,0) gives every vertex the value 1, so the first pass keeps the
            // whole polygon as compressed and inserts no cut points.
            defvecx.u = new double[3];
            defvecx.u[0] = 1;
            defvecx.u[1] = 0;
            defvecx.u[2] = 0;

            // Zero actions start from a zero vector instead.
            if ((sollecsus.n == 0) && (sollecsus.mx == 0) && (sollecsus.my == 0))
            {
                defvecx.u[0] = 0;
                defvecx.u[1] = 0;
                defvecx.u[2] = 0;
            }

            // Must run first: it sets xg and yg, which AnchorsCentroidsus and every vertex value
            // use. A zero-area polygon ends the check with false.
            if (!ElasticCalculationsus(poli))
                return false;

            AnchorsCentroidsus();

            specialCaseGeosus = false;
            loopCountsus = 0;
            do
            {
                // Past 1000 passes, plate optimization treats the case as a failed candidate, and
                // any other run throws TimeoutException.
                if (loopCountsus > 1000)
                {
                    if (this.localTornevanProject.PlateOptimization.Active)
                    {
                        return false;
                    }
                    else
                    {
                        throw new TimeoutException("Stuck in geometry loop");
                    }
                }

                if (debugGeoMode == true)
                {
                    leoDebug = "\r\n" +
                        "ID:" + anchorId.ToString() + " Dim: " +
                        anchorDim + " D: " + d.ToString() + "\r\n";
                    leoDebug = leoDebug + "[CICLO " + loopCountsus.ToString() + "]" + "\r\n";
                }

                // values holds the field value per vertex. Its first entry is the last vertex, so
                // each vertex has its predecessor's value for the sign-change test.
                List<double> values = new List<double>();
                //Controllo, per risolvere bug 4390 punto 1
                norm1 = norm0;
                // Installation types 1 and 2 build no compressed polygon and no vertex values in
                // this pass.
                if ((localTornevanProject.Leverarm.Installation == 1) || (localTornevanProject.Leverarm.Installation == 2))
                {
                    polyca.numv = 0;
                }
                else
                {
                    if (poli.traz)
                        polyca = poli;
                    // Seed value for the last vertex, so that vertex 0 compares against it.
                    values.Add(defvecx.u[0] + ((poli.y[poli.numv - 1] - yg) * (defvecx.u[1])) + (poli.x[poli.numv - 1] - xg) * (defvecx.u[2]));
                    polyca = new polygon_section();
                    polyca.x = new List<double>();
                    polyca.y = new List<double>();
                    polyca.numv = polyca.x.Count;
                    polyca.omog = poli.omog;
                    // Walks the edges prev→i. A sign change or a zero adds the interpolated point
                    // where the field is zero, and a positive vertex is kept. Example: value −2 at
                    // x 0 and 2 at x 10 gives x = 10 − 2·10/4 = 5.
                    for (i = 0; i <= poli.numv - 1; i++)
                    {
                        int prev = i - 1;
                        if (i == 0)
                        {
                            prev = poli.numv - 1;
                        }

                        values.Add(defvecx.u[0] + ((poli.y[i] - yg) * (defvecx.u[1])) + (poli.x[i] - xg) * (defvecx.u[2]));
                        if (values[values.Count - 2] * values[values.Count - 1] <= 0)
                        {
                            polyca.x.Insert(polyca.numv, poli.x[i] - values[values.Count - 1] * (poli.x[i] - poli.x[prev]) / (values[values.Count - 1] - values[values.Count - 2]));
                            polyca.y.Insert(polyca.numv, poli.y[i] - values[values.Count - 1] * (poli.y[i] - poli.y[prev]) / (values[values.Count - 1] - values[values.Count - 2]));
                            polyca.numv = polyca.numv + 1;
                        }
                        if (values[values.Count - 1] > 0)
                        {
                            polyca.x.Insert(polyca.numv, poli.x[i]);
                            polyca.y.Insert(polyca.numv, poli.y[i]);
                            polyca.numv = polyca.numv + 1;
                        }
                    }
                }

                //Inserito il controllo su atLeastOneCompressedVertex per risolvere bug 5057
                atLeastOneCompressedVertexsus = false;
                // Drops the final entry, which repeats the seed for the last vertex, leaving one
                // value per vertex.
                if (values.Count > 0)
                    values.RemoveAt(values.Count - 1);
                // Zero counts as compressed here, while the polygon build keeps only vertices
                // above zero.
                for (int k = 0; k < values.Count; k++)
                {
                    if (values[k] >= 0)
                    {
                        atLeastOneCompressedVertexsus = true;
                        break;
                    }
                }

                if (debugGeoMode == true)
                {
                    leoDebug = leoDebug + "Vertici polic = " + polyca.numv.ToString() + "\r\n";
                    for (int h = 0; h < values.Count; h++)
                    {
                        leoDebug = leoDebug + "[" + h.ToString() + "] = " + values[h].ToString() + "\r\n";
                    }
                }
                bool skipToHere = false;
                // Taken when the cut left no polygon or every vertex is below zero. The pass then
                // shifts u[0] and skips the solve.
                if (compressionFlag)
                {
                    if ((polyca.numv == 0) ||
                        (!atLeastOneCompressedVertexsus))
                    {
                        bool dupValues = false;
                        polyca = new polygon_section();
                        polyca.x = new List<double>();
                        polyca.y = new List<double>();
                        polyca.numv = polyca.x.Count;
                        polyca.omog = poli.omog;
                        int index = -1;

                        if (debugGeoMode == true)
                        {
                            leoDebug += "***sono dentro al codice modificato dove aggiusto solo il vettore di deformazione [0]***" + "\r\n";
                        }

                        // The step comes from the largest vertex value and the smaller nonzero gap
                        // to its cyclic neighbours, divided by 1000. Example: values −5, −3, −4,
                        // −6 pick −3 at index 1, with gaps −2 and −1, so delta is 0.001.
                        index = values.IndexOf(values.Max());
                        double deltaMin;
                        if (index == 0)
                        {
                            deltaMin = values[values.Count - 1] - values[index];
                        }
                        else
                        {
                            // index is at least 1 here, so the modulo leaves index − 1 unchanged.
                            deltaMin = values[(index - 1) % values.Count] - values[index];
                        }
                        double deltaPlus = values[(index + 1) % values.Count] - values[index];
                        double delta;
                        double delta2;
                        if (Math.Abs(deltaMin) < Math.Abs(deltaPlus))
                        {
                            delta = Math.Abs(deltaMin);
                            delta2 = Math.Abs(deltaPlus);
                        }
                        else
                        {
                            delta = Math.Abs(deltaPlus);
                            delta2 = Math.Abs(deltaMin);
                        }
                        // Falls back to the larger gap, then to |max| itself, so delta is zero
                        // only when all of these are zero.
                        if (delta == 0)
                        {
                            delta = delta2;
                        }
                        if (delta == 0)
                        {
                            delta = Math.Abs(values[index]);
                        }
                        delta /= 1000;
                        var def00 = defvecx.u[0];


                        bool success = false;
                        // Up to 101 tries, each starting from the saved u[0] plus delta plus
                        // |max|. In the example above, vertex 1 rises to 0.001. delta grows
                        // tenfold after each failed try.
                        for (int i12 = 0; i12 <= 100; i12++) // massimo numero di tentativi
                        {
                            defvecx.u[0] += delta + Math.Abs(values[index]);

                            var values2 = new List<double>();
                            bool positive = false;
                            // Evaluates the shifted field at every vertex, looking for a value
                            // above zero.
                            for (i = 0; i <= poli.numv - 1; i++)
                            {

                                    values2.Add(defvecx.u[0] + ((poli.y[i] - yg) * (defvecx.u[1])) + (poli.x[i] - xg) * (defvecx.u[2]));
                                    if (values2[i] > 0)
                                    {
                                        positive = true;
                                    }
                            }
                            // A try counts only if some vertex is above zero and the rebuilt
                            // polygon has no repeated point once rounded to 5 decimals.
                            if (positive)
                            {
                                var registry = new List<Tuple<double, double>>();
                                for (i = 0; i <= poli.numv - 1; i++)
                                {
                                    int prev = i - 1;
                                    if (i == 0)
                                    {
                                        prev = poli.numv - 1;
                                    }
                                    values.Add(defvecx.u[0] + ((poli.y[i] - yg) * (defvecx.u[1])) + (poli.x[i] - xg) * (defvecx.u[2]));
                                    if (values[values.Count - 2] * values[values.Count - 1] <= 0)
                                    {
                                        polyca.x.Insert(polyca.numv, poli.x[i] - values[values.Count - 1] * (poli.x[i] - poli.x[prev]) / (values[values.Count - 1] - values[values.Count - 2]));
                                        polyca.y.Insert(polyca.numv, poli.y[i] - values[values.Count - 1] * (poli.y[i] - poli.y[prev]) / (values[values.Count - 1] - values[values.Count - 2]));
                                        registry.Add(new Tuple<double, double>(Math.Round(polyca.x[polyca.numv], 5), Math.Round(polyca.y[polyca.numv], 5)));
                                        polyca.numv = polyca.numv + 1;
                                    }
                                    if (values[values.Count - 1] > 0)
                                    {
                                        polyca.x.Insert(polyca.numv, poli.x[i]);
                                        polyca.y.Insert(polyca.numv, poli.y[i]);
                                        registry.Add(new Tuple<double, double>(Math.Round(polyca.x[polyca.numv], 5), Math.Round(polyca.y[polyca.numv], 5)));
                                        polyca.numv = polyca.numv + 1;
                                    }
                                }
                                // Check for duplicate values
                                dupValues = false;
                                // HashSet.Add returns false for a tuple already present, because
                                // Tuple compares its items by value.
                                var uniques = new HashSet<Tuple<double, double>>();
                                foreach (var tuple in registry)
                                {
                                    if (!uniques.Add(tuple))
                                    {
                                        dupValues = true;
                                    }
                                }
                                if (!dupValues)
                                {
                                        success = true;
                                        break;
                                    
                                }
                            }
                            delta *= 10;
                            // Restores u[0] only after a failed try; on success the loop breaks
                            // first and keeps the shifted value.
                            defvecx.u[0] = def00; // Reset for the next iteration
                        }

                        if (!success)
                        {
                            throw new Exception("mindelta not found after max iteration, can't continue with calc");
                        }

                        // The extra 1000 makes the change from norm1 large, so the convergence
                        // test asks for another pass unless the exit tolerance is higher still.
                        // skipToHere then skips the solve and the norm update below.
                        norm0 = Math.Sqrt(Math.Pow(defvecx.u[0], 2) + Math.Pow(defvecx.u[1], 2) + Math.Pow(defvecx.u[2], 2)) + 1000;
                        skipToHere = true;
                    }
                }
                if (!skipToHere)
                {
                    // Geometry of the cut polygon is taken twice, with the flag true for secgeoya
                    // and false for secgeoxa. CalcDefVectorsus receives secgeoxa as geo and
                    // secgeoya as geoA.
                    secgeoya = Calc_geometric_characteristicssus(polyca, true);
                    secgeoxa = Calc_geometric_characteristicssus(polyca, false);
                    if (!CalcDefVectorsus(secgeoxa, secgeoya, defvecx))
                        return false;
                }

                if (debugGeoMode == true)
                {

                    leoDebug += "\r\n" + "Vettore di deformazione:" + "\r\n";
                    leoDebug = leoDebug + "[0] " + defvecx.u[0].ToString() + "\r\n";
                    leoDebug = leoDebug + "[1] " + defvecx.u[1].ToString() + "\r\n";
                    leoDebug = leoDebug + "[2] " + defvecx.u[2].ToString() + "\r\n" + "\r\n";
                }

                // Counted before the exit test, so the first test sees 1 and GetExitConditionsus
                // returns double.MinValue, which any non-NaN change exceeds. At least two passes
                // therefore run.
                loopCountsus++;
                if (!skipToHere)
                    norm0 = Math.Sqrt(Math.Pow(defvecx.u[0], 2) + Math.Pow(defvecx.u[1], 2) + Math.Pow(defvecx.u[2], 2));

                // During plate optimization a NaN norm ends the check with false.
                if (this.localTornevanProject.PlateOptimization.Active)
                {
                    if (double.IsNaN(norm0) || double.IsNaN(norm1))
                    {
                        return false;
                    }
                }

                // Argument order does not matter, because only the smaller of the two norms is
                // used.
                exitNorm = GetExitConditionsus(norm1, norm0, loopCountsus);

                if (debugGeoMode == true)
                {
                    leoDebug = leoDebug + "|norma1-norma0| = " + Math.Abs((norm0 - norm1)).ToString() + " <= " + exitNorm.ToString() + "\r\n" + "\r\n";
                    File.AppendAllText(this.geoTxtPathsus, this.leoDebug);
                }
            }
            while (Math.Abs((norm0 - norm1)) > exitNorm);
            //Calcolo lo sforzo reale
            SectionsTensionssus(defvecx);

            if (debugGeoMode == true)
            {
                leoDebug = "";
                for (i = 0; i < finalData.tensionLoadOnAnchor.Count; i++)
                {
                    leoDebug = leoDebug + "Tension on anchor [" + i.ToString() + "] = " + finalData.tensionLoadOnAnchor[i].ToString() + "\r\n";
                }
                leoDebug += "********************************************************************************";
                File.AppendAllText(this.geoTxtPathsus, this.leoDebug);
            }
            return true;
        }
        /// <summary>
        /// The tolerance grows with the pass count and with the size of the norms. A base of 100
        /// (up to pass 20), 1000 (to 30), 10000 (to 35), 100000 (to 40) or 10000000 is multiplied
        /// by 10 until it exceeds the smaller norm, then returned divided by 1e6. Example: pass 5
        /// with norms 2.9 and 3.2 returns 0.0001; pass 5 with smaller norm 5000 returns 0.01.
        /// </summary>
        private double GetExitConditionsus(double n0, double n1, int loopCount)
        {
            int i = 0;
            if (loopCount == 1)
            {
                return double.MinValue;
            }
            double min;
            int val;

            if (loopCount <= 20)
            {
                val = 100;
            }
            else if (loopCount > 20 && loopCount <= 30)
            {
                val = 1000;
            }
            else if (loopCount > 30 && loopCount <= 35)
            {
                val = 10000;
            }
            else if (loopCount > 35 && loopCount <= 40)
            {
                val = 100000;
            }
            else
            {
                val = 10000000;
            }
            if (n0 < n1)
            {
                min = n0;
            }
            else
            {
                min = n1;
            }

            if (debugGeoMode == true)
            {
                leoDebug = leoDebug + "Norma minore: " + min.ToString() + "\n\r";
            }
            // At most 1001 rounds run before the exception.
            do
            {
                i++;
                if (min - val < 0)
                {
                    return (val / 1e6);
                }
                val *= 10;
            }
            while (i <= 1000);
            throw new Exception("Exit condition not met, can't continue with calc");
        }
        /// <summary>
        /// Solves u[0], u[1] and u[2] of the field u0 + u1·(y−yg) + u2·(x−xg) from the normal force
        /// and two moments, using area, first moments scx and scy, and second moments ix, iy and
        /// ixy. Installation types 1 and 2 use geoA with the anchor-centroid actions; other types
        /// use geo with nsddsus, msd1dsus and msd2dsus, or with sollecsus. The degenerate branches,
        /// chosen from geoA, apply only while atLeastOneCompressedVertexsus is false.
        /// </summary>
        private bool CalcDefVectorsus(geometry_section geo, geometry_section geoA, deform def)
        {
            // div and divA are the determinants area·ix − scx² used by the general branches.
            double div = geo.ix * geo.area - Math.Pow(geo.scx, 2);
            double divA = geoA.ix * geoA.area - Math.Pow(geoA.scx, 2);
            // ix zero with iy nonzero: only u[2] and u[0] are solved, so a nonzero msd1dasus
            // cannot be carried and returns false.
            if ((geoA.ix == 0) && (geoA.iy != 0) && (!atLeastOneCompressedVertexsus))
            {
                if ((localTornevanProject.Leverarm.Installation == 1) || (localTornevanProject.Leverarm.Installation == 2))
                {
                    if (msd1dasus != 0)
                    {
                        return false;
                    }

                    def.u[2] = (msd2dasus - geoA.scy * nsddasus / geoA.area) / (geoA.iy - Math.Pow(geoA.scy, 2) / geoA.area);
                    def.u[1] = 0;
                    def.u[0] = (nsddasus - geoA.scy * def.u[2]) / geoA.area;
                }
                else
                {
                    def.u[2] = (msd2dsus - geo.scy * nsddsus / geo.area) / (geo.iy - Math.Pow(geo.scy, 2) / geo.area);
                    def.u[1] = 0;
                    def.u[0] = (nsddsus - geo.scy * def.u[2]) / geo.area;
                }
            }
            else
                if ((geoA.ix != 0) && (geoA.iy == 0) && (!atLeastOneCompressedVertexsus))
                {
                    if ((localTornevanProject.Leverarm.Installation == 1) || (localTornevanProject.Leverarm.Installation == 2))
                    {
                        if (msd2dasus != 0)
                        {
                            return false;
                        }

                        def.u[2] = 0;
                        def.u[1] = (msd1dasus - geoA.scx * nsddasus / geoA.area) / (geoA.ix - Math.Pow(geoA.scx, 2) / geoA.area);
                        def.u[0] = (nsddasus - geoA.scx * def.u[1]) / geoA.area;
                    }
                    else
                    {
                        def.u[2] = 0;
                        def.u[1] = (msd1dsus - geo.scx * nsddsus / geo.area) / (geo.ix - Math.Pow(geo.scx, 2) / geo.area);
                        def.u[0] = (nsddsus - geo.scx * def.u[1]) / geo.area;
                    }
                }
                else
                    if ((geoA.ix == 0) && (geoA.iy == 0) && (!atLeastOneCompressedVertexsus))
                    {
                        if ((localTornevanProject.Leverarm.Installation == 1) || (localTornevanProject.Leverarm.Installation == 2))
                        {
                            if ((msd1dasus != 0) || (msd2dasus != 0))
                            {
                                return false;
                            }

                            def.u[2] = 0;
                            def.u[1] = 0;
                            def.u[0] = nsddasus / geoA.area;
                        }
                        else
                        {
                            def.u[2] = 0;
                            def.u[1] = 0;
                            def.u[0] = nsddsus / geo.area;
                        }
                    }
                    else
                        if ((geoA.ix != 0) && (geoA.iy != 0) && CompareCloseNumberssus(Math.Pow(geoA.ixy, 2), geoA.ix * geoA.iy, 0.1f)
                            && (!atLeastOneCompressedVertexsus))
                        {
                            if ((localTornevanProject.Leverarm.Installation == 1) || (localTornevanProject.Leverarm.Installation == 2))
                            {
                                if (msd2dasus != 0)
                                {
                                    // Exact double comparison of the two ratios. msd2dasus zero
                                    // with msd1dasus nonzero also returns false.
                                    if (msd1dasus / msd2dasus != geoA.ixy / geoA.iy)
                                    {
                                        return false;
                                    }
                                }
                                else
                                    if ((msd2dasus == 0) && msd1dasus != 0)
                                    {
                                        return false;
                                    }

                                def.u[2] = (msd1dasus - nsddasus * geoA.scx / geoA.area) /
                                    ((geoA.ixy / geoA.iy * geoA.ix) + geoA.ixy - geoA.scx * geoA.scx * geoA.ixy / geoA.iy / geoA.area -
                                    geoA.scx * geoA.scy / geoA.area);
                                def.u[1] = geoA.ixy / geoA.iy * def.u[2];
                                def.u[0] = (nsddasus - geoA.ixy / geoA.iy * geoA.scx * def.u[2] - geoA.scy * def.u[2]) / geoA.area;
                            }
                            else
                            {
                                def.u[2] = (msd1dsus - nsddsus * geo.scx / geo.area) /
                                    ((geo.ixy / geo.iy * geo.ix) + geo.ixy - geo.scx * geo.scx * geo.ixy / geo.iy / geo.area - geo.scx * geo.scy / geo.area);
                                def.u[1] = geo.ixy / geo.iy * def.u[2];
                                def.u[0] = (nsddsus - geo.ixy / geo.iy * geo.scx * def.u[2] - geo.scy * def.u[2]) / geo.area;
                            }
                        }
                        else
                            if ((localTornevanProject.Leverarm.Installation == 1) || (localTornevanProject.Leverarm.Installation == 2))
                            {
                                def.u[2] = ((msd2dasus * geoA.area - nsddasus * geoA.scy) * divA -
                                    (msd1dasus * geoA.area - nsddasus * geoA.scx) * (geoA.ixy * geoA.area - geoA.scy * geoA.scx)) /
                                        ((geoA.iy * geoA.area - geoA.scy * geoA.scy) * divA - Math.Pow(geoA.ixy * geoA.area - geoA.scy * geoA.scx, 2));
                                def.u[1] = (msd1dasus * geoA.area - nsddasus * geoA.scx -
                                    (((geoA.ixy * geoA.area) - geoA.scx * geoA.scy) * def.u[2])) / divA;
                                def.u[0] = nsddasus / geoA.area - def.u[1] * geoA.scx / geoA.area - def.u[2] * geoA.scy / geoA.area;
                            }
                            else
                            {
                                // The general case for other installation types reads n, mx and my
                                // from sollecsus.
                                def.u[2] = ((sollecsus.my * geo.area - sollecsus.n * geo.scy) * div
                                    - (sollecsus.mx * geo.area - sollecsus.n * geo.scx) * (geo.ixy * geo.area - geo.scy * geo.scx)) /
                                        ((geo.iy * geo.area - geo.scy * geo.scy) * div - Math.Pow(geo.ixy * geo.area - geo.scy * geo.scx, 2));
                                def.u[1] = (sollecsus.mx * geo.area - sollecsus.n * geo.scx - (((geo.ixy * geo.area) - geo.scx * geo.scy) * def.u[2])) / div;
                                def.u[0] = sollecsus.n / geo.area - def.u[1] * geo.scx / geo.area - def.u[2] * geo.scy / geo.area;
                            }

            return true;
        }
        /// <summary>
        /// Sums per-edge terms around the closed polygon, linking the last vertex back to the
        /// first, to get the area and first moments weighted by omog. It truncates dx, dy and each
        /// running sum with TruncateTosignificantDigitssus. Returns true when the area is nonzero,
        /// and then sets xg and yg to 0.
        /// </summary>
        private bool ElasticCalculationsus(polygon_section inputPoligon)
        {
            int i, inext;
            double dx, dy, xi, yi;
            geometry_section pg = new geometry_section();
            pg.area = pg.scx = pg.scy = pg.ix = pg.iy = pg.ixy = 0;
            for (i = 0; i <= inputPoligon.numv - 1; i++)
            {
                if (i == inputPoligon.numv - 1)
                {
                    inext = 0;
                }
                else
                {
                    inext = i + 1;
                }
                dx = inputPoligon.x[inext] - inputPoligon.x[i];
                dy = inputPoligon.y[inext] - inputPoligon.y[i];
                yi = inputPoligon.y[i];
                xi = inputPoligon.x[i];
                dx = TruncateTosignificantDigitssus(dx, significantDigitssus);
                dy = TruncateTosignificantDigitssus(dy, significantDigitssus);

                // The sign follows vertex order. A unit square listed counterclockwise from (0,0)
                // gives area −omog, since only its top edge adds −1.
                pg.area += inputPoligon.omog * dx * (yi + dy / 2);
                pg.scx += inputPoligon.omog * dx / 2 * (yi * yi + dy * dy / 3 + dy * yi);
                pg.scy -= inputPoligon.omog * dy / 2 * (xi * xi + dx * dx / 3 + dx * xi);

                pg.area = TruncateTosignificantDigitssus(pg.area, significantDigitssus);
                pg.scx = TruncateTosignificantDigitssus(pg.scx, significantDigitssus);
                pg.scy = TruncateTosignificantDigitssus(pg.scy, significantDigitssus);
            }
            // A zero sum ends VerifySLEsus with false.
            if (pg.area != 0)
            {
                xg = 0;
                yg = 0;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Averages the anchor coordinates into xga and yga and moves the moments from (xg, yg) to
        /// that point. It needs xg and yg already set and numarm above zero.
        /// </summary>
        private void AnchorsCentroidsus()
        {
            int i;
            double xgM, ygM;
            xgM = ygM = 0;

            for (i = 0; i <= arm.numarm - 1; i++)
            {
                xgM += arm.x[i];
                ygM += arm.y[i];
            }
            xgM /= arm.numarm;
            ygM /= arm.numarm;
            xga = Math.Round(xgM, 12);
            yga = Math.Round(ygM, 12);

            nsddasus = nsddsus;
            // Example: nsddsus 10, yg 0 and yga 50 make msd1dasus 500 lower than msd1dsus.
            msd1dasus = msd1dsus + nsddsus * (yg - yga);
            msd2dasus = msd2dsus + nsddsus * (xg - xga);
        }
    }
}
