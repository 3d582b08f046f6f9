/*
 * Validates an anchor-plate project's loads and geometry and runs the preliminary and shear-side
 * checks of the anchor calculation. PreCheck collects integer error codes in errorList; only when
 * the list stays empty does it call PreCalcChecks, which recreates finalData, tests the shear
 * layout and stores the tension and shear distributions. Shear repeats the shear distribution and,
 * unless methodB or methodC is set, runs ShearEvaluation and then ShearVerification, whose pryout
 * step reads the cone and combined values stored just before it. PryoutFailureVerification and
 * PullOutFailureVerification both write the shared alphaseis field under seismic design and record
 * their factors in finalData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORNEVAN.Data;

namespace TORNEVAN.Calculate
{
    public partial class Calculate : ICloneable
    {

        /// <summary>
        /// Returns the axial force on anchor k from the deformation vector def. u[0] is a uniform
        /// term, while u[1] and u[2] scale with the anchor's offsets in y and x from (xg, yg); the
        /// sum is multiplied by af and omogarm and negated. A NaN or infinite result is reported as
        /// zero rather than passed on.
        /// </summary>
        private static double CalculateTension(armor_section arm, deform def, double xg, double yg, int k)
        {
            double N;
            N = -arm.af * arm.omogarm * (def.u[0] + def.u[1] * (arm.y[k] - yg) + def.u[2] * (arm.x[k] - xg));

            return (double.IsNaN(N) || double.IsInfinity(N)) ? 0.0d : N;
        }

        /// <summary>
        /// Scales by 10^digits, drops the fraction and scales back, cutting toward zero at that
        /// many decimal places: 3.14159 with 2 gives 314.159, then 314, then 3.14; -2.567 with 1
        /// gives -2.5.
        /// </summary>
        private double TruncateToSignificantDigits(double d, int digits)
        {
            double scale = Math.Pow(10, digits);
            return (Math.Truncate(d * scale) / scale);
        }

        /// <summary>
        /// Tells whether two numbers lie within maxVariance percent of the larger one; argument
        /// order does not matter because they are sorted first.
        /// </summary>
        private bool CompareCloseNumbers(double num1, double num2, double maxVariance)
        {
            // Converts the percentage to a fraction. Example: num1 = 100, num2 = 97 and
            // maxVariance = 5 give 0.05 and a band of 95 to 105; 97 falls inside, so the result is
            // true.
            maxVariance = maxVariance / 100;

            double largerNum, smallerNum;

            if (num1 > num2)
            {
                largerNum = num1;
                smallerNum = num2;
            }
            else
            {
                largerNum = num2;
                smallerNum = num1;
            }
            double varPositive, varNegative;
            // The band is built around the larger value. For negative numbers "larger" is the one
            // nearer zero; the band width uses its magnitude, so varNegative stays below
            // varPositive.
            varPositive = largerNum + Math.Abs(largerNum) * maxVariance;
            varNegative = largerNum - Math.Abs(largerNum) * maxVariance;
            
            // Both bounds are inclusive, so equal numbers, including two zeros, compare as close.
            if ((varNegative <= smallerNum) && (varPositive >= smallerNum))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Returns the error codes in the order the checks run. An empty list means the project
        /// passed and the preliminary calculation has already run. The same list is kept in
        /// errorList, which PreCalcChecks keeps adding to.
        /// </summary>
        public List<int> PreCheck()
        {
            // Replaced on every call so codes from an earlier check never carry over.
            errorList = new List<int>();
            armor_section arm = plateArm;
            polygon_section poli = platePoli;

            // A project with every design load at zero is flagged, yet the remaining checks still
            // run.
            if (localTornevanProject.DesignLoads.Nsd == 0 &&
                localTornevanProject.DesignLoads.Msd1 == 0 &&
                localTornevanProject.DesignLoads.Msd2 == 0 &&
                localTornevanProject.DesignLoads.Vsd1 == 0 &&
                localTornevanProject.DesignLoads.Vsd2 == 0 &&
                localTornevanProject.DesignLoads.Mtsd == 0)
            {
                errorList.Add(3);
            }

            // Group "W" skips every plate and anchor-layout check below; only the load-based
            // checks after this block apply to it.
            if (localTornevanProject.Anchorgroup != "W")
            {
                if (!validprofile) errorList.Add(86);

                // Group "L" needs nonzero li and le; groups "H" and "I" need nonzero anchorLayoutR
                // and basePlateR.
                if (localTornevanProject.Anchorgroup == "L" && localTornevanProject.Anchorplate.li == 0) errorList.Add(55);
                if (localTornevanProject.Anchorgroup == "L" && localTornevanProject.Anchorplate.le == 0) errorList.Add(56);

                if ((localTornevanProject.Anchorgroup == "H" || localTornevanProject.Anchorgroup == "I") && localTornevanProject.Anchorplate.anchorLayoutR == 0)
                    errorList.Add(53);

                if ((localTornevanProject.Anchorgroup == "H" || localTornevanProject.Anchorgroup == "I") && localTornevanProject.Anchorplate.basePlateR == 0)
                    errorList.Add(54);

                //Errors relative to distance from edge: 1, 87
                if (ApplicableLeverArm())
                {
                    // Code 87 applies only to a plate that is over the edge, rectangular, aligned
                    // with the axes and has loads applied over the limit distance. Any other plate
                    // shape over the edge gets code 1, wherever the loads act.
                    if (plateIsOverEdge)
                    {
                        if (plateIsRectangularAndAlignedWithAxis)
                        {
                            if (loadsPointOfApplication == LoadsPOA.OverLimitDistance)
                                errorList.Add(87);
                        }
                        else
                        {
                            errorList.Add(1);
                        }
                    }
                }

                if (localTornevanProject.Anchorplate.tfix == 0) errorList.Add(5);
                // bfix1 and bfix2 are required for every group except "H", "I" and "L". S1 is also
                // not required for "A", and S2 is required only for "C", "E", "F" and "G".
                if (localTornevanProject.Anchorgroup != "H" && localTornevanProject.Anchorgroup != "I" && localTornevanProject.Anchorgroup != "L" && localTornevanProject.Anchorplate.bfix1 == 0) errorList.Add(51);
                if (localTornevanProject.Anchorgroup != "H" && localTornevanProject.Anchorgroup != "I" && localTornevanProject.Anchorgroup != "L" && localTornevanProject.Anchorplate.bfix2 == 0) errorList.Add(52);
                if (localTornevanProject.Anchorgroup != "A" && localTornevanProject.Anchorgroup != "H" && localTornevanProject.Anchorgroup != "I" && localTornevanProject.Anchorgroup != "L" && localTornevanProject.Anchorplate.S1 == 0) errorList.Add(6);
                if ((localTornevanProject.Anchorgroup == "C" | localTornevanProject.Anchorgroup == "E" | localTornevanProject.Anchorgroup == "F" | localTornevanProject.Anchorgroup == "G") && (localTornevanProject.Anchorplate.S2 == 0)) errorList.Add(7);

                // The moment limits apply only when the clamped or mortar-layer value is above
                // zero. Here the group letter is compared case-insensitively, unlike in the checks
                // above.
                if (localTornevanProject.Leverarm.Clamped > 0 || localTornevanProject.Leverarm.MortarLayer > 0)
                {
                    switch (localTornevanProject.Anchorgroup.ToLower())
                    {
                        case "a":
                            // Group "a" takes no bending moment, so any nonzero Msd1 or Msd2 is
                            // rejected.
                            if (localTornevanProject.DesignLoads.Msd1 != 0 | localTornevanProject.DesignLoads.Msd2 != 0) errorList.Add(2);
                            break;
                        case "b":
                            if (localTornevanProject.DesignLoads.Msd1 != 0) errorList.Add(21);
                            // The permitted |Msd2| is Nsd times S1 divided by 2000 for groups "b"
                            // and "c", and by 1000 for "d" to "g". Example: Nsd = 10 and S1 = 200
                            // allow 1 for "b" but 2 for "d".
                            if (Math.Abs(localTornevanProject.DesignLoads.Msd2) > localTornevanProject.DesignLoads.Nsd * localTornevanProject.Anchorplate.S1 / 2000) errorList.Add(22);
                            break;
                        case "c":
                            // Nsd * 0.0005 * S2 equals Nsd * S2 / 2000, the same form used for
                            // Msd2 in this group, computed with a float constant.
                            if (Math.Abs((double)localTornevanProject.DesignLoads.Msd1) > (double)localTornevanProject.DesignLoads.Nsd * 0.0005f * (double)localTornevanProject.Anchorplate.S2) errorList.Add(23);
                            if (Math.Abs(localTornevanProject.DesignLoads.Msd2) > localTornevanProject.DesignLoads.Nsd * localTornevanProject.Anchorplate.S1 / 2000) errorList.Add(22);
                            break;
                        case "d":
                            // Groups "b" and "d" accept no Msd1 at all.
                            if (localTornevanProject.DesignLoads.Msd1 != 0) errorList.Add(21);
                            if (Math.Abs(localTornevanProject.DesignLoads.Msd2) > localTornevanProject.DesignLoads.Nsd * localTornevanProject.Anchorplate.S1 / 1000) errorList.Add(22);
                            break;
                        case "e":
                            if (Math.Abs((double)localTornevanProject.DesignLoads.Msd1) > (double)localTornevanProject.DesignLoads.Nsd * 0.0005f * (double)localTornevanProject.Anchorplate.S2) errorList.Add(23);
                            if (Math.Abs(localTornevanProject.DesignLoads.Msd2) > localTornevanProject.DesignLoads.Nsd * localTornevanProject.Anchorplate.S1 / 1000) errorList.Add(22);
                            break;
                        case "f":
                            if (Math.Abs(localTornevanProject.DesignLoads.Msd1) > localTornevanProject.DesignLoads.Nsd * localTornevanProject.Anchorplate.S2 / 1000) errorList.Add(23);
                            if (Math.Abs(localTornevanProject.DesignLoads.Msd2) > localTornevanProject.DesignLoads.Nsd * localTornevanProject.Anchorplate.S1 / 1000) errorList.Add(22);
                            break;
                        case "g":
                            if (Math.Abs(localTornevanProject.DesignLoads.Msd1) > localTornevanProject.DesignLoads.Nsd * localTornevanProject.Anchorplate.S2 / 1000) errorList.Add(23);
                            if (Math.Abs(localTornevanProject.DesignLoads.Msd2) > localTornevanProject.DesignLoads.Nsd * localTornevanProject.Anchorplate.S1 / 1000) errorList.Add(22);
                            break;
                    }
                }

                // Between 1 and 20 anchors are accepted.
                if (arm.numarm < 1 || arm.numarm > 20)
                    errorList.Add(15);
                // Code 14 means some anchor lies outside the plate polygon; code 17 means some
                // plate corner angle is outside 30 to 270 degrees.
                if (!CheckAnchorsPosition(poli, arm))
                    errorList.Add(14);
                if (!CheckPlateInternalAngles(poli))
                    errorList.Add(17);

                // Sums the per-anchor slotted weights in each direction. If either sum is zero,
                // code 16 is added once. ShearDistributionTest divides by these sums and only runs
                // when the list is empty, so it never sees a zero here.
                int tmpx, tmpy;
                tmpx = tmpy = 0;
                for (int i = 0; i < arm.numarm; i++)
                {
                    tmpx += arm.slottedX[i];
                    tmpy += arm.slottedY[i];
                }
                if (tmpx == 0) errorList.Add(16);
                else if (tmpy == 0) errorList.Add(16);

                // For groups "D" to "G", S1 may be at most half of (bfix1 - 16.8). With bfix1 =
                // 200 the limit is 91.6, so S1 = 95 gives code 8. The same rule applies to S2 and
                // bfix2 for "F" and "G", with code 9.
                if ((localTornevanProject.Anchorgroup == "D" | localTornevanProject.Anchorgroup == "E" | localTornevanProject.Anchorgroup == "F" | localTornevanProject.Anchorgroup == "G") && (double)localTornevanProject.Anchorplate.S1 > ((double)localTornevanProject.Anchorplate.bfix1 - 16.8f) / 2)
                {
                    errorList.Add(8);
                }
                if ((localTornevanProject.Anchorgroup == "F" | localTornevanProject.Anchorgroup == "G") && (double)localTornevanProject.Anchorplate.S2 > ((double)localTornevanProject.Anchorplate.bfix2 - 16.8f) / 2)
                {
                    errorList.Add(9);
                }

                if (localTornevanProject.Anchorgroup == "H" || localTornevanProject.Anchorgroup == "I")
                {
                    // The base plate diameter must be at least 16.8 more than the anchor layout
                    // diameter. basePlateR = 100 with anchorLayoutR = 95 gives 200 < 206.8, so
                    // code 83.
                    if ((2 * (double)localTornevanProject.Anchorplate.basePlateR < (16.8f + 2 * (double)localTornevanProject.Anchorplate.anchorLayoutR)))
                        errorList.Add(83);
                }
                else if (localTornevanProject.Anchorgroup == "L")
                {
                    if ((double)localTornevanProject.Anchorplate.le < 16.8f + (double)localTornevanProject.Anchorplate.li)
                        errorList.Add(84);
                }
                else if (localTornevanProject.Anchorgroup == "A")
                {
                    // A zero bfix1 or bfix2 skips these minimum-width checks rather than failing
                    // them.
                    if ((localTornevanProject.Anchorplate.bfix1 != 0 && localTornevanProject.Anchorplate.bfix1 < 16.8m)) errorList.Add(81);
                    if ((localTornevanProject.Anchorplate.bfix2 != 0 && localTornevanProject.Anchorplate.bfix2 < 16.8m)) errorList.Add(82);
                }
                else if (localTornevanProject.Anchorgroup == "B")
                {
                    if ((localTornevanProject.Anchorplate.bfix1 != 0 && localTornevanProject.Anchorplate.bfix1 < 16.8m + localTornevanProject.Anchorplate.S1)) errorList.Add(81);
                    if ((localTornevanProject.Anchorplate.bfix2 != 0 && localTornevanProject.Anchorplate.bfix2 < 16.8m)) errorList.Add(82);
                }
                else if (localTornevanProject.Anchorgroup == "D")
                {
                    if ((localTornevanProject.Anchorplate.bfix2 != 0 && localTornevanProject.Anchorplate.bfix2 < 16.8m)) errorList.Add(82);
                } 
                else if (localTornevanProject.Anchorgroup == "Z")
                {
                    // In this layout every anchor is measured against every plate side, including
                    // the closing side from the last vertex back to the first. Code 13 is added at
                    // most once, however many pairs are too close.
                    for (int i = 0; i < arm.x.Count; ++i)//Check each anchor
                    {
                        for (int p = 0; p < poli.numv; ++p)//Check against each poli side
                        {

                            if (CheckAnchorDistanceFromPlate(arm.x[i], arm.y[i],
                                poli.x[p], poli.y[p], poli.x[(p + 1) % poli.numv], poli.y[(p + 1) % poli.numv], 8.4M) == false
                                && errorList.Contains(13) == false)
                                errorList.Add(13);

                        }

                    }
                }
                else
                {
                    // The remaining groups need each plate width to exceed the anchor spacing in
                    // that direction by 16.8. bfix1 = 150 with S1 = 140 gives 150 < 156.8, so code
                    // 81.
                    if ((localTornevanProject.Anchorplate.bfix1 != 0 && localTornevanProject.Anchorplate.bfix1 < 16.8m + localTornevanProject.Anchorplate.S1)) errorList.Add(81);
                    if ((localTornevanProject.Anchorplate.bfix2 != 0 && localTornevanProject.Anchorplate.bfix2 < 16.8m + localTornevanProject.Anchorplate.S2)) errorList.Add(82);
                }
            }

            // Applies only to group "w" under a negative Nsd with no shear or torsion. The
            // thresholds passed are Nsd * bfix2 / 3000 for Msd1 and Nsd * bfix1 / 3000 for Msd2.
            if (localTornevanProject.DesignLoads.Vsd1 == 0 && localTornevanProject.DesignLoads.Vsd2 == 0 && localTornevanProject.DesignLoads.Mtsd == 0 && localTornevanProject.DesignLoads.Nsd < 0 && localTornevanProject.Anchorgroup.ToLower() == "w")
            {
                if (TensionTest((double)localTornevanProject.DesignLoads.Nsd * (double)localTornevanProject.Anchorplate.bfix2 / 3000, (double)localTornevanProject.DesignLoads.Nsd * (double)localTornevanProject.Anchorplate.bfix1 / 3000) == false)
                    errorList.Add(4);
            }
            if (localTornevanProject.Fire.enabled && !localTornevanProject.Reinforcement.CrackReinforcement)
            {
                errorList.Add(24);
            }

            // Nsd, Msd1 and Msd2 are each checked on their own, so code 1246 can appear up to
            // three times.
            if (localTornevanProject.Eurocode.enabled)
            {
                if (!checkSustainedLoads(localTornevanProject.DesignLoads.Nsd, localTornevanProject.SustainedLoads.Nsd))
                {
                    errorList.Add(1246);
                }
                if (!checkSustainedLoads(localTornevanProject.DesignLoads.Msd1, localTornevanProject.SustainedLoads.Msd1))
                {
                    errorList.Add(1246);
                }
                if (!checkSustainedLoads(localTornevanProject.DesignLoads.Msd2, localTornevanProject.SustainedLoads.Msd2))
                {
                    errorList.Add(1246);
                }
            }

            // The preliminary calculation runs only when the list is empty; for group "W",
            // finalData is just reset to an empty CalcData.
            if (errorList.Count == 0)
            {
                if (localTornevanProject.Anchorgroup != "W")
                    PreCalcChecks();
                else finalData = new CalcData();
            }        

            if (debugMode)
                WriteIntroResults();

            return errorList;
        }
        /// <summary>
        /// Recreates finalData and checks that the shear layout can carry the torsion. When the
        /// project has tension, it also checks serviceability, stores the tension and shear
        /// distributions and flags a layout where no anchor ends up loaded. A serviceability
        /// failure or code 85 ends the method early.
        /// </summary>
        private void PreCalcChecks()
        {
            finalData = new CalcData();
            // 84.3 is a float widened to double; rounding to two places brings it back to 84.3
            // instead of 84.30000305.
            arm.af = Math.Round(84.3f, 2);

            int old_installation = -1;
            compressionFlag = false;

            // For installation types 0 and 3, the deformation is solved as if the type were 1,
            // with an empty polygon and a zero starting vector. The original type is restored
            // right after, so the change must not escape this block.
            if (localTornevanProject.Leverarm.Installation == 0 || localTornevanProject.Leverarm.Installation == 3)
            {
                old_installation = localTornevanProject.Leverarm.Installation;
                localTornevanProject.Leverarm.Installation = 1;
                var def = new deform();
                def.u = new double[3];
                def.u[0] = 0;
                def.u[1] = 0;
                def.u[2] = 0;
                geometry_section geom = new geometry_section();
                polygon_section pol = new polygon_section();
                pol.numv = 0;
                AnchorsCentroid(arm);
                geom = Calc_geometric_characteristics(pol, false);
                // A false result sets compressionFlag. The flag is reset to false above on every
                // call, so an earlier result does not persist.
                if (!CalcDefVector(geom, geom, def))
                {
                    compressionFlag = true;
                }
                localTornevanProject.Leverarm.Installation = old_installation;
            }

            // A shear layout that cannot take torsion adds code 20 but does not stop the rest of
            // this method.
            if (!(ShearDistributionTest()))
            {
                errorList.Add(20);
            }

            if (noTensionInProject != true)
            {
                // A serviceability failure reuses code 20 and returns before any tension or shear
                // distribution is stored.
                if (!VerifySLE())
                {
                    errorList.Add(20);
                    return;
                }


                //Verify for unlikely loads
                loadedInTensionAnchorsId = new List<int>(SetBorders(finalData.tensionLoadOnAnchor));
                // Seismic capacity design option "b" needs at least one anchor in tension.
                if (localTornevanProject.Seismic.Enabled && localTornevanProject.Seismic.CapacityDesign == "b" && loadedInTensionAnchorsId.Count == 0)
                {
                    errorList.Add(85);
                    return;
                }
                ShearLoads shearResult = new ShearLoads();
                loadedInShearAnchorsId = new List<int>();
                shearResult = ShearLoadDistribution();
                // SaveGeneralShear appends to finalData's lists, which are empty here only because
                // finalData was recreated at the start of this method.
                SaveGeneralShear(shearResult);
                loadedInShearAnchorsId = new List<int>(SetBorders(finalData.ShearOnAnchor));

                // Code 19 means no anchor carries any tension force and none carries shear.
                if (finalData.tensionForceOnAnchor.All(f => f == 0) && loadedInShearAnchorsId.Any() == false)
                {
                    errorList.Add(19);
                }

            }
        }
        /// <summary>
        /// Returns false only when there is a torsional term about the shear centroid but the
        /// anchors' polar term about that centroid is zero. Example: a single shear anchor sitting
        /// exactly on the centroid.
        /// </summary>
        private bool ShearDistributionTest()
        {
            ElasticCalculation(poli);
            int Nx, Ny;
            Nx = Ny = 0;
            for (int i = 0; i < arm.numarm; i++)
            {
                Nx += arm.slottedX[i];
                Ny += arm.slottedY[i];
            }

            double xg, yg;
            xg = yg = 0;
            // x is weighted by slottedY and y by slottedX, so each centroid coordinate uses only
            // the anchors that take shear in the matching direction. Example: anchors at x = 0 and
            // 100, each with slottedY 1, give xg = 50.
            for (int i = 0; i < arm.numarm; i++)
            {
                xg += arm.x[i] * arm.slottedY[i];
                yg += arm.y[i] * arm.slottedX[i];
            }
            xg /= Ny;
            yg /= Nx;
            // Adds to mtsdd the moments of vsd1d and vsd2d, using the offsets between the shear
            // centroid computed above and the member fields this.xg and this.yg.
            double shearInXYterms = mtsdd + vsd1d * (yg - this.yg) - (vsd2d) * (xg - this.xg);
            double den = 0;

            for (int i = 0; i < arm.numarm; i++)
            {
                // Sums squared distances from the centroid, each counted only in the direction in
                // which the anchor takes shear.
                den = den + Math.Pow(arm.x[i] - xg, 2) * arm.slottedY[i] + Math.Pow(arm.y[i] - yg, 2) * arm.slottedX[i];
            }

            if (shearInXYterms != 0 && den == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns false when the moments are small against the thresholds: both magnitudes below
        /// their thresholds, or one moment exactly zero and the other below its threshold. Example:
        /// Nsd = -30 with bfix1 = bfix2 = 300 gives thresholds of magnitude 3. Msd1 = 1 with Msd2 =
        /// 2 fails, while Msd1 = 4 with Msd2 = 2 passes.
        /// </summary>
        private bool TensionTest(double CmpMsd1, double CmpMsd2)
        {
            if (Math.Abs((double)localTornevanProject.DesignLoads.Msd2) < Math.Abs(CmpMsd2) & Math.Abs((double)localTornevanProject.DesignLoads.Msd1) < Math.Abs(CmpMsd1))
            {
                return false;
            }
            if (localTornevanProject.DesignLoads.Msd2 == 0 & Math.Abs((double)localTornevanProject.DesignLoads.Msd1) < Math.Abs(CmpMsd1))
            {
                return false;
            }
            if (localTornevanProject.DesignLoads.Msd1 == 0 & Math.Abs((double)localTornevanProject.DesignLoads.Msd2) < Math.Abs(CmpMsd2))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Uses the even-odd rule: a horizontal ray from each anchor toggles ret at every side it
        /// crosses, and an odd count means inside. It returns false at the first anchor outside,
        /// and also when there are no anchors, because ret starts false.
        /// </summary>
        private bool CheckAnchorsPosition(polygon_section p, armor_section a)
        {
            int i, j;
            bool ret = false;
            for (int k = 0; k < a.numarm; k++)
            {
                ret = false;
                i = 0;
                j = p.numv - 1;
                while (i < p.numv)
                {
                    // The first test keeps only sides that straddle the anchor's y, which also
                    // prevents division by zero on horizontal sides. The second test checks that
                    // the crossing lies to the right of the anchor.
                    if (((p.y[i] > a.y[k]) != (p.y[j] > a.y[k]) && (a.x[k] < (p.x[j] - p.x[i]) * (a.y[k] - p.y[i]) / (p.y[j] - p.y[i]) + p.x[i])))
                    {
                        ret = !ret;
                    }
                    // j trails i by one vertex, so each pass tests the side from vertex j to
                    // vertex i, starting with the closing side from the last vertex to the first.
                    j = i++;
                }
                if (!ret) return ret;
            }
            return ret;
        }
        //Checks the distance from anchor to the shortest vector between Point 1 and Point 2
        private bool CheckAnchorDistanceFromPlate(double x, double y, double x1, double y1, double x2, double y2, decimal maxDist)
        {
            // Projects the anchor onto the side as a fraction vv of its length, clamps it to the
            // end points and measures from that nearest point. Example: anchor (5, 3) and side (0,
            // 0) to (10, 0) give vv = 0.5, nearest point (5, 0) and distance 3; that is below 8.4,
            // so the result is false.
            double px = x - x1;
            double py = y - y1;

            double p2x = x2 - x1;
            double p2y = y2 - y1;

            double proj = (px * p2x + py * p2y);
            double lengthsq = p2x * p2x + p2y * p2y;

            // With a zero-length side vv stays -1, so the distance is taken to the first end
            // point.
            double vv = -1;
            // in case of 0 length line
            if (lengthsq != 0)
            {
                vv = proj / lengthsq;
            }

            double ax, ay;

            if (vv < 0)
            {
                ax = x1;
                ay = y1;
            }
            else if (vv > 1)
            {
                ax = x2;
                ay = y2;
            }
            else
            {
                ax = x1 + vv * p2x;
                ay = y1 + vv * p2y;
            }

            double dx = x - ax;
            double dy = y - ay;

            // The distance is rounded to two decimals, halves away from zero, before the decimal
            // comparison; a distance equal to maxDist passes.
            if ((decimal)Math.Round(Math.Sqrt(dx * dx + dy * dy), 2, MidpointRounding.AwayFromZero) < maxDist)
                return false;
            return true;
        }
        /// <summary>
        /// For each vertex i + 1, takes the vectors toward it from the previous and from the next
        /// vertex. Acos of their normalized dot product gives the unsigned angle, and the sign of
        /// their cross product decides whether that angle or 360 minus it is used. Example: the
        /// square (0,0), (0,1), (1,1), (1,0) gives a positive cross product and 90 degrees at each
        /// corner.
        /// </summary>
        private bool CheckPlateInternalAngles(polygon_section p)
        {
            double a, b, c, d, cp;
            for (int i = 0; i < p.numv; ++i)
            {
                a = p.x[(i + 1) % p.numv] - p.x[i];
                b = p.x[(i + 1) % p.numv] - p.x[(i + 2) % p.numv];
                c = p.y[(i + 1) % p.numv] - p.y[i];
                d = p.y[(i + 1) % p.numv] - p.y[(i + 2) % p.numv];
                cp = a * d - b * c;

                double angle = Math.Acos((a * b + c * d) / (Math.Sqrt(a * a + c * c) * Math.Sqrt(b * b + d * d)));
                if (cp > 0)
                {
                    angle *= (180 / Math.PI);
                }
                else
                {
                    angle = 360 - (180 / Math.PI) * angle;
                }
                if (angle < 30 || angle > 270)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// A zero in either load counts as the same sign, and the sustained magnitude may equal but
        /// not exceed the design one. Example: design -10 passes with sustained -4, but fails with
        /// 4 or -12.
        /// </summary>
        private bool checkSustainedLoads(decimal designLoad, decimal sustainedLoad)
        {
            //Check same sign
            bool b = (designLoad * sustainedLoad) >= 0;
            bool c = Math.Abs(sustainedLoad) <= Math.Abs(designLoad);
            return b && c;

        }
        /// <summary>
        /// Builds one pryout ratio per anchor into betasPryout from the concrete cone groups and,
        /// when Diviation is 29, the combined groups too. It uses the nrkc values that
        /// ShearVerification stores just before calling it. Each ratio is nsdg * gammavrkcp / (k3 *
        /// nrkc * alphagap * alphaseis), and an anchor in no group gets 0.
        /// </summary>
        private void PryoutFailureVerification()
        {
            var concreteConeFailureList = new List<double>();
            var combinedFailureList = new List<double>();
            var concreteConeFailureIndex = new List<int>();
            var combinedFailureIndex = new List<int>();
            bool found;

            // Without seismic design, alphaseis keeps whatever value the field already holds.
            if (localTornevanProject.Seismic.Enabled)
            {
                // One anchor uses 1.0 or 0.85 and more anchors use 0.85 or 0.75, the higher value
                // in each case when undercatSeis is set.
                if (arm.numarm == 1)
                {
                    if (undercatSeis)
                    {
                        alphaseis = 1.0;
                    }
                    else
                    {
                        alphaseis = 0.85f;
                    }
                }
                else
                {
                    if (undercatSeis)
                    {
                        alphaseis = 0.85f;
                    }
                    else
                    {
                        alphaseis = 0.75;
                    }
                }
            }
            if (Diviation == 29)
            {
                // For each anchor, the lists get one entry per matching group, or 0 with index -1
                // when the anchor is in no group; they are then read by anchor position.
                for (int j = 0; j < arm.numarm; j++)
                {
                    found = false;
                    for (int i = 0; i < finalData.shearCombinedFailure.combinedFailureGroup.Count; i++)
                    {
                        if (finalData.shearCombinedFailure.combinedFailureGroup[i].anchorId.Contains(j))
                        {
                            // Example: nsdg = 6, gammavrkcp = 1.5, k3 = 2, nrkc = 10 and alphagap
                            // = alphaseis = 1 give 9 / 20 = 0.45. The ratio is also kept on the
                            // group itself.
                            finalData.shearCombinedFailure.combinedFailureGroup[i].betancombined = (finalData.shearCombinedFailure.combinedFailureGroup[i].nsdg * gammavrkcp) / (k3 * (double)finalData.shearCombinedFailure.combinedFailureGroup[i].TensCombFailVal.nrkc * alphagap * alphaseis);
                            combinedFailureList.Add(finalData.shearCombinedFailure.combinedFailureGroup[i].betancombined);
                            combinedFailureIndex.Add(i);
                            found = true;
                        }
                    }
                    if (!found)
                    {
                        combinedFailureList.Add(0);
                        combinedFailureIndex.Add(-1);
                    }

                    found = false;
                    for (int i = 0; i < finalData.shearConcreteConeFailure.concreteConeFailureGroup.Count; i++)
                    {
                        if (finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].anchorId.Contains(j))
                        {
                            finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].betanccone = (finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].nsdg * gammavrkcp) / (k3 * (double)finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.nrkc * alphagap * alphaseis);
                            concreteConeFailureList.Add(finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].betanccone);
                            concreteConeFailureIndex.Add(i);
                            found = true;
                        }
                    }

                    if (!found)
                    {
                        concreteConeFailureList.Add(0);
                        concreteConeFailureIndex.Add(-1);
                    }
                }

                for (int i = 0; i < arm.numarm; i++)
                {
                    // The larger ratio governs each anchor, and a tie goes to the combined mode.
                    // origin and nrkc or nrkpb are overwritten on each pass, so they describe the
                    // last anchor whose governing mode came from a group.
                    if (concreteConeFailureList[i] > combinedFailureList[i])
                    {
                        finalData.shearPryoutFailure.betasPryout.Add(concreteConeFailureList[i]);
                        if (concreteConeFailureIndex[i] != -1)
                        {
                            finalData.shearPryoutFailure.origin = "ConcreteCone";
                            finalData.shearPryoutFailure.nrkc = (double)finalData.shearConcreteConeFailure.concreteConeFailureGroup[concreteConeFailureIndex[i]].TensConFailVal.nrkc;
                        }
                    }
                    else
                    {
                        finalData.shearPryoutFailure.betasPryout.Add(combinedFailureList[i]);
                        if (combinedFailureIndex[i] != -1)
                        {
                            finalData.shearPryoutFailure.origin = "Combined";
                            finalData.shearPryoutFailure.nrkpb = (double)finalData.shearCombinedFailure.combinedFailureGroup[combinedFailureIndex[i]].TensCombFailVal.nrkc;
                        }
                    }
                }
            }
            else
            {
                // Without the combined mode only cone groups are used, so origin can only become
                // "ConcreteCone".
                for (int j = 0; j < arm.numarm; j++)
                {
                    found = false;
                    for (int i = 0; i < finalData.shearConcreteConeFailure.concreteConeFailureGroup.Count; i++)
                    {
                        if (finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].anchorId.Contains(j))
                        {
                            finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].betanccone = (finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].nsdg * gammavrkcp) / (k3 * (double)finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.nrkc * alphagap * alphaseis);
                            finalData.shearPryoutFailure.betasPryout.Add(finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].betanccone);
                            finalData.shearPryoutFailure.origin = "ConcreteCone";
                            finalData.shearPryoutFailure.nrkc = (double)finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.nrkc;
                            found = true;
                        }
                    }
                    if (!found)
                        finalData.shearPryoutFailure.betasPryout.Add(0);
                }
            }

            finalData.shearPryoutFailure.k3 = k3;
            finalData.shearPryoutFailure.gammavrkcp = gammavrkcp;
            finalData.shearPryoutFailure.alphagap = alphagap;
            finalData.shearPryoutFailure.alphaseis = alphaseis;
        }

        /// <summary>
        /// Fills tensionPulloutFailure with one ratio per anchor, tension load * 0.001 * gammanrkp
        /// / (effectiveNrkp * psic * alphaseis), plus the design resistance nrdp. It reads
        /// finalData.tensionLoadOnAnchor, so the tension distribution must already be stored, with
        /// at least numarm entries.
        /// </summary>
        public void PullOutFailureVerification()
        {
            if (this.localTornevanProject.Seismic.Enabled)
            {
                // The factor is 1.0 when exactly one anchor is in tension and 0.85 otherwise.
                // alphaseis is shared with PryoutFailureVerification, so whichever runs last
                // leaves its value there.
                if (this.loadedInTensionAnchorsId.Count == 1)
                {
                    this.alphaseis = 1.0;
                }
                else
                {
                    this.alphaseis = 0.85f;
                }
            }
            double effectiveNrkp;
            double betanPullout;

            effectiveNrkp = this.nrkp;//initialized with the value calculated without cracking
            // Cracked concrete switches the characteristic resistance from nrkp to ncrkp.
            if (this.localTornevanProject.Concrete.Cracked)
            {
                effectiveNrkp = this.ncrkp;//initialized with the value calculated when concrete is cracked
            }
            for (int i = 0; i < this.arm.numarm; i++)
            {
                if (this.localTornevanProject.Concrete.Cracked)
                {
                    // Example: a load of 12000 scaled by 0.001 gives 12, and times gammanrkp 1.5
                    // gives 18. With effectiveNrkp 20, psic 1 and alphaseis 1, the ratio is 0.9.
                    betanPullout = this.finalData.tensionLoadOnAnchor[i] * 0.001f * this.gammanrkp / (effectiveNrkp * psic * alphaseis);
                }
                else
                {
                    betanPullout = this.finalData.tensionLoadOnAnchor[i] * 0.001f * this.gammanrkp / (effectiveNrkp * psic * alphaseis);
                }

                this.finalData.tensionPulloutFailure.betanPullout.Add(betanPullout);
                // These summary fields are rewritten with the same values for each anchor.
                this.finalData.tensionPulloutFailure.alphaseis = this.alphaseis;
                this.finalData.tensionPulloutFailure.gammanrkp = this.gammanrkp;
                this.finalData.tensionPulloutFailure.local_nrkp = effectiveNrkp;
                this.finalData.tensionPulloutFailure.psic = this.psic;
                // nrdp is effectiveNrkp * psic / gammanrkp, multiplied by alphaseis only under
                // seismic design; 20 * 1 / 1.5 gives about 13.33.
                if (this.localTornevanProject.Seismic.Enabled)
                {
                    this.finalData.tensionPulloutFailure.nrdp = effectiveNrkp * psic / gammanrkp * alphaseis;
                }
                else
                {
                    this.finalData.tensionPulloutFailure.nrdp = effectiveNrkp * psic / gammanrkp;
                } 
            }

        }
        /// <summary>
        /// Redistributes shear onto the anchors and appends it to finalData. If any anchor carries
        /// shear and neither methodB nor methodC is set, it evaluates and then verifies the shear
        /// failure modes. Every shown path returns true.
        /// </summary>
        private bool Shear()
        {
            ShearLoads shearResult = new ShearLoads();
            shearResult = ShearLoadDistribution();
            // SaveGeneralShear appends, so finalData's shear lists keep what they held before plus
            // this distribution.
            SaveGeneralShear(shearResult);
            loadedInShearAnchorsId = new List<int>(SetBorders(finalData.ShearOnAnchor));

            if (loadedInShearAnchorsId.Count == 0)
            {
                //No Shear
                return true;
            }

            // ShearEvaluation runs before ShearVerification, which reads finalData's cone,
            // combined and edge-case lists.
            if (!methodB && !methodC)
            {
                ShearEvaluation();
                ShearVerification();
            }

            return true;

        }
        /// <summary>
        /// Uses the "Shear1" label when the x and y shear components each keep one sign across all
        /// anchors, and "Shear2" otherwise. The label goes to the cone evaluation and, when
        /// Diviation is 29, to the combined evaluation; edge evaluation runs in either case.
        /// </summary>
        private void ShearEvaluation()
        {
            if (CheckShearSameSign())//Loads have the same sign
            {
                ConcreteConeFailureEval(ref finalData.shearConcreteConeFailure, false, "Shear1");
                if (Diviation == 29)
                    CombinedFailureEval(finalData.shearCombinedFailure, "Shear1");

            }
            else//Loads do not have the same sign
            {
                ConcreteConeFailureEval(ref finalData.shearConcreteConeFailure, false, "Shear2");
                if (Diviation == 29)
                    CombinedFailureEval(finalData.shearCombinedFailure, "Shear2");

            }
            ConcreteEdgeFailureEval();
        }
        /// <summary>
        /// Pryout reads the nrkc values that the cone and combined loops store on each group, so
        /// PryoutFailureVerification must follow those loops. Edge verification then runs for each
        /// failure body within each edge case.
        /// </summary>
        private void ShearVerification()
        {
            ShearSteelFailureVerification();

            for (int i = 0; i < finalData.shearConcreteConeFailure.concreteConeFailureGroup.Count; i++)
            {
                finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal = ConcreteConeFailureVerification(ref finalData.shearConcreteConeFailure, false, i, true);
            }
            if (Diviation == 29)
            {
                for (int i = 0; i < finalData.shearCombinedFailure.combinedFailureGroup.Count; i++)
                {
                    finalData.shearCombinedFailure.combinedFailureGroup[i].TensCombFailVal = CombinedFailureVerification(ref finalData.shearCombinedFailure, i, true);
                }
            }
            PryoutFailureVerification();

            for (int i = 0; i < finalData.edgeCaseList.Count; i++)
            {
                for (int j = 0; j < finalData.edgeCaseList[i].shearFailBodyList.Count; j++)
                {
                    finalData.edgeCaseList[i].shearFailBodyList[j].shearEdgeFailureVal = ConcreteEdgeFailureVerification(i, j);
                }
            }
        }
        /// <summary>
        /// Copies the distribution into finalData's four parallel lists, one entry per anchor in
        /// totalShear order. shearX, shearY and shearAngle must be at least as long as totalShear.
        /// </summary>
        private void SaveGeneralShear(ShearLoads shearData)
        {
            for (int i = 0; i < shearData.totalShear.Count; i++)
            {
                finalData.ShearOnAnchor.Add(shearData.totalShear[i]);
                finalData.ShearLoadX.Add(shearData.shearX[i]);
                finalData.ShearLoadY.Add(shearData.shearY[i]);
                finalData.ShearAngleOnAnchor.Add(shearData.shearAngle[i]);
            }
        }
        /// <summary>
        /// A product of maximum and minimum that is not negative means the component never changes
        /// sign; zero counts as either sign. Example: x loads -2, 0, 3 give -6, so the result is
        /// false. Max and Min throw on an empty list, so SaveGeneralShear must have filled the
        /// lists first.
        /// </summary>
        private bool CheckShearSameSign()
        {
            bool retValX = false;
            bool retValY = false;

            if (finalData.ShearLoadX.Max() * finalData.ShearLoadX.Min() >= 0)
                retValX = true;
            if (finalData.ShearLoadY.Max() * finalData.ShearLoadY.Min() >= 0) retValY = true;
            return retValX && retValY;
        }
     }
}
