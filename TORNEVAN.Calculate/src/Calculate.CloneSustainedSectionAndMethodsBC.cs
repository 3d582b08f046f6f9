/*
 * Works out the section properties and per-anchor loads for the sustained-load case, then checks
 * the anchors under two alternative verification routes and detects a base plate that reaches past
 * the concrete edges. Calc_geometric_characteristicssus builds the section geometry and
 * SectionsTensionssus turns a deformation plane into vertex stresses and anchor tensions, which
 * are appended to finalData. MethodBC first builds the combined anchor loads and then runs either
 * the method B path (group cone values, then per-anchor factors) or the method C path. Clone
 * copies every field into a new instance, copying lists and cloning nested objects.
 * CalculateOverhanging derives edge lines from anchor positions and decides whether an artificial
 * plate layout is returned.
 */
using TORNEVAN.Data;
using TORNEVAN.Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TORNEVAN.Calculate
{
    public partial class Calculate : ICloneable
    {
        #region Private Methods
        /// <summary>
        /// Sums area, static moments, second moments and product of inertia, then the principal
        /// angle and principal moments, all truncated through TruncateTosignificantDigitssus. When
        /// lever-arm installation 1 or 2 is set, or forzato is true, only the anchors count,
        /// measured from xga/yga; otherwise the polygon edges plus the anchors count, measured from
        /// xg/yg. specialCaseGeo is set true only on the unforced lever-arm path and false on the
        /// polygon path, so a forced call leaves it unchanged.
        /// </summary>
        private geometry_section Calc_geometric_characteristicssus(polygon_section inputPoligon, bool forzato)
        {
            int i;
            int j;
            double planimetricElement;
            double d;
            double j1;
            double k;
            geometry_section retVal = new geometry_section();
            retVal.area = 0;
            retVal.scx = 0;
            retVal.scy = 0;
            retVal.ix = 0;
            retVal.iy = 0;
            retVal.ixy = 0;

            #region Leverarm
            // The single bar makes both sides evaluate, so forzato is read even when the
            // installation test already holds.
            if ((localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2) | forzato)
            {
                for (i = 0; i <= arm.numarm - 1; i++)
                {
                    // The anchor area af is shared by every anchor, so with af equal to zero the
                    // whole loop adds nothing and the anchors drop out of the section.
                    if (arm.af != 0)
                    {
                        retVal.area = retVal.area + arm.omogarm * arm.af;
                        retVal.scx = retVal.scx + (arm.omogarm * arm.af * (arm.y[i] - yga));
                        retVal.scy = retVal.scy + arm.omogarm * arm.af * (arm.x[i] - xga);
                        retVal.ix = retVal.ix + arm.omogarm * arm.af * (Math.Pow(arm.y[i] - yga, 2));
                        retVal.iy = retVal.iy + arm.omogarm * arm.af * (Math.Pow(arm.x[i] - xga, 2));
                        retVal.ixy = retVal.ixy + arm.omogarm * arm.af * (arm.x[i] - xga) * (arm.y[i] - yga);
                    }
                }
                if (!forzato)
                {
                    specialCaseGeo = true;
                }
            }
            #endregion 

            #region No Leverarm
            else
            {
                // Each vertex i is paired with the next one, and the last vertex wraps to vertex 0
                // so the polygon is closed without repeating the first point.
                for (i = 0; i <= inputPoligon.numv - 1; i++)
                {
                    if (i == inputPoligon.numv - 1)
                    {
                        j = 0;
                    }
                    else
                    {
                        j = i + 1;
                    }
                    planimetricElement = inputPoligon.x[j] - inputPoligon.x[i];
                    d = inputPoligon.y[j] - inputPoligon.y[i];
                    j1 = inputPoligon.y[i] - yg;
                    k = inputPoligon.x[i] - xg;
                    // Exact line integrals along each straight edge; the sign of every total
                    // follows the vertex order and the sign of omog. For the unit square
                    // (0,0),(1,0),(1,1),(0,1) with yg=0 and omog=1, only the top edge contributes,
                    // -1*(1+0/2), so the area comes out as -1.
                    retVal.area = retVal.area + inputPoligon.omog * planimetricElement * (j1 + d / 2);
                    retVal.scx = retVal.scx + inputPoligon.omog * (planimetricElement / 2) * (j1 * j1 + (d * d) / 3 + d * j1);
                    retVal.scy = retVal.scy - inputPoligon.omog * (d / 2) * (k * k + (planimetricElement * planimetricElement) / 3 + planimetricElement * k);
                    retVal.ix = retVal.ix + inputPoligon.omog * (planimetricElement / 3) * (Math.Pow(j1, 3) + j1 * (d * d) + 3 * j1 * j1 * d / 2 + Math.Pow(d, 3) / 4);
                    retVal.iy = retVal.iy - inputPoligon.omog * (d / 3) * (Math.Pow(k, 3) + k * (planimetricElement * planimetricElement) + 3 * (k * k) * planimetricElement / 2 + Math.Pow(planimetricElement, 3) / 4);
                    retVal.ixy = retVal.ixy + inputPoligon.omog * planimetricElement * (k / 2 * (j1 * j1 + d * d / 3 + d * j1) + planimetricElement / 2 * (j1 * j1 / 2 + d * d / 4 + 2 * d * j1 / 3));
                }
                // The anchors are added as point areas weighted by omogarm on top of the polygon,
                // using the same xg/yg origin as the polygon terms.
                for (i = 0; i <= arm.numarm - 1; i++)
                {
                    if (arm.af != 0)
                    {
                        retVal.area = retVal.area + arm.omogarm * arm.af;
                        retVal.scx = retVal.scx + arm.omogarm * arm.af * (arm.y[i] - yg);
                        retVal.scy = retVal.scy + arm.omogarm * arm.af * (arm.x[i] - xg);
                        retVal.ix = retVal.ix + arm.omogarm * arm.af * (Math.Pow(arm.y[i] - yg, 2));
                        retVal.iy = retVal.iy + arm.omogarm * arm.af * (Math.Pow(arm.x[i] - xg, 2));
                        retVal.ixy = retVal.ixy + arm.omogarm * arm.af * (arm.x[i] - xg) * (arm.y[i] - yg);
                    }
                }
                specialCaseGeo = false;
            }
            #endregion

            retVal.area = TruncateTosignificantDigitssus(retVal.area, significantDigitssus);
            retVal.scx = TruncateTosignificantDigitssus(retVal.scx, significantDigitssus);
            retVal.scy = TruncateTosignificantDigitssus(retVal.scy, significantDigitssus);
            retVal.ix = TruncateTosignificantDigitssus(retVal.ix, significantDigitssus);
            retVal.iy = TruncateTosignificantDigitssus(retVal.iy, significantDigitssus);
            retVal.ixy = TruncateTosignificantDigitssus(retVal.ixy, significantDigitssus);

            // The principal angle is half of atan(-2*ixy/(ix-iy)); when ix equals iy the division
            // is skipped and the angle is taken as 0.
            if (retVal.ix - retVal.iy != 0)
            {
                retVal.alfa = Math.Atan(-2 * retVal.ixy / (retVal.ix - retVal.iy)) / 2;
            }
            else
            {
                retVal.alfa = 0;
            }

            // Atan only covers -pi/2 to pi/2, so a quarter turn is added when iy is the larger
            // moment; the float cast lowers the precision of that added value.
            if (retVal.ix < retVal.iy)
            {
                retVal.alfa = retVal.alfa + (float)(Math.PI / 2);
            }
            // Principal moments are the centre of Mohr's circle plus and minus its radius, so ia
            // is never below ib. For ix=4, iy=2 and ixy=0: centre 3, radius 1, so ia=4 and ib=2.
            retVal.ia = (retVal.ix + retVal.iy) / 2 + Math.Sqrt(Math.Pow(retVal.ix - retVal.iy, 2) + 4 * Math.Pow(retVal.ixy, 2)) / 2;
            retVal.ib = (retVal.ix + retVal.iy) / 2 - Math.Sqrt(Math.Pow(retVal.ix - retVal.iy, 2) + 4 * Math.Pow(retVal.ixy, 2)) / 2;
            retVal.ia = TruncateTosignificantDigitssus(retVal.ia, significantDigitssus);
            retVal.ib = TruncateTosignificantDigitssus(retVal.ib, significantDigitssus);
            return retVal;
        }
        /// <summary>
        /// Evaluates the linear field u0 + u1*(y - yg) + u2*(x - xg) given by def at each plate
        /// vertex and each anchor, and appends the results to finalData lists. Nothing is cleared
        /// first, so each call adds more entries and adds to ngsdsustot.
        /// </summary>
        private void SectionsTensionssus(deform def)
        {
            int i;
            double loadOnPoliVertex;
            // The absolute value keeps the vertex values from flipping sign with a negative
            // polygon omog, unlike the anchor values, which use omogarm as given.
            double plateOmog = Math.Abs(poli.omog);
            for (i = 0; i <= poli.numv - 1; i++)
            {
                loadOnPoliVertex = plateOmog * (def.u[0] + def.u[1] * (poli.y[i] - yg) + def.u[2] * (poli.x[i] - xg));
                // Negative vertex values are dropped unless poli.traz is set, so positions in
                // loadOnPoliVertexsus do not have to match vertex indices. A NaN value passes this
                // test, because NaN < 0 is false.
                if (!(loadOnPoliVertex < 0) | poli.traz)
                {
                    finalData.loadOnPoliVertexsus.Add(loadOnPoliVertex);
                }
            }
            for (i = 0; i <= arm.numarm - 1; i++)
            {
                double ngdssSingleAnchor;
                // The anchors are measured from the same origin used for them in
                // Calc_geometric_characteristicssus: xga/yga for lever-arm installation 1 or 2,
                // otherwise xg/yg.
                if (localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2)
                {
                    ngdssSingleAnchor = arm.omogarm * (def.u[0] + def.u[1] * (arm.y[i] - yga) + def.u[2] * (arm.x[i] - xga));
                }
                else
                {
                    ngdssSingleAnchor = arm.omogarm * (def.u[0] + def.u[1] * (arm.y[i] - yg) + def.u[2] * (arm.x[i] - xg));
                }

                // A negative value is turned into a positive tension force by multiplying by -af;
                // a positive value becomes 0, so only tension is kept. For omogarm*field = -2 and
                // af = 50, the anchor tension is 100.
                if (ngdssSingleAnchor < 0)
                {
                    ngdssSingleAnchor = -arm.af * ngdssSingleAnchor;
                }
                else if (ngdssSingleAnchor > 0)
                {
                    ngdssSingleAnchor = 0;
                }
                // NaN or infinite results are stored as 0, so they cannot spread into ngsdsustot.
                if (double.IsNaN(ngdssSingleAnchor) || double.IsInfinity(ngdssSingleAnchor))
                {
                    ngdssSingleAnchor = 0;
                }
                finalData.tensionLoadOnAnchorsus.Add(ngdssSingleAnchor);
                finalData.ngsdsustot += ngdssSingleAnchor;
            }
        }

        /// <summary>
        /// Scales the value by ten times digits, drops the fractional part toward zero and divides
        /// by the same factor. Negative values therefore move up toward zero, not down.
        /// </summary>
        private double TruncateTosignificantDigitssus(double d, int digits)
        {
            return Math.Truncate(d * 10 * digits) / (10 * digits); ;
        }
        /// <summary>
        /// Tells whether the smaller number lies within maxVariance percent of the larger one. For
        /// 100 and 95 with maxVariance 10, the band is 90 to 110, so the result is true; with
        /// maxVariance 4 the band is 96 to 104 and the result is false. The band is taken around
        /// the larger value, so for negative inputs its limits swap, and min can fall outside it.
        /// </summary>
        private bool CompareCloseNumberssus(double num1, double num2, double maxVariance)
        {
            maxVariance = maxVariance / 100;
            double max, min, maxRange;
            if (num1 > num2)
            {
                max = num1;
                min = num2;
            }
            else
            {
                max = num2;
                min = num1;
            }
            maxRange = max + max * maxVariance;
            double minRange = max - max * maxVariance;
            if (minRange <= min & maxRange >= min)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds a new Calculate with every field assigned in one initializer. Lists of int and
        /// double are copied into new lists, and anchorGroups, rectanglesList, finalData and
        /// localTornevanProject are cloned element by element or whole, with null kept as null.
        /// arm, plateArm, artificialPlateArm, poli, platePoli, artificialPlatePoli, sollec and
        /// sollecsus are cloned without a null check, so all of them must be set before Clone is
        /// called, or it throws NullReferenceException.
        /// </summary>
        public object Clone()
        {
            return new Calculate
            {
                a3 = this.a3,
                alphagap = this.alphagap,
                alphaseis = this.alphaseis,
                alphasus = this.alphasus,
                anchorDim = this.anchorDim,
                anchorGroups = this.anchorGroups?.Select(a => (AnchorGroup)a.Clone()).ToList(),
                anchorId = this.anchorId,
                anchorSeisApproved = this.anchorSeisApproved,
                anchorSeisC1 = this.anchorSeisC1,
                anchorSeisC2 = this.anchorSeisC2,
                anchorSeisMethodB = this.anchorSeisMethodB,
                arm = this.arm.Clone(),
                plateArm = this.plateArm.Clone(),
                artificialPlateArm = this.artificialPlateArm.Clone(),
                atLeastOneCompressedVertex = this.atLeastOneCompressedVertex,
                atLeastOneCompressedVertexsus = this.atLeastOneCompressedVertexsus,
                bfck = this.bfck,
                bfckcube = this.bfckcube,
                calcLogPath = this.calcLogPath,
                cccr = this.cccr,
                ccmin = this.ccmin,
                ccr = this.ccr,
                ccrn = this.ccrn,
                ccrNp = this.ccrNp,
                ccrsp = this.ccrsp,
                cdcrn = this.cdcrn,
                cdxn = this.cdxn,
                cdxp = this.cdxp,
                cdyn = this.cdyn,
                cdyp = this.cdyp,
                ced = this.ced,
                cednsdgRatio = this.cednsdgRatio,
                clamped = this.clamped,
                clampedInCompr = this.clampedInCompr,
                closeDistance = this.closeDistance,
                cmax = this.cmax,
                cmaxxn = this.cmaxxn,
                cmaxxp = this.cmaxxp,
                cmaxyn = this.cmaxyn,
                cmaxyp = this.cmaxyp,
                cmin = this.cmin,
                compressionFlag = this.compressionFlag,
                content = this.content,
                cxn = this.cxn,
                cxp = this.cxp,
                cyn = this.cyn,
                cyp = this.cyp,
                d = this.d,
                dc = this.dc,
                df = this.df,
                dia = this.dia,
                distanceRWarning = this.distanceRWarning,
                distanceWarning = this.distanceWarning,
                dist_re = this.dist_re,
                dist_st = this.dist_st,
                Diviation = this.Diviation,
                dnom = this.dnom,
                dpsihsp = this.dpsihsp,
                dxn = this.dxn,
                dxp = this.dxp,
                dyn = this.dyn,
                dyp = this.dyp,
                e1 = this.e1,
                EdgeDistanceMinimumConcreteCover = this.EdgeDistanceMinimumConcreteCover,
                errorList = this.errorList != null ? new List<int>(this.errorList) : null,
                eurocode = this.eurocode,
                fck = this.fck,
                fckcube = this.fckcube,
                fcrk = this.fcrk,
                finalData = this.finalData != null ? (CalcData)this.finalData.Clone() : null,
                frk = this.frk,
                frkfi = this.frkfi,
                gamma2 = this.gamma2,
                gamma2drywet_seis = this.gamma2drywet_seis,
                gamma2flooded_seis = this.gamma2flooded_seis,
                gamma2_seis = this.gamma2_seis,
                gammacrsp = this.gammacrsp,
                gammafrk = this.gammafrk,
                gammainst = this.gammainst,
                gammam0rks = this.gammam0rks,
                gammaMfi = this.gammaMfi,
                gammanrkc = this.gammanrkc,
                gammanrkp = this.gammanrkp,
                gammanrks = this.gammanrks,
                gammavrkc = this.gammavrkc,
                gammavrkcp = this.gammavrkcp,
                gammavrks = this.gammavrks,
                geoTxtPath = this.geoTxtPath,
                geoTxtPathsus = this.geoTxtPathsus,
                groupoption = this.groupoption,
                H = this.H,
                hdeff = this.hdeff,
                hefcalc = this.hefcalc,
                heff = this.heff,
                hmin = this.hmin,
                introcontent = this.introcontent,
                Jp = this.Jp,
                k1 = this.k1,
                k3 = this.k3,
                k51 = this.k51,
                kcrN = this.kcrN,
                kucrN = this.kucrN,
                leoDebug = this.leoDebug,
                leverarm = this.leverarm,
                lf = this.lf,
                loadedInCombinationAnchorsId = this.loadedInCombinationAnchorsId != null ? new List<int>(this.loadedInCombinationAnchorsId) : null,
                loadedInShearAnchorsId = this.loadedInShearAnchorsId != null ? new List<int>(this.loadedInShearAnchorsId) : null,
                loadedInTensionAnchorsId = this.loadedInTensionAnchorsId != null ? new List<int>(this.loadedInTensionAnchorsId) : null,
                localTornevanProject = this.localTornevanProject != null ? (Base)this.localTornevanProject.Clone() : null,
                loopCount = this.loopCount,
                loopCountsus = this.loopCountsus,
                m0rks = this.m0rks,
                m0rksfi = this.m0rksfi,
                maxTensX = this.maxTensX,
                maxTensY = this.maxTensY,
                maxX = this.maxX,
                maxY = this.maxY,
                methodB = this.methodB,
                methodC = this.methodC,
                minc = this.minc,
                minTensX = this.minTensX,
                minTensY = this.minTensY,
                minX = this.minX,
                minY = this.minY,
                msd1d = this.msd1d,
                msd1da = this.msd1da,
                msd1dasus = this.msd1dasus,
                msd1dsus = this.msd1dsus,
                msd2d = this.msd2d,
                msd2da = this.msd2da,
                msd2dasus = this.msd2dasus,
                msd2dsus = this.msd2dsus,
                Mt = this.Mt,
                mtsdd = this.mtsdd,
                n0rkc = this.n0rkc,
                n0rkc1 = this.n0rkc1,
                n0rkp = this.n0rkp,
                n0rksp_div3 = this.n0rksp_div3,
                n0rksp_euro = this.n0rksp_euro,
                ncrkp = this.ncrkp,
                noClampedInCompr = this.noClampedInCompr,
                noTensionInProject = this.noTensionInProject,
                noTensionInProjectsus = this.noTensionInProjectsus,
                nrkc = this.nrkc,
                nrkkc = this.nrkkc != null ? new List<double>(this.nrkkc) : null,
                nrkkcsp = this.nrkkcsp != null ? new List<double>(this.nrkkcsp) : null,
                nrkkp = this.nrkkp,
                nrkkpb = this.nrkkpb != null ? new List<double>(this.nrkkpb) : null,
                nrkks = this.nrkks,
                nrkp = this.nrkp,
                nrkpb = this.nrkpb,
                nrkpfi = this.nrkpfi,
                nrks = this.nrks,
                nrksfi = this.nrksfi,
                nsdd = this.nsdd,
                nsdda = this.nsdda,
                nsddasus = this.nsddasus,
                nsddsus = this.nsddsus,
                nutheight = this.nutheight,
                poli = this.poli.Clone(),
                platePoli = this.platePoli.Clone(),
                artificialPlatePoli = this.artificialPlatePoli.Clone(),
                psi0sus = this.psi0sus,
                psic = this.psic,
                psic3037 = this.psic3037,
                psic3037c = this.psic3037c,
                psic3037seis = this.psic3037seis,
                psic4050 = this.psic4050,
                psic4050c = this.psic4050c,
                psic4050seis = this.psic4050seis,
                psic5060 = this.psic5060,
                psic5060c = this.psic5060c,
                psic5060seis = this.psic5060seis,
                psiecn = this.psiecn,
                psiecn1 = this.psiecn1,
                psiecn2 = this.psiecn2,
                psignp = this.psignp,
                psimn = this.psimn,
                psiren = this.psiren,
                psisn = this.psisn,
                psisus = this.psisus,
                psius = this.psius,
                realConcrete = this.realConcrete,
                realConcreteQuality = this.realConcreteQuality,
                realFck = this.realFck,
                realFckcube = this.realFckcube,
                rectanglesList = this.rectanglesList?.Select(r => (Rectangle)r.Clone()).ToList(),
                savedSlottedX = this.savedSlottedX != null ? new List<int>(this.savedSlottedX) : null,
                savedSlottedY = this.savedSlottedY != null ? new List<int>(this.savedSlottedY) : null,
                sccr = this.sccr,
                scmin = this.scmin,
                scr = this.scr,
                scrn = this.scrn,
                scrNp = this.scrNp,
                scrsp = this.scrsp,
                sdcrn = this.sdcrn,
                shear = this.shear,
                singleConcreteGroup = this.singleConcreteGroup,
                smin = this.smin,
                sollec = this.sollec.Clone(),
                sollecsus = this.sollecsus.Clone(),
                spacingWarning = this.spacingWarning,
                specialCaseGeo = this.specialCaseGeo,
                specialCaseGeosus = this.specialCaseGeosus,
                stdGeometry = this.stdGeometry,
                suitableForETAG = this.suitableForETAG,
                suitableForEurocode = this.suitableForEurocode,
                suitableForFire = this.suitableForFire,
                tfix = this.tfix,
                tfixmax = this.tfixmax,
                tfixmin = this.tfixmin,
                tRk = this.tRk,
                trkcalc = this.trkcalc,
                tRkfi = this.tRkfi,
                tRkucr = this.tRkucr,
                undercatSeis = this.undercatSeis,
                validprofile = this.validprofile,
                vrks = this.vrks,
                vrksfi = this.vrksfi,
                vsd1d = this.vsd1d,
                vsd2d = this.vsd2d,
                warningList = this.warningList != null ? new List<int>(this.warningList) : null,
                xg = this.xg,
                xga = this.xga,
                xnEdgeFrontAnchors = this.xnEdgeFrontAnchors != null ? new List<int>(this.xnEdgeFrontAnchors) : null,
                xnFailureFrontAnchors = this.xnFailureFrontAnchors != null ? new List<int>(this.xnFailureFrontAnchors) : null,
                xpEdgeFrontAnchors = this.xpEdgeFrontAnchors != null ? new List<int>(this.xpEdgeFrontAnchors) : null,
                xpFailureFrontAnchors = this.xpFailureFrontAnchors != null ? new List<int>(this.xpFailureFrontAnchors) : null,
                yg = this.yg,
                yga = this.yga,
                ynEdgeFrontAnchors = this.ynEdgeFrontAnchors != null ? new List<int>(this.ynEdgeFrontAnchors) : null,
                ynFailureFrontAnchors = this.ynFailureFrontAnchors != null ? new List<int>(this.ynFailureFrontAnchors) : null,
                ypEdgeFrontAnchors = this.ypEdgeFrontAnchors != null ? new List<int>(this.ypEdgeFrontAnchors) : null,
                ypFailureFrontAnchors = this.ypFailureFrontAnchors != null ? new List<int>(this.ypFailureFrontAnchors) : null,
                z = this.z,
                zeroVertexPolic = this.zeroVertexPolic,
                plateIsOverEdge = this.plateIsOverEdge,
                plateIsRectangularAndAlignedWithAxis = this.plateIsRectangularAndAlignedWithAxis,
                loadsPointOfApplication = this.loadsPointOfApplication,
                plateOverhanging = this.plateOverhanging
            };
        }
        /// <summary>
        /// Order matters: ConcreteConeFailureEval must fill the cone-failure groups before each
        /// group's TensConFailVal can be computed, and EvaluateSingleAnchorFactors reads those
        /// values.
        /// </summary>
        private void MethodB()
        {
            ConcreteConeFailureEval(ref finalData.methodBVerifications, false, "MethodB");
            for (int i = 0; i < finalData.methodBVerifications.concreteConeFailureGroup.Count; i++)
            {
                finalData.methodBVerifications.concreteConeFailureGroup[i].TensConFailVal = MethodBVerification(ref finalData.methodBVerifications, i);
            }
            EvaluateSingleAnchorFactors();
        }
        /// <summary>
        /// Computes the design cone values for one group, indexed by cont, and also writes the
        /// class fields minc, psisn and psiren as a side effect.
        /// </summary>
        public ConcreteConeFailureValues MethodBVerification(ref ConcreteConeFailure ConConeFailStruct, int cont)
        {
            ConcreteConeFailureValues retVal = new ConcreteConeFailureValues();
            retVal.a0cn = ConConeFailStruct.a0cn;
            retVal.acn = ConConeFailStruct.concreteConeFailureGroup[cont].acn;
            // minc ends as the smallest of the group's four edge distances, in the x and y
            // directions on both sides.
            minc = ConConeFailStruct.concreteConeFailureGroup[cont].gcdxp;
            if (ConConeFailStruct.concreteConeFailureGroup[cont].gcdxn < minc)
            {
                minc = ConConeFailStruct.concreteConeFailureGroup[cont].gcdxn;
            }
            if (ConConeFailStruct.concreteConeFailureGroup[cont].gcdyp < minc)
            {
                minc = ConConeFailStruct.concreteConeFailureGroup[cont].gcdyp;
            }
            if (ConConeFailStruct.concreteConeFailureGroup[cont].gcdyn < minc)
            {
                minc = ConConeFailStruct.concreteConeFailureGroup[cont].gcdyn;
            }
            psisn = 1;
            // The edge factor rises linearly from 0.7 at zero distance to 1 at cdcrn. For minc =
            // 50 and cdcrn = 100 it is 0.7 + 0.3*0.5 = 0.85. The float literals are widened to
            // double.
            if (minc < ConConeFailStruct.cdcrn)
            {
                psisn = 0.7f + 0.3f * minc / ConConeFailStruct.cdcrn;
            }
            retVal.psisn = psisn;
            psiren = 1;
            if (dist_re >= 150 | (dia <= 10 & dist_re >= 100))
            {
                psiren = 1;
            }
            else
            {
                psiren = 1;
                if (heff < 100)
                {
                    psiren = 0.5 + heff / 200;
                }
            }
            retVal.psiren = psiren = 1;
            // Cracked concrete uses fcrk and uncracked concrete uses frk, in both cases scaled by
            // psic and 1000 and divided by gammafrk.
            if (localTornevanProject.Concrete.Cracked)
            {
                retVal.f0rd = fcrk * psic * 1000 / gammafrk;
            }
            else
            {
                retVal.f0rd = frk * psic * 1000 / gammafrk;
            }
            // The group resistance is shared equally among the group's anchors. With acn = 2*a0cn
            // and two anchors, frd equals psisn*psiren*f0rd. A group with an empty anchorId list
            // divides by zero, which gives an infinite or NaN double.
            retVal.frd = retVal.acn * retVal.psisn * retVal.psiren * retVal.f0rd / (ConConeFailStruct.concreteConeFailureGroup[cont].anchorId.Count * retVal.a0cn);
            return retVal;
        }
        /// <summary>
        /// Appends one betaf entry for each pair of anchor and group that contains it. An anchor in
        /// two groups gets two entries, and an anchor in no group gets none, so betaf positions do
        /// not have to match anchor indices. vrksla gets entries only on the lever-arm path.
        /// </summary>
        private void EvaluateSingleAnchorFactors()
        {
            double vrk;
            // shear verification
            for (int i = 0; i < arm.numarm; i++)
            {
                for (int f = 0; f < finalData.methodBVerifications.concreteConeFailureGroup.Count; f++)
                {
                    if (finalData.methodBVerifications.concreteConeFailureGroup[f].anchorId.Contains(i))
                    {
                        // Indexes tensionLoadOnAnchor, ShearOnAnchor and combinedLoadOnAnchor by
                        // anchor index i. The lever-arm formula only applies while the tension
                        // ratio is below 1.
                        if (localTornevanProject.Leverarm.Installation != 0 && finalData.tensionLoadOnAnchor[i] / finalData.methodBVerifications.concreteConeFailureGroup[f].TensConFailVal.f0rd < 1)
                        {
                            // The lever-arm shear resistance falls linearly as the anchor's
                            // tension approaches f0rd, and it is divided by the arm length e1 +
                            // a3.
                            vrk = localTornevanProject.Leverarm.Alpham * m0rks * (1 - finalData.tensionLoadOnAnchor[i] / finalData.methodBVerifications.concreteConeFailureGroup[f].TensConFailVal.f0rd) / (e1 + a3);
                            // Caps vrk so that vrk*1000/gammam0rks never exceeds the group frd.
                            // For frd = 10 and gammam0rks = 1.5, any vrk above 0.015 is set to
                            // 0.015.
                            if (vrk * 1000 / gammam0rks > finalData.methodBVerifications.concreteConeFailureGroup[f].TensConFailVal.frd)
                            {
                                vrk = finalData.methodBVerifications.concreteConeFailureGroup[f].TensConFailVal.frd * gammam0rks / 1000;
                            }
                            finalData.methodBVerifications.vrksla.Add(vrk);
                            // betaf is the anchor shear, scaled by gammam0rks and 0.001 to match
                            // vrk's units, divided by the capped resistance.
                            finalData.methodBVerifications.betaf.Add(finalData.ShearOnAnchor[i] * gammam0rks * 0.001f / vrk);
                        }
                        else
                        {
                            // Without a lever arm, or once the tension ratio reaches 1, the
                            // resultant load is checked directly against the group frd.
                            finalData.methodBVerifications.betaf.Add(finalData.combinedLoadOnAnchor[i] / finalData.methodBVerifications.concreteConeFailureGroup[f].TensConFailVal.frd);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// The combined loads must exist before either method runs, because both read
        /// combinedLoadOnAnchor. Method B wins when both flags are set; with neither flag set, only
        /// the combination is built.
        /// </summary>
        private void MethodBC()
        {
            LoadsCombination();
            if (methodB)
            {
                MethodB();
            }
            else if (methodC)
            {
                MethodC();
            }
        }
        /// <summary>
        /// Requires tensionLoadOnAnchor and ShearOnAnchor to hold at least numarm entries, and
        /// loadedInCombinationAnchorsId to be non-null. For a tension of 3 and a shear of 4, the
        /// resultant is 5.
        /// </summary>
        private void LoadsCombination()
        {
            for (int i = 0; i < arm.numarm; i++)
            {
                finalData.combinedLoadOnAnchor.Add(Math.Sqrt(Math.Pow(finalData.tensionLoadOnAnchor[i], 2) + Math.Pow(finalData.ShearOnAnchor[i], 2))); // tiro e taglio combinati
            }
            // Loops over the whole list, so entries left by an earlier call are scanned again, and
            // their positions are what get recorded as anchor ids.
            for (int i = 0; i < finalData.combinedLoadOnAnchor.Count; i++)
            {
                if (finalData.combinedLoadOnAnchor[i] > 0)
                {
                    loadedInCombinationAnchorsId.Add(i);
                }
            }
        }
        /// <summary>
        /// Checks every anchor against one single-anchor resistance frdsing, with no grouping, and
        /// stores frdsing as the method C frd after the loop.
        /// </summary>
        private void MethodC()
        {
            double frdsing;
            if (localTornevanProject.Concrete.Cracked)
            {
                frdsing = fcrk * 1000 * psic / gammafrk;
            }
            else
            {
                frdsing = frk * 1000 * psic / gammafrk;
            }
            if (localTornevanProject.Leverarm.Installation != 0)
            {
                for (int j = 0; j < arm.numarm; j++)
                {
                    // Divides by e1 + a3, like method B. A tension equal to frdsing makes the
                    // resistance zero and betaf infinite.
                    double f1rdlasing = localTornevanProject.Leverarm.Alpham * m0rks * (1 - finalData.tensionLoadOnAnchor[j] / frdsing) / (e1 + a3);
                    // Same cap as method B, but against frdsing: for frdsing = 10 and gammam0rks =
                    // 1.5, f1rdlasing is limited to 0.015.
                    if (f1rdlasing * 1000 / gammam0rks > frdsing)
                    {
                        f1rdlasing = frdsing * gammam0rks / 1000;
                    }
                    finalData.methodCVerifications.vrksla.Add(f1rdlasing);
                    finalData.methodCVerifications.betaf.Add(finalData.ShearOnAnchor[j] * gammam0rks * 0.001f / f1rdlasing);
                }
            }
            else
            {
                // Without a lever arm, each anchor's resultant is divided by frdsing. This gives
                // exactly numarm betaf entries, in anchor order.
                for (int j = 0; j < arm.numarm; j++)
                {
                    finalData.methodCVerifications.betaf.Add(finalData.combinedLoadOnAnchor[j] / frdsing);
                }
            }
            finalData.methodCVerifications.frd = frdsing;
        }
        /// <summary>
        /// The concrete edge lines are placed at the farthest anchor on each side plus that side's
        /// edge distance, all in decimal. The localTornevanProject parameter hides the field, so
        /// the edge distances come from the argument, while IsPlateOverEdge reads the field. Max
        /// and Min throw InvalidOperationException if anchorPositions is empty.
        /// </summary>
        private ArtificialPlateLayout CalculateOverhanging(Layout inputLayout, Base localTornevanProject)
        {
            decimal maxX = inputLayout.anchorPositions.Max(x => x.X) + (decimal)localTornevanProject.Edge.C1p;
            decimal minX = inputLayout.anchorPositions.Min(x => x.X) - (decimal)localTornevanProject.Edge.C1n;
            decimal maxY = inputLayout.anchorPositions.Max(x => x.Y) + (decimal)localTornevanProject.Edge.C2p;
            decimal minY = inputLayout.anchorPositions.Min(x => x.Y) - (decimal)localTornevanProject.Edge.C2n;
            // plateIsOverEdge, plateIsRectangularAndAlignedWithAxis and loadsPointOfApplication
            // are stored on the instance before the artificial-plate test and stay set whichever
            // way it goes.
            plateIsOverEdge = IsPlateOverEdge(inputLayout.plateCorners, maxX, minX, maxY, minY);

            CornerLayout upperRightPlateCorner, bottomRightPlateCorner, upperLeftPlateCorner, bottomLeftPlateCorner;
            plateIsRectangularAndAlignedWithAxis = TryGetVertexOfAxisAlignedRectangle(inputLayout, out upperRightPlateCorner, out bottomRightPlateCorner, out upperLeftPlateCorner, out bottomLeftPlateCorner);
            loadsPointOfApplication = CalculateLoadsPointOfApplication(inputLayout.profileLayout, maxX, minX, maxY, minY);

            if (ShouldUseArtificialPlate())
            {
                return CalculateArtificialPlateLayout(inputLayout, maxX, minX, maxY, minY, upperRightPlateCorner, bottomRightPlateCorner, upperLeftPlateCorner, bottomLeftPlateCorner);
            }

            // Callers get null whenever no artificial plate is needed, and must handle that case.
            return null;
        }
        /// <summary>
        /// With two or more corners the plate is its bounding box. With zero or one corner it
        /// becomes a square of half-side basePlateR centred on the origin, taken from the field
        /// localTornevanProject. The result is true as soon as any side of that box passes its edge
        /// line. For example, with the positive x edge at 200 and a plate maxX of 250, the first
        /// test alone returns true.
        /// </summary>
        private bool IsPlateOverEdge(List<CornerLayout> plateCorners, decimal EdgeC1pFromCentroid, decimal EdgeC1nFromCentroid, decimal EdgeC2pFromCentroid, decimal EdgeC2nFromCentroid)
        {
            decimal maxX_plate;
            decimal minX_plate;
            decimal maxY_plate;
            decimal minY_plate;
            if (plateCorners.Count > 1)
            {
                maxX_plate = plateCorners.Max(pc => pc.X);
                minX_plate = plateCorners.Min(pc => pc.X);
                maxY_plate = plateCorners.Max(pc => pc.Y);
                minY_plate = plateCorners.Min(pc => pc.Y);
            }
            else
            {
                maxX_plate = maxY_plate = localTornevanProject.Anchorplate.basePlateR;
                minX_plate = minY_plate = -maxX_plate;
            }
            return EdgeC1pFromCentroid < maxX_plate || EdgeC1nFromCentroid > minX_plate || EdgeC2pFromCentroid < maxY_plate || EdgeC2nFromCentroid > minY_plate;
        }
        #endregion
    }
}
