/*
 * Distributes the design shear and torsion onto each anchor, evaluates and verifies splitting
 * failure per anchor group, checks steel failure in tension and shear, and runs the tension
 * workflow. The methods share state through fields of the partial class: arm supplies coordinates
 * and slot flags, and finalData collects the results. SetBorders (called from Tension) fills the
 * edge lines cxp/cxn/cyp/cyn and the distances cdxp..cdyn. SplittingFailureGroupEval needs those
 * through CountCloseEdges and CreateAnchorAreas. TensionSteelFailureVerification fills betanSteel
 * and resets alphaseis before the splitting and lever-arm shear checks read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORNEVAN.Data;
using TORNEVAN.Project;
using Helper;

namespace TORNEVAN.Calculate
{
    ///  <summary>
    /// Class containning all calculating methods
    /// </summary>
    public partial class Calculate : ICloneable
    {
        /// <summary>
        /// Calculates loads in direction X, Y on each anchor 
        /// </summary>
        private ShearLoads ShearLoadDistribution()
        {
           int i;
           int slottedTotalX;
           int slottedTotalY;
           double load;
           List<double> xShearLoadArm = new List<double>();
           List<double> yShearLoadArm = new List<double>();
           List<double> xShearLoadTor = new List<double>();
           List<double> yShearLoadTor = new List<double>();
           var shearLoadsHolder = new ShearLoads();

           // The slot values act as per-anchor weights. The totals are the number of anchors
           // taking shear in X and in Y. For example, slottedX = {1,0,1} gives 2, so vsd1d = 10
           // splits as 5, 0, 5.
           slottedTotalX = slottedTotalY = 0;
           for (i = 0; i < arm.numarm; i++)
           {
              slottedTotalX += arm.slottedX[i];
              slottedTotalY += arm.slottedY[i];
           }

           xga = yga = 0;
           for (i = 0; i < arm.numarm; i++)
           {
              // A zero total gives every anchor zero direct share, which avoids dividing by zero
              // when no anchor takes shear in that direction.
              load = slottedTotalX == 0 ? 0 : (vsd1d / slottedTotalX) * arm.slottedX[i];
              xShearLoadArm.Add(load);
              load = slottedTotalY == 0 ? 0 : (vsd2d / slottedTotalY) * arm.slottedY[i];
              yShearLoadArm.Add(load);
              // The x position of the shear centroid is weighted by the Y slots because only
              // anchors carrying Y shear resist torsion through their x offset; yga mirrors this
              // with the X slots.
              xga += arm.x[i] * arm.slottedY[i];
              yga += arm.y[i] * arm.slottedX[i];
           }

           xga = slottedTotalY == 0 ? 0 : xga / slottedTotalY;
           yga = slottedTotalX == 0 ? 0 : yga / slottedTotalX;


           // Rounding strips floating-point residue from the centroid, for example from a
           // symmetric layout, so it does not leak into Mt, which is later compared exactly with
           // zero.
           xga = Math.Round(xga, 12);
           yga = Math.Round(yga, 12);

           // Torsion about the shear centroid is the applied moment plus the shear forces times
           // the offset between (xg, yg) and (xga, yga). For example, vsd1d = 10 with yga - yg = 5
           // adds 50.
           Mt = mtsdd + vsd1d * (yga - yg) - vsd2d * (xga - xg);

           // Jp adds each anchor's squared x offset when it takes Y shear and its squared y offset
           // when it takes X shear. Anchors outside a direction add nothing for that term.
           Jp = 0;
           for (i = 0; i < arm.numarm; i++)
           {
              Jp += ((Math.Pow(arm.x[i] - xga, 2) * arm.slottedY[i]) + (Math.Pow(arm.y[i] - yga, 2) * arm.slottedX[i]));
           }

           for (i = 0; i < arm.numarm; i++)
           {
              // The Mt == 0 shortcut avoids dividing by Jp, which is zero, for example, for a
              // single anchor at the centroid.
              if (Mt == 0)
              {
                 load = 0;
              }
              else

              {
                 // The torsional share is perpendicular to the anchor's offset from the centroid,
                 // so the X part uses -(y - yga) and the Y part uses +(x - xga). For example,
                 // Mt/Jp = 2 with x - xga = 2 and slottedY = 1 gives a Y load of 4.
                 load = -(Mt / Jp) * (arm.y[i] - yga) * (arm.slottedX[i]);
              }

              xShearLoadTor.Add(load);
              if (Mt == 0)
              {
                 load = 0;
              }
              else
              {
                 load = (Mt / Jp) * (arm.x[i] - xga) * (arm.slottedY[i]);
              }
              yShearLoadTor.Add(load);

              // Each final component is the direct share plus the torsional share for the same
              // anchor index.
              shearLoadsHolder.shearX.Add(xShearLoadArm[i] + xShearLoadTor[i]);
              shearLoadsHolder.shearY.Add(yShearLoadArm[i] + yShearLoadTor[i]);
           }

           for (i = 0; i < arm.numarm; i++)
           {
              // Only anchors with a positive resultant are appended to loadedInShearAnchorsId. The
              // list is not reset here.
              load = Math.Sqrt(Math.Pow(shearLoadsHolder.shearX[i], 2) + Math.Pow(shearLoadsHolder.shearY[i], 2));
              if (load > 0)
              {
                 loadedInShearAnchorsId.Add(i);
              }
              shearLoadsHolder.totalShear.Add(load); 
              shearLoadsHolder.shearAngle.Add(CalculateAlpha(load, shearLoadsHolder.shearX[i],shearLoadsHolder.shearY[i]));
           }


           return shearLoadsHolder;
        }

        /// <summary>
        /// Calculates angle of shear load direction
        /// </summary>
        /// <param name="vi">Shear load direction</param>
        /// <param name="vix">Shear load direction in x</param>
        /// <param name="viy">Shear load direction in y</param>
        /// <returns>Angle of shear load in degrees</returns>
        private double CalculateAlpha(double vi, double vix, double viy)
        {
           // Converts a shear vector into a direction in degrees, counterclockwise from +x,
           // covering 0 to 360 by testing the signs of both components.
           double help;
           double alpha = 0;
           // A zero resultant keeps alpha at 0, so unloaded anchors report 0 degrees.
           if (vi != 0)
           {
              if (vix >= 0 && viy >= 0)
              {
                 help = (vix / vi);
                 // Rounding can make a component's magnitude slightly exceed vi. Clamping to [-1,
                 // 1] keeps Math.Acos from returning NaN.
                 if (help < -1)
                    help = -1;
                 if (help > 1)
                    help = 1;
                 alpha = Math.Acos(help);
              }
              else if (vix < 0 && viy >= 0)
              {
                 // In the second quadrant the angle is 90 degrees plus the angle measured from +y.
                 // For example, (-1, 1) gives acos(0.707) = 45, so 135 degrees.
                 help = (viy / vi);
                 if (help < -1)
                    help = -1;
                 if (help > 1)
                    help = 1;
                 alpha = (Math.PI / 2) + Math.Acos(help);
              }
              else if (vix < 0 && viy < 0)
              {
                 help = (-vix / vi);
                 if (help < -1)
                    help = -1;
                 if (help > 1)
                    help = 1;
                 alpha = Math.PI + Math.Acos(help);
              }
              else
              {
                 // In the fourth quadrant the angle is 270 degrees plus the angle from -y. For
                 // example, (1, -1) gives 315 degrees.
                 help = (-viy / vi);
                 if (help < -1)
                    help = -1;
                 if (help > 1)
                    help = 1;
                 alpha = (3 * Math.PI / 2.0) + Math.Acos(help);
              }
           }
           return alpha * 180 / Math.PI;
        }

        /// <summary>
        /// Evaluates Splitting failure
        /// </summary>
        private void SplittingFailureGroupEval()
        {
           // CountCloseEdges uses cdxp..cdyn from SetBorders, so Tension must have run SetBorders
           // first. It sets dc to the number of edges within ccrsp and cmax to the largest such
           // distance.
           CountCloseEdges(ccrsp);
           // With more than two close edges, depth, spacing and edge distance are scaled by
           // cmax/ccrsp. For example, cmax = 100, heff = 80, ccrsp = 200 and scrsp = 400 give
           // hdeffsp = 40, sdcrsp = 200 and cdcrsp = 100.
           if (dc > 2)
           {
              finalData.tensionsplittingFailure.hdeffsp = cmax * heff / ccrsp;
              finalData.tensionsplittingFailure.sdcrsp = finalData.tensionsplittingFailure.hdeffsp / heff * scrsp;
              finalData.tensionsplittingFailure.cdcrsp = 0.5 * finalData.tensionsplittingFailure.sdcrsp;
           }
           else
           {
              finalData.tensionsplittingFailure.hdeffsp = heff;
              finalData.tensionsplittingFailure.sdcrsp = scrsp;
              finalData.tensionsplittingFailure.cdcrsp = ccrsp;
           }
           // The reference area a0cn is the square of the characteristic spacing and divides acn
           // in CalculateNrksp.
           finalData.tensionsplittingFailure.a0cn = Math.Pow(finalData.tensionsplittingFailure.sdcrsp, 2);

           // Anchor areas are rebuilt with the splitting edge distance, so rectanglesList holds
           // splitting rectangles indexed by anchor number when the loop below reads it.
           CreateAnchorAreas(finalData.tensionsplittingFailure.cdcrsp);
           CreateAnchorGroups(loadedInTensionAnchorsId);

           for (int i = 0; i < anchorGroups.Count; i++)
           {
              var sfgroup = new SplittingFailureGroup();
              // The group is added before it is filled, so splittingFailureGroup[i] lines up with
              // anchorGroups[i].
              finalData.tensionsplittingFailure.splittingFailureGroup.Add(sfgroup);
              var calc = new AreaCalculator();

              double loadx = 0;
              double loady = 0;

              // The extents are seeded from the group's first anchor, so each group needs at least
              // one anchor. These shared fields are overwritten and keep the last group's extents
              // afterwards.
              minTensX = maxTensX = arm.x[anchorGroups[i].anchorsInvolved[0]];
              minTensY = maxTensY = arm.y[anchorGroups[i].anchorsInvolved[0]];

              for (int j = 0; j < anchorGroups[i].anchorsInvolved.Count; j++)
              {

                 finalData.tensionsplittingFailure.splittingFailureGroup[i].anchorId.Add(anchorGroups[i].anchorsInvolved[j]);


                 if (arm.x[anchorGroups[i].anchorsInvolved[j]] < minTensX)
                 {
                    minTensX = arm.x[anchorGroups[i].anchorsInvolved[j]];
                 }
                 if (arm.x[anchorGroups[i].anchorsInvolved[j]] > maxTensX)
                 {
                    maxTensX = arm.x[anchorGroups[i].anchorsInvolved[j]];
                 }

                 if (arm.y[anchorGroups[i].anchorsInvolved[j]] < minTensY)
                 {
                    minTensY = arm.y[anchorGroups[i].anchorsInvolved[j]];
                 }
                 if (arm.y[anchorGroups[i].anchorsInvolved[j]] > maxTensY)
                 {
                    maxTensY = arm.y[anchorGroups[i].anchorsInvolved[j]];
                 }

                 // The rectangles' qx and qy values are summed here and turned into group means
                 // after the loop.
                 loadx += rectanglesList[anchorGroups[i].anchorsInvolved[j]].qx;
                 loady += rectanglesList[anchorGroups[i].anchorsInvolved[j]].qy;

                 calc.AddRectangle(rectanglesList[anchorGroups[i].anchorsInvolved[j]]);

                 // nsdg becomes the total tension of the group and later divides the eccentricity
                 // sums.
                 finalData.tensionsplittingFailure.splittingFailureGroup[i].nsdg +=
                    finalData.tensionLoadOnAnchor[anchorGroups[i].anchorsInvolved[j]];

              }
              // The group's edge distances run from its own outermost anchors to the edge lines
              // set by SetBorders.
              finalData.tensionsplittingFailure.splittingFailureGroup[i].gcdxp = Math.Abs(cxp - maxTensX);
              finalData.tensionsplittingFailure.splittingFailureGroup[i].gcdxn = Math.Abs(cxn - minTensX);
              finalData.tensionsplittingFailure.splittingFailureGroup[i].gcdyp = Math.Abs(cyp - maxTensY);
              finalData.tensionsplittingFailure.splittingFailureGroup[i].gcdyn = Math.Abs(cyn - minTensY);
              loadx /= anchorGroups[i].anchorsInvolved.Count;
              loady /= anchorGroups[i].anchorsInvolved.Count;
              finalData.tensionsplittingFailure.splittingFailureGroup[i].acn = calc.Calculate();

              for (int j = 0; j < anchorGroups[i].anchorsInvolved.Count; j++)
              {
                 // The eccentricity sums weight each anchor's offset from the group mean by its
                 // tension. For example, qx values 0 and 100 (mean 50) with loads 3 and 1 give 150
                 // - 50 = 100, and the division below by nsdg = 4 makes enx 25.
                 finalData.tensionsplittingFailure.splittingFailureGroup[i].enx += (loadx - rectanglesList[anchorGroups[i].anchorsInvolved[j]].qx) * finalData.tensionLoadOnAnchor[anchorGroups[i].anchorsInvolved[j]];
                 finalData.tensionsplittingFailure.splittingFailureGroup[i].eny += (loady - rectanglesList[anchorGroups[i].anchorsInvolved[j]].qy) * finalData.tensionLoadOnAnchor[anchorGroups[i].anchorsInvolved[j]];
              }

              finalData.tensionsplittingFailure.splittingFailureGroup[i].enx =
                 Math.Abs(finalData.tensionsplittingFailure.splittingFailureGroup[i].enx /
                          finalData.tensionsplittingFailure.splittingFailureGroup[i].nsdg);
              finalData.tensionsplittingFailure.splittingFailureGroup[i].eny =
                 Math.Abs(finalData.tensionsplittingFailure.splittingFailureGroup[i].eny /
                          finalData.tensionsplittingFailure.splittingFailureGroup[i].nsdg);
           }
        }

        /// <summary>
        /// Verifies splitting failure
        /// </summary>
        public SplittingFailureValues SplittingFailureVerification(SplittingFailureGroup splittingFailureGroup)
        {
           var values = new SplittingFailureValues(true);
           bool isEurocode = localTornevanProject.Eurocode.enabled;

           // minc is the smallest of the group's four edge distances and drives the edge condition
           // and the psi factors below.
           double minc = Helper.Helper.Min(
              splittingFailureGroup.gcdxp,
              splittingFailureGroup.gcdxn,
              splittingFailureGroup.gcdyp,
              splittingFailureGroup.gcdyn);

           // The result is true when the edge or thickness condition requires a splitting check.
           // When it is false, or the concrete is cracked with crack reinforcement, an instance
           // built with false is returned instead.
           EdgeDistanceMinimumConcreteCover = EvaluateEdgeDistanceMinimumConcreteCoverCondition(isEurocode, splittingFailureGroup.anchorId.Count, minc);

           if (!EdgeDistanceMinimumConcreteCover || (localTornevanProject.Concrete.Cracked && localTornevanProject.Reinforcement.CrackReinforcement))
           {
              return new SplittingFailureValues(false);
           }

           values.n0rkc = CalculateN0rkc(isEurocode);
           values.gammacrsp = gammacrsp;
           values.psisn = CalculatePsisn(minc);
           values.psihsp = CalculatePsihsp(isEurocode, minc);
           values.psiren = CalculatePsiren();
           // The eccentricity factor is applied once for each direction and multiplied.
           values.psiecn = CalculatePsiecnN(splittingFailureGroup.enx)*CalculatePsiecnN(splittingFailureGroup.eny);
           values.nrksp = CalculateNrksp(values, splittingFailureGroup.acn);
           values.nrdsp = values.nrksp/gammacrsp;

           if (localTornevanProject.Seismic.Enabled)
           {
              // Under seismic loading the factor is 1 for a single tension-loaded anchor and 0.85
              // otherwise. Without seismic, the field keeps its value; TensionVerification runs
              // TensionSteelFailureVerification first, which sets it to 1.
              alphaseis = loadedInTensionAnchorsId.Count == 1 ? 1f : 0.85f;
              values.nrdsp = values.nrksp/gammacrsp*alphaseis;
              values.alphaseis = alphaseis;
           }

           // betansplit is the utilisation nsdg·gammacrsp/(nrksp·alphaseis), or -1 when the
           // denominator is zero.
           splittingFailureGroup.betansplit = CalculateBetansplit(values.nrksp, alphaseis, splittingFailureGroup.nsdg);

           return values;
        }

        private bool EvaluateEdgeDistanceMinimumConcreteCoverCondition(bool isEurocode, int anchorsCount, double minc)
        {
           if (!isEurocode)
           {
              return EdgeDistanceMinimumConcreteCoverConditionForEtag(minc);
           }

           return EdgeDistanceMinimumConcreteCoverConditionForEurocode(anchorsCount, minc);
        }

        private bool EdgeDistanceMinimumConcreteCoverConditionForEurocode(int anchorsCount, double minc)
        {
           // For groups the Eurocode limit is 1.2·cdcrsp, and for a single anchor it is cdcrsp. A
           // member thinner than hmin always triggers the check.
           if (anchorsCount != 1)
              return (minc < 1.2f * finalData.tensionsplittingFailure.cdcrsp || H < hmin);

           return minc < finalData.tensionsplittingFailure.cdcrsp || H < hmin;
        }

        private bool EdgeDistanceMinimumConcreteCoverConditionForEtag(double minc)
        {
           // The ETAG rule also triggers when the thickness does not exceed twice the splitting
           // embedment depth.
           return minc < 1.2f * finalData.tensionsplittingFailure.cdcrsp || H <= 2 * finalData.tensionsplittingFailure.hdeffsp;
        }

        private double CalculateN0rkc(bool isEurocode)
        {
           return !isEurocode ? CalculateN0rkcForEtag() : CalculateN0rkcForEurocode();
        }

        private double CalculateN0rkcForEurocode()
        {
           // When n0rksp_euro equals 999 or the concrete is cracked, the result is the smaller of
           // a cone formula and the pull-out value. Otherwise the stored n0rksp_euro value is
           // used, scaled by psic and 1000.
           if (n0rksp_euro == 999 || localTornevanProject.Concrete.Cracked)
           {           
             double cone = CalculateN0rkpForEurocode();
             // The cone value uses kcrN or kucrN depending on cracking, times sqrt(fck), times the
             // concrete-cone embedment depth to the power 1.5.
             double firstCone = (localTornevanProject.Concrete.Cracked ? kcrN : kucrN) * Math.Pow(fck, 0.5) * Math.Pow(finalData.tensionConcreteConeFailure.hdeff, 1.5);
             return Helper.Helper.Min(firstCone, cone);
           }
           return n0rksp_euro * psic * 1000;
        }

       private double CalculateN0rkpForEurocode()
        {
           // Outside Diviation 29 the stored pull-out resistance for cracked or uncracked concrete
           // is used, scaled by psic and 1000.
           if (Diviation != 29)
               return (localTornevanProject.Concrete.Cracked ? ncrkp : nrkp) * psic * 1000;

           // For Diviation 29 the bond value pi·d·hdeff·tRk is reduced for sustained load. For
           // example, psi0sus = 0.6 and alphasus = 0.8 give 0.6 + 0.2 = 0.8, and alphasus at or
           // below psi0sus gives 1.
           return (alphasus > psi0sus ? psi0sus + (1 - alphasus) : 1) * Math.PI * d * finalData.tensionCombinedFailure.hdeff * tRk * psic;
        }

        private double CalculateN0rkcForEtag()
        {
           // The factor is 7.2 for cracked concrete and 10.1 for uncracked, used with the
           // splitting embedment depth.
           float division = localTornevanProject.Concrete.Cracked ? 7.2f : 10.1f;
           if (Diviation == 2)
           {
              // Diviation 2 uses the fixed value 25 under the root instead of fckcube.
              return division * Math.Pow(25, 0.5) * Math.Pow(finalData.tensionsplittingFailure.hdeffsp, 1.5) * psic;
           }

           // Diviation 3 and 5 on uncracked concrete take their stored characteristic values,
           // scaled by 1000 and psic.
           if (Diviation == 3 && !localTornevanProject.Concrete.Cracked)
           {
              return n0rksp_div3 * 1000 * psic;
           }

           if (Diviation == 5 && !localTornevanProject.Concrete.Cracked)
           {
              return n0rkc1 * 1000 * psic;
           }

           return division * Math.Pow(fckcube, 0.5) * Math.Pow(finalData.tensionsplittingFailure.hdeffsp, 1.5);
        }

        private double CalculatePsihsp(bool isEurocode, double minc)
        {
           return !isEurocode ? CalculatePsihspForEtag() : CalculatePsihspForEurocode(minc);
        }

        private double CalculatePsihspForEurocode(double minc)
        {
           double divisor = CalculateDpsihspForEurocode(minc);
           double dividend = Math.Pow((double)H / hmin, 2f / 3);
           // The result is (H / hmin)^(2/3), limited by the edge-based value and capped at 2.
           if (divisor < dividend)
              dividend = divisor;
           return dividend > 2 ? 2 : dividend;
        }

        private double CalculateDpsihspForEurocode(double minc)
        {
           // The edge-based limit is at least 1. For example, heff = 100, minc = 100 and hmin =
           // 125 give (250/125)^(2/3), about 1.587.
           double divisor = Math.Pow(((double)heff + 1.5f * minc) / hmin, 2f / 3);
           return divisor > 1 ? divisor : 1;
        }

        private double CalculatePsihspForEtag()
        {
           // Diviation 5 fixes the factor at 1.
           if (Diviation == 5d)
           {
              return 1d;
           }
           // 2f / 3 is computed in float before widening, so the exponent is the float nearest two
           // thirds.
           double divisor = Math.Pow((double)H / hmin, 2f / 3);
           if (Diviation == 29f)
           {
              double dividend = Math.Pow((2f * heff) / hmin, 2f / 3);
              // For Diviation 29 the thickness ratio is clamped between 1 and (2·heff/hmin)^(2/3).
              return divisor < 1 ? 1 : (divisor > dividend ? dividend : divisor);
           }

           // In the remaining ETAG cases the value is capped at 1.5, with no lower limit.
           return divisor < 1.5 ? divisor : 1.5;
        }

        private double CalculatePsisn(double minc)
        {
           // Below the characteristic edge distance the factor runs linearly from 0.7 at the edge
           // to 1. For example, minc = 50 and cdcrsp = 100 give 0.85.
           return minc < finalData.tensionsplittingFailure.cdcrsp ? 0.7f + 0.3f * minc / finalData.tensionsplittingFailure.cdcrsp : 1;
        }

        private double CalculatePsiren()
        {
           // The factor is 1 for reinforcement spacing of at least 150, or at least 100 with dia
           // at most 10, or heff of at least 100. Otherwise it is 0.5 + heff/200, so heff = 60
           // gives 0.8.
           return dist_re >= 150 || (dia <= 10 && dist_re >= 100) || heff >= 100 ? 1 : 0.5 + heff / 200f;
        }

        private double CalculatePsiecnN(double en)
        {
           // For example, en = 25 with sdcrsp = 200 gives 1/(1 + 0.25) = 0.8, and en = 0 gives 1.
           return 1 / (1f + 2 * (en / finalData.tensionsplittingFailure.sdcrsp));
        }

        private double CalculateNrksp(SplittingFailureValues values, double acn)
        {
           // The base resistance is scaled by the area ratio acn/a0cn and all four psi factors in
           // values, so those must be set before this call.
           return  (values.n0rkc * acn * values.psisn * values.psiren * values.psiecn * values.psihsp) / finalData.tensionsplittingFailure.a0cn;
        }

        private double CalculateBetansplit(double nrksp, double alphaseis, double nsdg)
        {
           // A zero capacity returns -1 instead of dividing by zero.
           if (nrksp * alphaseis == 0)
           {
              return -1;
           }
           return nsdg * gammacrsp / (nrksp * alphaseis);
        }

        /// <summary>
        /// Evaluates Steel tension failure
        /// </summary>
        public void TensionSteelFailureVerification()
        {
           // alphaseis is reset to 1 in both the result and the shared field. This makes both nrds
           // branches equal nrks/gammanrks and sets the factor that later checks start from.
           finalData.tensionSteelFailure.alphaseis = alphaseis = 1;
           finalData.tensionSteelFailure.nrks = nrks;
           finalData.tensionSteelFailure.gammanrks = gammanrks;
           finalData.tensionSteelFailure.nrds = localTornevanProject.Seismic.Enabled ? ((alphaseis * nrks) / gammanrks) : (nrks / gammanrks);

           // Each utilisation is |force|·0.001·gammanrks/nrks. For example, 5000 with gammanrks
           // 1.5 and nrks 50 gives 0.15. The entries follow tensionForceOnAnchor order, which the
           // shear lever-arm check reads by index.
           double calc = (0.001f * gammanrks) / (nrks * alphaseis);
           foreach (var t in finalData.tensionForceOnAnchor)
           {
              double val = Math.Abs(t) * calc;
              finalData.tensionSteelFailure.betanSteel.Add(val);
           }
        }

        /// <summary>
        /// Evaluates Steel shear failure
        /// </summary>
        private void ShearSteelFailureVerification()
        {
           if (localTornevanProject.Seismic.Enabled)
           {
              // Without seismic loading, alphaseis keeps its current field value.
              alphaseis = arm.numarm == 1 ? 1 : 0.85f;
           }

           bool eurocodeSpecialCase = isEurocodeSpecialCase();
           finalData.shearLeverSteelFailure.eurocodeSpecialCase = eurocodeSpecialCase;
           double betan = 0;

           // The lever-arm check runs for installation 1 or 2, or for 3 when Distance exceeds d/2,
           // unless the Eurocode special case applies.
           if (!eurocodeSpecialCase
               &&
               (localTornevanProject.Leverarm.Installation == 1 || localTornevanProject.Leverarm.Installation == 2 ||
                (localTornevanProject.Leverarm.Installation == 3 && (localTornevanProject.Leverarm.Distance > d / 2))))
           {
              for (int i = 0; i < finalData.ShearOnAnchor.Count; i++)
              {
                 // An anchor with no tension utilisation entry is treated as having none.
                 if (i > finalData.tensionSteelFailure.betanSteel.Count - 1)
                 {
                    betan = 0;
                 }
                 else
                 {
                    betan = finalData.tensionSteelFailure.betanSteel[i];
                 }
                 // The bending resistance is reduced by the tension utilisation. For example,
                 // betan = 0.3 leaves 70 % of alpham·m0rks over the lever arm e1 + a3.
                 double nev = 1 - (betan);
                 if (nev > 0)
                 {
                    double value = ((localTornevanProject.Leverarm.Alpham * m0rks * nev) / (e1 + a3));
                    double vrds = value / gammam0rks;
                    double betasSfla = (finalData.ShearOnAnchor[i] * 0.001f) / vrds;
                    finalData.shearLeverSteelFailure.vrksla.Add(value);
                    finalData.shearLeverSteelFailure.betasSfla.Add(betasSfla);
                    finalData.shearLeverSteelFailure.vrds.Add(vrds);
                 }
                 else
                 {
                    // A fully used tension capacity gives zero lever-arm resistance and stores
                    // 99.999 as the utilisation.
                    finalData.shearLeverSteelFailure.vrksla.Add(0);
                    finalData.shearLeverSteelFailure.betasSfla.Add(99.999);
                    finalData.shearLeverSteelFailure.vrds.Add(0);
                 }
              }
              finalData.shearLeverSteelFailure.gammam0rks = gammam0rks;
              finalData.shearLeverSteelFailure.m0rks = m0rks;
              finalData.shearLeverSteelFailure.alpham = localTornevanProject.Leverarm.Alpham;
           }

              double finalVrks = 0;
              if (eurocodeSpecialCase)
              {
                 // In the special case the resistance drops by 1 % per unit of Distance. For
                 // example, 20 gives 0.8·k51·vrks.
                 finalVrks = (1 - 0.01 * (localTornevanProject.Leverarm.Distance))*k51*vrks;
              }

              for (int i = 0; i < finalData.ShearOnAnchor.Count; i++)
              {
                 if (localTornevanProject.Eurocode.enabled)
                 {
                    if (eurocodeSpecialCase)
                    {
                       // Under Eurocode each anchor's shear is scaled by 0.001 and gammavrks and
                       // divided by the applicable resistance. Outside the special case this
                       // includes k51 and alphagap.
                       finalData.shearSteelFailure.betasSteel.Add((finalData.ShearOnAnchor[i]*0.001f)*gammavrks/(finalVrks*alphaseis));
                    }
                    else
                    {
                       finalData.shearSteelFailure.betasSteel.Add((finalData.ShearOnAnchor[i]*0.001f)*gammavrks/(vrks*k51*alphagap*alphaseis));
                    }
                 }
                 else
                 {
                    // The ETAG variant omits k51 but keeps alphagap in the denominator.
                    finalData.shearSteelFailure.betasSteel.Add((finalData.ShearOnAnchor[i] * 0.001f) * gammavrks / (vrks * alphagap * alphaseis));
                 }
              }
         

           finalData.shearSteelFailure.gammavrks = gammavrks;
           finalData.shearSteelFailure.v0rks = vrks;

           // The reported vrks matches the resistance used in the utilisations above.
           if (eurocodeSpecialCase)
           {
              finalData.shearSteelFailure.vrks = finalVrks;
              finalData.shearSteelFailure.tgrout = localTornevanProject.Leverarm.Distance;
           }
           else if (localTornevanProject.Eurocode.enabled)
           {
              finalData.shearSteelFailure.vrks = vrks*k51;
           }
           else
           {
              finalData.shearSteelFailure.vrks = vrks;
           }

           if (localTornevanProject.Seismic.Enabled)
           {
              // Only the seismic design resistance carries alphaseis and alphagap.
              finalData.shearSteelFailure.vrds = (finalData.shearSteelFailure.vrks / gammavrks) * alphaseis * alphagap;
           }
           else
           {
              finalData.shearSteelFailure.vrds = (finalData.shearSteelFailure.vrks / gammavrks);
           }

           finalData.shearSteelFailure.alphaseis = alphaseis;
           finalData.shearSteelFailure.alphagap = alphagap;


           if (localTornevanProject.Eurocode.enabled)
           {
              finalData.shearSteelFailure.k51 = k51;
           }
        }

        private bool isEurocodeSpecialCase()
        {
           // The special case is possible only for Eurocode, uncracked concrete, installation 3
           // and a Distance above d/2.
           if (localTornevanProject.Eurocode.enabled && !localTornevanProject.Concrete.Cracked &&
               localTornevanProject.Leverarm.Installation == 3 &&
               localTornevanProject.Leverarm.Distance > d/2)
           {
              // In each direction, either a shear is applied or at least two anchors are slotted,
              // and the torsion Mt from ShearLoadDistribution must be exactly zero.
              bool shearWithoutTorsion = (vsd1d != 0 || arm.slottedX.Sum() >= 2) &&
                                         (vsd2d != 0 || arm.slottedY.Sum() >= 2) && Mt == 0;
              bool noTensionAndMoments = msd1d == 0 && msd2d == 0 && nsdd == 0;
              // Row spacing is checked only in directions that carry shear.
              bool spacingSufficient = (vsd1d == 0 || checkEurocodeSpecialCaseCondition3(arm.x, arm.slottedX)) &&
                                       (vsd2d == 0 || checkEurocodeSpecialCaseCondition3(arm.y, arm.slottedY));
              // The Distance must not exceed 40 or five times dnom.
              bool groutThickness = localTornevanProject.Leverarm.Distance <= 40 && localTornevanProject.Leverarm.Distance <= dnom * 5;
              return shearWithoutTorsion & noTensionAndMoments & spacingSufficient & groutThickness;
           }
           return false;
        }

        /// <summary>
        /// Checks that loaded rows of anchors are spaced more than ten diameters apart
        /// </summary>
        private bool checkEurocodeSpecialCaseCondition3(List<double> coordinates, List<int> slotted)
        {
           // Collects each distinct coordinate once if any anchor there has a nonzero slot.
           // Matching uses exact double equality.
           var loadedCoordinates = new List<double>();
           foreach (double coordinate in coordinates.Distinct().ToList())
           {
              for (int i = 0; i < coordinates.Count; i++)
              {
                 if (coordinates[i] == coordinate && slotted[i] != 0)
                 {
                    loadedCoordinates.Add(coordinates[i]);
                    break;
                 }
              }
           }

           double? previous = null;
           // Sorted loaded rows must be more than ten diameters apart. For example, with d = 12,
           // rows at 0 and 100 fail because 100 <= 120. Zero or one loaded row passes.
           foreach (double coordinate in loadedCoordinates.OrderBy(x => x))
           {
              if (previous.HasValue && coordinate - previous <= d * 10)
              {
                 return false;
              }
              previous = coordinate;
           }
           return true;
        }

        /// <summary>
        /// Evaluates Loads
        /// </summary>
        private bool Tension()
        {
            if(noTensionInProject)
            {
                //no tension in the project
                for (int i = 0; i < arm.numarm; i++)
                {
                    // Without tension, each anchor gets zero load and force so later index-based
                    // reads still find numarm entries.
                    finalData.tensionLoadOnAnchor.Add(0);
                    finalData.tensionForceOnAnchor.Add(0);
                }
            }
            else
            {
                // A failed geometry calculation stops the tension workflow with false.
                if (!GenericGeometryCalc())
                    return false;
            }
            if (localTornevanProject.Eurocode.autoCalculatedAlphasus)
            {
                if(!noTensionInProjectsus)
                {
                    GenericGeometryCalcSus();
                    // alphasus is the sustained share of total tension. A 0/0 NaN becomes 0, and
                    // ratios above 1 are capped at 1. When there is no sustained tension, the
                    // earlier alphasusCalc value is used.
                    finalData.alphasusCalc = finalData.ngsdsustot/finalData.ngsdtot;
                    if (Double.IsNaN(finalData.alphasusCalc))
                    {
                        finalData.alphasusCalc = 0;
                    }

                    if (finalData.alphasusCalc > 1)
                    {
                        finalData.alphasusCalc = 1;
                    }
                }
                alphasus = finalData.alphasusCalc;
            }
            else
            {
                finalData.alphasusCalc = alphasus;
            }


            // SetBorders also sets the edge lines and distances that the splitting and cone
            // evaluations read.
            loadedInTensionAnchorsId = new List<int>(SetBorders(finalData.tensionLoadOnAnchor));
            // When every force is zero, only EvaluateCed runs and the failure checks are skipped.
            if(finalData.tensionForceOnAnchor.All(f => f == 0))
            {
                this.EvaluateCed();
                return true;
            }


            // The evaluation and verification run only when neither methodB nor methodC is set.
            if (!methodB && !methodC)
            {
               TensionEvaluation();
               TensionVerification();
               // With seismic capacity design "b", the outcome is the result of the advanced
               // seismic check.
               if (localTornevanProject.Seismic.Enabled && localTornevanProject.Seismic.CapacityDesign == "b")
                     return VerifyAdvancedSeismicSpecialConditions();
            }
            return true;
        }

        private void TensionEvaluation()
        {
           // The cone evaluation runs before splitting, and CalculateN0rkcForEurocode reads its
           // hdeff.
           ConcreteConeFailureEval(ref finalData.tensionConcreteConeFailure, false, "Tension");
           if (Diviation == 5)
           {
              ConcreteConeFailureEval(ref finalData.dev5ConcreteConeFailure, true, "Tension");
           }
           SplittingFailureGroupEval();
           if (Diviation == 29)
           {
              CombinedFailureEval(finalData.tensionCombinedFailure, "Tension");
           }
        }

        private void TensionVerification()
        {
           // Steel tension runs before the splitting loop. It fills betanSteel and resets
           // alphaseis to 1, which the splitting check then uses.
           EvaluateCed();
           TensionSteelFailureVerification();
           int j;
           if (Diviation == 29)
           {
              for (j = 0; j < finalData.tensionCombinedFailure.combinedFailureGroup.Count; j++)
              {
                 finalData.tensionCombinedFailure.combinedFailureGroup[j].TensCombFailVal =
                    CombinedFailureVerification(ref finalData.tensionCombinedFailure, j, false);
              }
           }
           else
           {
              PullOutFailureVerification();
           }  
           for (j = 0; j < finalData.tensionConcreteConeFailure.concreteConeFailureGroup.Count; j++)
           {
              finalData.tensionConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal =
                 ConcreteConeFailureVerification(ref finalData.tensionConcreteConeFailure, false, j, false);
           }

           if (Diviation == 5)
           {
              for (j = 0; j < finalData.dev5ConcreteConeFailure.concreteConeFailureGroup.Count; j++)
              {
                 finalData.dev5ConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal =
                    ConcreteConeFailureVerification(ref finalData.dev5ConcreteConeFailure, true, j, false);
              }
           }

           // With fire enabled, no splitting check runs, and every group gets an instance built
           // with false.
           finalData.tensionsplittingFailure.verificationIsPerformed = !localTornevanProject.Fire.enabled;
           foreach (var group in finalData.tensionsplittingFailure.splittingFailureGroup)
           {
              if (finalData.tensionsplittingFailure.verificationIsPerformed)
              {
                 group.TensSplFailVal = SplittingFailureVerification(@group);
              }
              else
              {
                 group.TensSplFailVal = new SplittingFailureValues(false);
              }
           }

           if (finalData.tensionsplittingFailure.verificationIsPerformed)
           {
              if (
                 finalData.tensionsplittingFailure.splittingFailureGroup.All(@group => !@group.TensSplFailVal.calculated))
              {
                 finalData.tensionsplittingFailure.verificationIsPerformed = false;
              }
           }
        }

        /// <summary>
        /// Set borders of all anchors (min, max for x and y)
        /// </summary>
        /// <param name="LoadOnAnchor">Loads on anchors</param>
        public List<int> SetBorders(List<double> LoadOnAnchor)
        {
            // Only anchors with a positive entry count as loaded. LoadOnAnchor needs at least
            // numarm entries.
            int i;
            var tensionLoadedAnchorsId = new List<int>();
            for (i = 0; i < arm.numarm; i++)
            {
                if (LoadOnAnchor[i] > 0)
                {
                    tensionLoadedAnchorsId.Add(i);
                }
            }

            //coordinates of points where C1p, C1n, C2p, C2n are counted 
            if (tensionLoadedAnchorsId.Count > 0)
            {
                // The edge lines come from the extents of all anchors, loaded or not. For example,
                // maxX = 100 with C1p = 50 puts cxp at 150.
                minX = maxX = arm.x[0];
                minY = maxY = arm.y[0];
                for (i = 0; i < arm.numarm; i++)
                {
                    if (arm.x[i] < minX)
                    {
                        minX = arm.x[i];
                    }
                    if (arm.x[i] > maxX)
                    {
                        maxX = arm.x[i];
                    }
                    if (arm.y[i] < minY)
                    {
                        minY = arm.y[i];
                    }
                    if (arm.y[i] > maxY)
                    {
                        maxY = arm.y[i];
                    }
                }

                cxp = maxX + localTornevanProject.Edge.C1p;
                cxn = minX - localTornevanProject.Edge.C1n;
                cyp = maxY + localTornevanProject.Edge.C2p;
                cyn = minY - localTornevanProject.Edge.C2n;

                // The extents of the tension-loaded anchors give the distances to the edge lines.
                // For example, cxp = 150 with a loaded max x of 0 makes cdxp 150.
                minTensX = maxTensX = arm.x[tensionLoadedAnchorsId[0]];
                minTensY = maxTensY = arm.y[tensionLoadedAnchorsId[0]];

                for (i = 0; i < tensionLoadedAnchorsId.Count; i++)
                {
                    if (arm.x[tensionLoadedAnchorsId[i]] < minTensX)
                    {
                        minTensX = arm.x[tensionLoadedAnchorsId[i]];
                    }
                    if (arm.x[tensionLoadedAnchorsId[i]] > maxTensX)
                    {
                        maxTensX = arm.x[tensionLoadedAnchorsId[i]];
                    }
                    if (arm.y[tensionLoadedAnchorsId[i]] < minTensY)
                    {
                        minTensY = arm.y[tensionLoadedAnchorsId[i]];
                    }
                    if (arm.y[tensionLoadedAnchorsId[i]] > maxTensY)
                    {
                        maxTensY = arm.y[tensionLoadedAnchorsId[i]];
                    }
                }



                cdxp = Math.Abs(cxp - maxTensX);
                cdxn = Math.Abs(cxn - minTensX);
                cdyp = Math.Abs(cyp - maxTensY);
                cdyn = Math.Abs(cyn - minTensY);
            }

            // With no loaded anchor, the border fields keep their previous values and only the
            // empty list is returned.
            return tensionLoadedAnchorsId;
        }

        /// <summary>
        /// Evaluates edge distances 
        /// </summary>
        /// <param name="refVariable">Critical distance which determines if edge is close</param>
        public void CountCloseEdges(double refVariable)
        {
            // Resets the counters so each call reflects only the given threshold.
            dxp = dyp = dxn = dyn = dc = 0;
            cmax = cmaxxp = cmaxxn = cmaxyp = cmaxyn = 0;
            // An edge counts as close when its distance is at most refVariable, inclusive. Its
            // distance also becomes a candidate for cmax.
            if (cdxp <= refVariable)
            {
                dxp = 1;
                cmaxxp = cdxp;
            }

            if (cdxn <= refVariable)
            {
                dxn = 1;
                cmaxxn = cdxn;
            }

            if (cdyp <= refVariable)
            {
                dyp = 1;
                cmaxyp = cdyp;
            }

            if (cdyn <= refVariable)
            {
                dyn = 1;
                cmaxyn = cdyn;
            }
            dc = dxp + dxn + dyp + dyn;
            double[] arr = new [] { cmaxxp ,cmaxxn ,cmaxyp ,cmaxyn };
            // cmax is the largest close-edge distance, or 0 when none is close.
            cmax  = arr.Max() ;

        }

        /// <summary>
        /// Creates area belong to each anchor X critical distance from the anchor out of the plate
        /// </summary>
        /// <param name="refVariable">Critical distance from the anchor</param>
        public void CreateAnchorAreas(double refVariable)
        {
           // Every anchor gets a rectangle, loaded or not, so the list index equals the anchor
           // index used by SplittingFailureGroupEval.
           rectanglesList.Clear();
           double a, b;
           double width, height;
           for (int i = 0; i < arm.numarm; i++)
           {
              // Each side extends refVariable from the anchor but is clipped to the edge lines.
              // For example, x = 20, refVariable = 100, cxn = -30 and cxp = 300 give a = -30 and
              // width 150.
              if (arm.x[i] - refVariable > cxn)
              {
                 a = arm.x[i] - refVariable;
              }
              else
              {
                 a = cxn;
              }
              if (arm.x[i] + refVariable < cxp)
              {
                 width = arm.x[i] + refVariable - a;
              }
              else
              {
                 width = cxp - a;
              }

              if (arm.y[i] - refVariable > cyn)
              {
                 b = arm.y[i] - refVariable;
              }
              else
              {
                 b = cyn;
              }
              if (arm.y[i] + refVariable < cyp)
              {
                 height = arm.y[i] + refVariable - b;
              }
              else
              {
                 height = cyp - b;
              }

              var rectangle = new Rectangle(a, b, width, height);
              rectanglesList.Add(rectangle);
           }
        }
    }
}
