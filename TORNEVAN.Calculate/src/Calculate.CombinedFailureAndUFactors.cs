/*
 * Computes combined pull-out and concrete failure values for groups of loaded anchors, then
 * reduces per-anchor utilization ratios to a pass or fail result. CombinedFailureEval derives
 * hdeff, sdcrn, cdcrn and a0cn into a CombinedFailure record and builds anchor areas from that
 * cdcrn. It then hands off to a tension routine or one of two shear routines, which append
 * CombinedFailureGroup entries to finalData. CombinedFailureVerification reads one of those groups
 * by index and writes its betancombined back through the ref parameter. CombinedUtilizationFactors
 * gathers every failure mode's beta per anchor, builds the maximum lists and checks them against
 * limits, returning 1 or 0. The methods share many fields of the partial class (arm, finalData,
 * anchorGroups, minTensX and the others, psisus, alphaseis), and each step reads what earlier
 * steps left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORNEVAN.Project;
using TORNEVAN.Data;

namespace TORNEVAN.Calculate
{
    public partial class Calculate : ICloneable
    {
        //Glowne obliczenia
        //============================================================
        public double CheckCollinearity(List<int> anchorsPoints)
        {
            //Szczególny przypadek 2 punktow spelnia zawsze kryterium kiedy liczymy go jako taki a nie jako
            //punkt przegięcia tylko wtedy gdy zostaną przyjete i policzona ze wzoru ponizej
            if (anchorsPoints.Count == 2)
            {
                // With exactly two anchors the collinearity test is skipped and the result is
                // simply their Euclidean distance; for example, anchors at (0,0) and (30,40) give
                // 50.
                return Math.Sqrt(Math.Pow(arm.x[anchorsPoints[0]] - arm.x[anchorsPoints[1]], 2) + Math.Pow(arm.y[anchorsPoints[0]] - arm.y[anchorsPoints[1]], 2));
            }

            //Pętla sprawdzająca czy wszytkie kotwy leża na jednej prostej
            //korzystam tu z faktu że trzy punkty sa na jednej prostej jeśli poniższa zależnośc jest prawdziwa
            //(xa-xb)(yb-yc) = (ya-yb)(xb-xc) , gdzie a,b,c należy do zbioru (1..numarm)
            //jak widać powyżej można zapisać to też jako wyznacznik równy 0

            double leftPointX, leftPointY, rightPointX, rightPointY;
            // Each window of three consecutive list entries is tested. All windows passing means
            // every anchor lies on one line, in list order or not. Callers only reach this method
            // for groups with more than one anchor.
            for (int i = 0; i < anchorsPoints.Count - 2; i++)
            {

                // This is the zero-determinant test written as two cross products. For (0,0),
                // (10,10) and (20,20) both sides equal (0-10)*(0-20) = 200 and (0-20)*(0-10) =
                // 200, so the points count as collinear.
                if (!((arm.y[anchorsPoints[i]] - arm.y[anchorsPoints[i + 1]]) * (arm.x[anchorsPoints[i]] - arm.x[anchorsPoints[i + 2]]) ==
                    (arm.y[anchorsPoints[i]] - arm.y[anchorsPoints[i + 2]]) * (arm.x[anchorsPoints[i]] - arm.x[anchorsPoints[i + 1]])))
                {
                    // -1 tells callers that the anchors are not collinear; both group routines
                    // then fall back to CalcConvexHull for s.
                    return -1;
                }
            }
            //teraz gdy teoria spawdzona wyznaczamy s ze wzoru na długość odcinka łączącego 
            //początek i koniec , tutaj nie mnoży się razy 2 bo jest rozgałęzione w środku dlatego dzielimy na liczbę
            leftPointX = rightPointX = arm.x[anchorsPoints[0]];
            // Both endpoints start at the first anchor, so the scan below can only move them
            // outward along the line.
            leftPointY = rightPointY = arm.y[anchorsPoints[0]];

            //pętla sprawdzająca który zestaw xy jest najmniejszym xy(te mniejsze) i najpowiekszym xy(razem te duze)
            for (int i = 1; i < anchorsPoints.Count; i++)
            {
                // The left endpoint is the point with the smallest x, with ties broken by the
                // smaller y. The tie rule is what still finds the ends of a vertical line, where
                // every x is equal.
                if (arm.x[anchorsPoints[i]] < leftPointX)
                {
                    leftPointX = arm.x[anchorsPoints[i]];
                    leftPointY = arm.y[anchorsPoints[i]];
                }
                else if (arm.x[anchorsPoints[i]] == leftPointX)
                {
                    if (arm.y[anchorsPoints[i]] < leftPointY)
                    {
                        leftPointX = arm.x[anchorsPoints[i]];
                        leftPointY = arm.y[anchorsPoints[i]];
                    }
                }



                // The right endpoint mirrors the left one: largest x, with ties broken by the
                // larger y.
                if (arm.x[anchorsPoints[i]] > rightPointX)
                {
                    rightPointX = arm.x[anchorsPoints[i]];
                    rightPointY = arm.y[anchorsPoints[i]];
                }
                else if (arm.x[anchorsPoints[i]] == rightPointX)
                {
                    if (arm.y[anchorsPoints[i]] > rightPointY)
                    {
                        rightPointX = arm.x[anchorsPoints[i]];
                        rightPointY = arm.y[anchorsPoints[i]];
                    }
                }
            }

            // Dividing the end-to-end length by the number of gaps gives an average spacing. For
            // example, three collinear anchors at x = 0, 10 and 30 on y = 0 give 30 / 2 = 15.
            return Math.Sqrt(Math.Pow(rightPointX - leftPointX, 2) + Math.Pow(rightPointY - leftPointY, 2)) / (anchorsPoints.Count - 1);
        }

        /// <summary>
        /// Derives the reference values for the combined check and then builds the groups for the
        /// requested load case. scrNp comes from d and tRkucr by one of two formulas, chosen by the
        /// Eurocode flag, and is capped at 3 * hefcalc. If CountCloseEdges reports more than two
        /// close edges in dc, hdeff is scaled down by cmax / cdcrn, and sdcrn and cdcrn follow from
        /// it. The record's final cdcrn is the value used to build the anchor areas.
        /// </summary>
        private void CombinedFailureEval(CombinedFailure resultData, string tensionORshear)
        {
            if(localTornevanProject.Eurocode.enabled)
            {
                // psisus stays 1 unless alphasus exceeds psi0sus. For example, psi0sus 0.6 and
                // alphasus 0.8 give 0.6 + 1 - 0.8 = 0.8. The field is shared with
                // CombinedFailureVerification, which recomputes it the same way.
                psisus = 1;
                if (alphasus > psi0sus)
                {
                    psisus = psi0sus + 1 - alphasus;
                }
                // On the Eurocode path, psisus scales tRkucr under the square root, so a lower
                // psisus shrinks scrNp.
                scrNp = 7.3f * d * Math.Pow(psisus * tRkucr, 0.5);              
            }
            else
            {
                // Example: d = 12 and tRkucr = 7.5 give 20 * 12 * 1 = 240.
                scrNp = 20 * d * Math.Pow(tRkucr / 7.5, 0.50);
            }
            // ccrNp is taken from the uncapped scrNp, while cdcrn below is taken after the cap.
            ccrNp = scrNp / 2;



            // Example: hefcalc = 70 gives a cap of 210, so an scrNp of 240 becomes 210.
            if (scrNp > 3 * hefcalc)
            {
                scrNp = 3 * hefcalc;
            }



            // These fields keep the unreduced values; resultData receives either these or the
            // edge-reduced set chosen below.
            hdeff = hefcalc;
            sdcrn = scrNp;
            cdcrn = scrNp / 2;
            // dc - liczba krawedzi ktore przylegaja do anch groups z odleglosci cdcrn

            CountCloseEdges(cdcrn);
            // Example for the reduction: cmax = 100, hefcalc = 70 and cdcrn = 105 give hdeff =
            // 66.67, sdcrn = 66.67 / 70 * 210 = 200 and cdcrn = 100. cdcrn therefore ends up equal
            // to cmax.
            if (dc > 2)
            {
                resultData.hdeff = cmax * hefcalc / cdcrn;
                resultData.sdcrn = resultData.hdeff / hefcalc * sdcrn;
                resultData.cdcrn = 0.5 * resultData.sdcrn;
            }
            else
            {
                resultData.hdeff = hdeff;
                resultData.sdcrn = sdcrn;
                resultData.cdcrn = cdcrn;
            }
            // a0cn is the square of sdcrn (200 gives 40000) and is the divisor in the nrkpb
            // formula of CombinedFailureVerification.
            resultData.a0cn = Math.Pow(resultData.sdcrn, 2);


            // The areas are built from the final, possibly reduced cdcrn, so this call has to
            // follow the branch above.
            CreateAnchorAreas(resultData.cdcrn);

            CombinedFailureGroupEval(tensionORshear);

        }

        public void CombinedFailureGroupEval(string tensionORshear)
        {
            // Only the exact, case-sensitive strings "Tension", "Shear1" and "Shear2" do anything;
            // any other value leaves finalData unchanged.
            if (tensionORshear == "Tension") TensionCombinedFailureGroupEval();

            else if (tensionORshear == "Shear1") Shear1CombinedFailureGroupEval();

            else if (tensionORshear == "Shear2") Shear2CombinedFailureGroupEval();
        }


        /// <summary>
        /// For each group that CreateAnchorGroups forms from the tension-loaded anchors, this
        /// appends a CombinedFailureGroup and fills its edge distances, summed load nsdg, area acn,
        /// eccentricities enx and eny, and spacing s. The new entry is read back as
        /// combinedFailureGroup[i], so the list must be empty on entry for indices to match
        /// anchorGroups.
        /// </summary>
        public void TensionCombinedFailureGroupEval()
        {
            CreateAnchorGroups(loadedInTensionAnchorsId);
            for (int i = 0; i < anchorGroups.Count; i++)
            {
                CombinedFailureGroup cfGroup = new CombinedFailureGroup();
                finalData.tensionCombinedFailure.combinedFailureGroup.Add(cfGroup);


                double centerX, centerY;

                AreaCalculator ac = new AreaCalculator();

                centerX = centerY = 0;
                // minTensX, maxTensX, minTensY and maxTensY are shared class fields. They are
                // seeded with the first anchor so that the min/max scan starts from a real
                // coordinate rather than zero.
                minTensX = maxTensX = arm.x[anchorGroups[i].anchorsInvolved[0]];
                minTensY = maxTensY = arm.y[anchorGroups[i].anchorsInvolved[0]];
                for (int j = 0; j < anchorGroups[i].anchorsInvolved.Count; j++)
                {
                    finalData.tensionCombinedFailure.combinedFailureGroup[i].anchorId.Add(anchorGroups[i].anchorsInvolved[j]);
                    //zliczanie sumy sil dla kazdej grupy
                    if (arm.x[anchorGroups[i].anchorsInvolved[j]] < minTensX)
                        minTensX = arm.x[anchorGroups[i].anchorsInvolved[j]];
                    if (arm.x[anchorGroups[i].anchorsInvolved[j]] > maxTensX)
                        maxTensX = arm.x[anchorGroups[i].anchorsInvolved[j]];
                    if (arm.y[anchorGroups[i].anchorsInvolved[j]] < minTensY)
                        minTensY = arm.y[anchorGroups[i].anchorsInvolved[j]];
                    if (arm.y[anchorGroups[i].anchorsInvolved[j]] > maxTensY)
                        maxTensY = arm.y[anchorGroups[i].anchorsInvolved[j]];

                    // The rectangles' qx and qy are summed here and divided by the anchor count
                    // below, giving their mean, which is the reference point for the
                    // eccentricities.
                    centerX += rectanglesList[anchorGroups[i].anchorsInvolved[j]].qx;
                    centerY += rectanglesList[anchorGroups[i].anchorsInvolved[j]].qy;

                    // Every anchor's rectangle goes into one AreaCalculator; its Calculate result
                    // becomes the group's acn.
                    ac.AddRectangle(rectanglesList[anchorGroups[i].anchorsInvolved[j]]);

                    // nsdg is the sum of the tension loads on the group's anchors and is the
                    // numerator of betancombined later.
                    finalData.tensionCombinedFailure.combinedFailureGroup[i].nsdg += finalData.tensionLoadOnAnchor[anchorGroups[i].anchorsInvolved[j]];
                }

                // Each gcd value is the distance from the group's outermost anchor coordinate to
                // cxp, cxn, cyp or cyn. For example, cxp = 500 and maxTensX = 420 give 80.
                // CombinedFailureVerification uses the smallest of the four.
                finalData.tensionCombinedFailure.combinedFailureGroup[i].gcdxp = Math.Abs(cxp - maxTensX);
                finalData.tensionCombinedFailure.combinedFailureGroup[i].gcdxn = Math.Abs(cxn - minTensX);
                finalData.tensionCombinedFailure.combinedFailureGroup[i].gcdyp = Math.Abs(cyp - maxTensY);
                finalData.tensionCombinedFailure.combinedFailureGroup[i].gcdyn = Math.Abs(cyn - minTensY);

                // Turns the sums into mean positions.
                centerX /= anchorGroups[i].anchorsInvolved.Count;
                centerY /= anchorGroups[i].anchorsInvolved.Count;

                finalData.tensionCombinedFailure.combinedFailureGroup[i].acn = ac.Calculate();

                //Enx zlicza sume iloczynow sil dzialajacych na kotwy, a ich mimosrodami
                for (int j = 0; j < anchorGroups[i].anchorsInvolved.Count; j ++)
                {
                    // Each term is the anchor's offset from the mean multiplied by its load.
                    // Example: anchors at qx 0 and 100 carry loads 10 and 30, so the mean is 50
                    // and the sum is (50 - 0) * 10 + (50 - 100) * 30 = -1000.
                    finalData.tensionCombinedFailure.combinedFailureGroup[i].enx += (centerX - rectanglesList[anchorGroups[i].anchorsInvolved[j]].qx) * finalData.tensionLoadOnAnchor[anchorGroups[i].anchorsInvolved[j]];
                    finalData.tensionCombinedFailure.combinedFailureGroup[i].eny += (centerY - rectanglesList[anchorGroups[i].anchorsInvolved[j]].qy) * finalData.tensionLoadOnAnchor[anchorGroups[i].anchorsInvolved[j]];
                }

                // Dividing by nsdg and taking the absolute value gives the load-weighted
                // eccentricity: -1000 / 40 gives 25. When every load in the group is zero, the 0/0
                // division leaves NaN.
                finalData.tensionCombinedFailure.combinedFailureGroup[i].enx = Math.Abs(finalData.tensionCombinedFailure.combinedFailureGroup[i].enx / finalData.tensionCombinedFailure.combinedFailureGroup[i].nsdg);
                finalData.tensionCombinedFailure.combinedFailureGroup[i].eny = Math.Abs(finalData.tensionCombinedFailure.combinedFailureGroup[i].eny / finalData.tensionCombinedFailure.combinedFailureGroup[i].nsdg);

                //teraz rozgraniczenie na przypadek z jedną kotwą w grupie i jesli o wiecej
                if (anchorGroups[i].anchorsInvolved.Count == 1)
                {
                    // A single anchor has no spacing. With s = 0 and one anchor, psignp in
                    // CombinedFailureVerification comes out as 1.
                    finalData.tensionCombinedFailure.combinedFailureGroup[i].s = 0;
                }
                else
                {
                    //tutaj wystepuje wyznaczanie s i sprawdzanie czy solidny wielokat zadziala                  
                    finalData.tensionCombinedFailure.combinedFailureGroup[i].s = CheckCollinearity(anchorGroups[i].anchorsInvolved);
                    // The -1 sentinel from CheckCollinearity switches to the convex hull value for
                    // non-collinear groups.
                    if (finalData.tensionCombinedFailure.combinedFailureGroup[i].s == -1)
                    {
                        finalData.tensionCombinedFailure.combinedFailureGroup[i].s = CalcConvexHull(anchorGroups[i].anchorsInvolved);
                    }

                }

            }
        }


        /// <summary>
        /// Mirrors the tension routine for shear-loaded anchors, appending to
        /// finalData.shearCombinedFailure with the same indexing rule. Eccentricities are fixed at
        /// zero, and nsdg is the magnitude of the group's summed X and Y shear components.
        /// </summary>
        public void Shear1CombinedFailureGroupEval()
        {
            //for przechodzi przez anchorgroups
            CreateAnchorGroups(loadedInShearAnchorsId);
            for (int i = 0; i < anchorGroups.Count; i++)
            {
                CombinedFailureGroup cfGroup = new CombinedFailureGroup();
                finalData.shearCombinedFailure.combinedFailureGroup.Add(cfGroup);


                double centerX, centerY;
                AreaCalculator ac = new AreaCalculator();

                //AcGroup
                centerX = centerY = 0;
                // This reuses the shared minTens and maxTens fields even though the loads here are
                // shear.
                minTensX = maxTensX = arm.x[anchorGroups[i].anchorsInvolved[0]];
                minTensY = maxTensY = arm.y[anchorGroups[i].anchorsInvolved[0]];

                //for przechodzi po wszystkich kotwach tworzy liste do shearCombinedFailure
                for (int j = 0; j < anchorGroups[i].anchorsInvolved.Count; j++)
                {
                    finalData.shearCombinedFailure.combinedFailureGroup[i].anchorId.Add(anchorGroups[i].anchorsInvolved[j]);
                    if (arm.x[anchorGroups[i].anchorsInvolved[j]] < minTensX)
                        minTensX = arm.x[anchorGroups[i].anchorsInvolved[j]];
                    if (arm.x[anchorGroups[i].anchorsInvolved[j]] > maxTensX)
                        maxTensX = arm.x[anchorGroups[i].anchorsInvolved[j]];
                    if (arm.y[anchorGroups[i].anchorsInvolved[j]] < minTensY)
                        minTensY = arm.y[anchorGroups[i].anchorsInvolved[j]];
                    if (arm.y[anchorGroups[i].anchorsInvolved[j]] > maxTensY)
                        maxTensY = arm.y[anchorGroups[i].anchorsInvolved[j]];

                    // In this routine centerX and centerY accumulate the ShearLoadX and ShearLoadY
                    // sums, not positions.
                    centerX += finalData.ShearLoadX[anchorGroups[i].anchorsInvolved[j]];
                    centerY += finalData.ShearLoadY[anchorGroups[i].anchorsInvolved[j]];

                    ac.AddRectangle(rectanglesList[anchorGroups[i].anchorsInvolved[j]]);
                }
                finalData.shearCombinedFailure.combinedFailureGroup[i].acn = ac.Calculate();
                finalData.shearCombinedFailure.combinedFailureGroup[i].gcdxp = Math.Abs(cxp - maxTensX);
                finalData.shearCombinedFailure.combinedFailureGroup[i].gcdxn = Math.Abs(cxn - minTensX);
                finalData.shearCombinedFailure.combinedFailureGroup[i].gcdyp = Math.Abs(cyp - maxTensY);
                finalData.shearCombinedFailure.combinedFailureGroup[i].gcdyn = Math.Abs(cyn - minTensY);

                finalData.shearCombinedFailure.combinedFailureGroup[i].enx = 0;
                finalData.shearCombinedFailure.combinedFailureGroup[i].eny = 0;

                // Example: summed components of 30 and 40 give nsdg = 50.
                finalData.shearCombinedFailure.combinedFailureGroup[i].nsdg = Math.Sqrt(Math.Pow(centerX, 2) + Math.Pow(centerY, 2)); //suma sil po x + suma sil po y

                if (anchorGroups[i].anchorsInvolved.Count == 1)
                {
                    finalData.shearCombinedFailure.combinedFailureGroup[i].s = 0;
                }
                else
                {
                    // s is found exactly as in the tension routine: average spacing for collinear
                    // anchors, otherwise the convex hull value.
                    finalData.shearCombinedFailure.combinedFailureGroup[i].s = CheckCollinearity(anchorGroups[i].anchorsInvolved);
                    if (finalData.shearCombinedFailure.combinedFailureGroup[i].s == -1)
                    {
                        finalData.shearCombinedFailure.combinedFailureGroup[i].s = CalcConvexHull(anchorGroups[i].anchorsInvolved);
                    }
                }
            }
        }

        /// <summary>
        /// First computes each group's area, then emits one CombinedFailureGroup per anchor into
        /// finalData.shearCombinedFailure. Each entry gets an equal share of its group's area, nsdg
        /// from ShearOnAnchor, and zero s and eccentricities. Entries are appended rather than
        /// indexed, so this routine does not rely on the list starting empty.
        /// </summary>
        public void Shear2CombinedFailureGroupEval() 
        {

            CreateAnchorGroups(loadedInShearAnchorsId);

            // initCombinedFailure is local scratch; only the per-anchor entries built from it
            // reach finalData.
            CombinedFailure initCombinedFailure = new CombinedFailure();
            AreaCalculator ac;

            for (int i = 0; i < anchorGroups.Count; i++)
            {
                CombinedFailureGroup initGroup = new CombinedFailureGroup();
                initCombinedFailure.combinedFailureGroup.Add(initGroup);

                //AcGroup
                ac = new AreaCalculator();
                for (int j = 0; j < anchorGroups[i].anchorsInvolved.Count; j++)
                {
                    initCombinedFailure.combinedFailureGroup[i].anchorId.Add(anchorGroups[i].anchorsInvolved[j]);
                    ac.AddRectangle(rectanglesList[anchorGroups[i].anchorsInvolved[j]]);
                }
                // The area is computed once for the whole group before it is split per anchor.
                initCombinedFailure.combinedFailureGroup[i].acn = ac.Calculate();
            }
            for (int i = 0; i < initCombinedFailure.combinedFailureGroup.Count; i++)
            {
                for(int j = 0; j < initCombinedFailure.combinedFailureGroup[i].anchorId.Count; j++)
                {
                    CombinedFailureGroup cfGroup = new CombinedFailureGroup();
                    // Example: a group of 4 anchors with acn 40000 gives each anchor 10000.
                    cfGroup.acn = initCombinedFailure.combinedFailureGroup[i].acn / initCombinedFailure.combinedFailureGroup[i].anchorId.Count;
                    cfGroup.anchorId.Add(initCombinedFailure.combinedFailureGroup[i].anchorId[j]);
                    // With a single anchor, min and max collapse to its own coordinates, so each
                    // gcd is that anchor's own distance to the corresponding edge value.
                    minTensX = maxTensX = arm.x[initCombinedFailure.combinedFailureGroup[i].anchorId[j]];
                    minTensY = maxTensY = arm.y[initCombinedFailure.combinedFailureGroup[i].anchorId[j]];

                    cfGroup.gcdxp = Math.Abs(cxp - maxTensX);
                    cfGroup.gcdxn = Math.Abs(cxn - minTensX);
                    cfGroup.gcdyp = Math.Abs(cyp - maxTensY);
                    cfGroup.gcdyn = Math.Abs(cyn - minTensY);

                    cfGroup.enx = 0;
                    cfGroup.eny = 0;
                    cfGroup.s = 0;
                    // nsdg is the anchor's own shear load, so each entry is checked as a
                    // one-anchor group.
                    cfGroup.nsdg = finalData.ShearOnAnchor[initCombinedFailure.combinedFailureGroup[i].anchorId[j]];

                    finalData.shearCombinedFailure.combinedFailureGroup.Add(cfGroup);
                }
            }
        }



        /// <summary>
        /// Computes resistances for group cont of CombFailStruct and writes that group's
        /// betancombined. It needs hdeff, sdcrn, cdcrn and a0cn from CombinedFailureEval, plus the
        /// group's acn, gcd values, enx, eny, s and nsdg from a group routine. pryout chooses other
        /// seismic factors and applies alphagap to the design values. The returned object carries
        /// the intermediate factors for reporting.
        /// </summary>
        public ConcreteConeFailureValues CombinedFailureVerification(ref CombinedFailure CombFailStruct, int cont, bool pryout = false)
        {
            double psignpBase;
            ConcreteConeFailureValues outFailureValues = new ConcreteConeFailureValues();

            //przyspieszenia sejsmiczne
            if (localTornevanProject.Seismic.Enabled)
            {
                // alphaseis depends on the number of tension-loaded anchors, not on this group.
                // When seismic is off it is not set here and keeps its current field value, which
                // still enters the betancombined ratio below.
                if (loadedInTensionAnchorsId.Count == 1)
                {
                    alphaseis = 1;
                }
                else
                {
                    alphaseis = 0.85f;
                }

                // With pryout, the choice depends instead on arm.numarm and undercatSeis and
                // overrides the value set just above.
                if (pryout)
                {
                    if (arm.numarm == 1)
                    {
                        if (undercatSeis)
                            alphaseis = 1;
                        else
                            alphaseis = 0.85f;
                    }
                    else
                    {
                        if (undercatSeis)
                            alphaseis = 0.85f;
                        else
                            alphaseis = 0.75f;
                    }
                }
            }
            outFailureValues.alphaseis = alphaseis;
            outFailureValues.alphagap = alphagap;
            // OBLICZENIA

            if (localTornevanProject.Eurocode.enabled)
            {
                psisus = 1;
                if (alphasus > psi0sus)
                {
                    psisus = psi0sus + 1 - alphasus;
                }
                // On the Eurocode path the base resistance is additionally scaled by psisus,
                // computed just above the same way as in CombinedFailureEval.
                n0rkp = psisus * Math.PI * d * CombFailStruct.hdeff * tRk * psic;
            }
            else
            {
                n0rkp = Math.PI * d * CombFailStruct.hdeff * tRk * psic;
            }
            //podrzucenie wyniku
            outFailureValues.psisus = psisus;
            // The base value n0rkp is reported under the name n0rkc.
            outFailureValues.n0rkc = n0rkp;


            // minc becomes the smallest of the group's four edge distances.
            minc = CombFailStruct.combinedFailureGroup[cont].gcdxp;
            if (CombFailStruct.combinedFailureGroup[cont].gcdxn < minc)
                minc = CombFailStruct.combinedFailureGroup[cont].gcdxn;
            if (CombFailStruct.combinedFailureGroup[cont].gcdyp < minc)
                minc = CombFailStruct.combinedFailureGroup[cont].gcdyp;
            if (CombFailStruct.combinedFailureGroup[cont].gcdyn < minc)
                minc = CombFailStruct.combinedFailureGroup[cont].gcdyn;

            psisn = 1;
            // Example: minc 50 and cdcrn 100 give 0.7 + 0.3 * 0.5 = 0.85. Any minc at or beyond
            // cdcrn leaves psisn at 1.
            if (minc < CombFailStruct.cdcrn)
                psisn = 0.7f + 0.3f * minc / CombFailStruct.cdcrn;

            outFailureValues.psisn = psisn;

            psiren = 1;

            // psiren is 1 when dist_re is at least 150, or when dia is at most 10 and dist_re is
            // at least 100. Otherwise it depends on hefcalc.
            if (dist_re >= 150 || (dia <= 10 && dist_re >= 100))
            {
                psiren = 1;
            }
            else
            {
                psiren = 1;
                // Example: hefcalc = 70 gives 0.5 + 70 / 200 = 0.85. Depths of 100 or more keep 1.
                if (hefcalc < 100)
                {
                    psiren = 0.5 + hefcalc / 200;
                }
            }

            outFailureValues.psiren = psiren;

            // Example: enx = 25 and sdcrn = 200 give 1 / (1 + 0.25) = 0.8. Zero eccentricity, as
            // in both shear routines, gives 1.
            psiecn1 = 1 / (1 + 2 * (CombFailStruct.combinedFailureGroup[cont].enx / CombFailStruct.sdcrn));
            psiecn2 = 1 / (1 + 2 * (CombFailStruct.combinedFailureGroup[cont].eny / CombFailStruct.sdcrn));
            outFailureValues.psiecn = psiecn1 * psiecn2; //obsluga mimosrodu

            psignp = 0.0;
            if (localTornevanProject.Eurocode.enabled)
            {
                // The gamma constant is chosen by the cracked-concrete flag and sets the trkcalc
                // value that tRk is compared with.
                double gamma = 11; // 11 12.5
                if (localTornevanProject.Concrete.Cracked)
                    gamma = 7.7f; // 7.7 8.8
                trkcalc = gamma / (Math.PI * d) * Math.Pow(CombFailStruct.hdeff * fck, 0.5);

                // With n anchors the base is sqrt(n) - (sqrt(n) - 1) * (tRk / trkcalc)^1.5,
                // floored at 1. Example: n = 4 and a ratio of 0.25 give 2 - 1 * 0.125 = 1.875.
                psignpBase = Math.Pow(CombFailStruct.combinedFailureGroup[cont].anchorId.Count, 0.5) - (Math.Pow(CombFailStruct.combinedFailureGroup[cont].anchorId.Count, 0.5) - 1) * Math.Pow((tRk / trkcalc), 1.5);
                if (psignpBase < 1)
                    psignpBase = 1;

                // The base is pulled toward 1 by sqrt(s / sdcrn). Example: s = 50 and sdcrn = 200
                // give a factor of 0.5, so 1.875 - 0.5 * 0.875 = 1.4375.
                psignp = psignpBase - Math.Pow(CombFailStruct.combinedFailureGroup[cont].s / CombFailStruct.sdcrn, 0.5) * (psignpBase - 1);
            }
            else
            {
                double gamma = 3.2f;
                if (localTornevanProject.Concrete.Cracked)
                    gamma = 2.3f;

                // Outside the Eurocode path the ratio is d * tRk over gamma * sqrt(hdeff *
                // fckcube), with the same sqrt(n) form and floor.
                psignpBase = Math.Pow(CombFailStruct.combinedFailureGroup[cont].anchorId.Count, 0.5) - (Math.Pow(CombFailStruct.combinedFailureGroup[cont].anchorId.Count, 0.5) - 1) * Math.Pow((d * tRk) / (gamma * Math.Pow(CombFailStruct.hdeff * fckcube, 0.5)), 1.5);
                if (psignpBase < 1)
                    psignpBase = 1;

                psignp = psignpBase - Math.Pow(CombFailStruct.combinedFailureGroup[cont].s / CombFailStruct.sdcrn, 0.5) * (psignpBase - 1);
            }
            // If s is larger than sdcrn, the root exceeds 1 and can push psignp below 1; this
            // floor restores 1.
            if (psignp < 1)
                psignp = 1;

            outFailureValues.psignp = psignp;

            // The base resistance is scaled by the area ratio acn / a0cn and by all four factors.
            // Example: acn 20000 with a0cn 40000 halves it before the factors apply.
            nrkpb = n0rkp * CombFailStruct.combinedFailureGroup[cont].acn * outFailureValues.psisn * outFailureValues.psiren * outFailureValues.psiecn * outFailureValues.psignp /
                CombFailStruct.a0cn; //do raportu
            outFailureValues.nrkc = nrkpb; //do raportu
            outFailureValues.gammanrkc = gammanrkc; //do raportu

            // vrkcp is derived from nrkc through k3 alone.
            outFailureValues.vrkcp = outFailureValues.nrkc * k3;

            if (localTornevanProject.Seismic.Enabled)
            {
                // In the seismic case both design values are divided by their partial factors and
                // multiplied by alphaseis. alphagap is applied on top only for pryout.
                outFailureValues.nrdpb = nrkpb / gammanrkc * alphaseis;
                outFailureValues.vrdcp = (outFailureValues.vrkcp / gammavrkcp) * alphaseis;

                if (pryout)
                {
                    outFailureValues.nrdpb *= alphagap;
                    outFailureValues.vrdcp *= alphagap;
                }
            }
            else
            {
                outFailureValues.nrdpb = nrkpb / gammanrkc;
                outFailureValues.vrdcp = (outFailureValues.vrkcp / gammavrkcp);
            }

            // betancombined = nsdg * gammanrkc / (nrkpb * alphaseis). Example: nsdg 20, gammanrkc
            // 1.5, nrkpb 40 and alphaseis 1 give 0.75. A zero denominator stores -1 instead of
            // dividing.
            if (nrkpb * alphaseis == 0)
                CombFailStruct.combinedFailureGroup[cont].betancombined = -1;
            else
                CombFailStruct.combinedFailureGroup[cont].betancombined = CombFailStruct.combinedFailureGroup[cont].nsdg * gammanrkc / (nrkpb * alphaseis);

            return outFailureValues;
        }

        /// <summary>
        /// Returns 1 when the design passes and 0 otherwise. Methods B and C are decided only by
        /// their own betaf values. The other path first fills betasOnSingleAnchors, then builds the
        /// steel, non-steel and total maxima in that order, because each step reads lists the
        /// previous one appended. betaCombinedMaxPDF is compared against 100, unlike the other
        /// limits of 1.
        /// </summary>
        private int CombinedUtilizationFactors()
        {
            if (methodB || methodC)
            {
                return EvaluateBandCBeta();
            }

            // Every later list is indexed by anchor number, so this must run first and the lists
            // must start empty.
            SetAllBetaForAnchors();
            //Oblicznie współczynników wynikowych stopni wykorzystania dla ekstremalnego rozciagania
            TensionSteelFailureUFactor();
            // Besides building betaShearSteelMax, this sets the leverarm, shear and eurocode
            // fields read further down.
            ShearSteelFailureUFactor();
            CombinedSteelFailureUFactor();

            TensionNoSteelUFactor();
            ShearMaxUFactor();
            CombinedNoSteelUFactor();

            TotalCombinedUFactor();
            SetSingleMaxValueForPDF();

            // The seismic path returns from here and never reaches the lever-arm check below.
            if (localTornevanProject.Seismic.Enabled)
            {
                if (!localTornevanProject.Eurocode.enabled)
                {
                    // Without the Eurocode flag, the seismic check leaves out the three steel
                    // maxima.
                    if (finalData.totalCombined.betaTensionMaxPDF <= 1 && finalData.totalCombined.betaShearMaxPDF <= 1 &&
                        finalData.totalCombined.betaCombinedMaxPDF <= 100)
                    {
                        finalData.totalCombined.approved = true;
                    }
                }
                else
                {
                    if (finalData.totalCombined.betaTensionMaxPDF <= 1 && finalData.totalCombined.betaShearMaxPDF <= 1 &&
                   finalData.totalCombined.betaCombinedMaxPDF <= 100 && finalData.totalCombined.betaTensionSteelMaxPDF <= 1
                   && finalData.totalCombined.betaShearSteelMaxPDF <= 1 &&
                   finalData.totalCombined.betaCombinedSteelPDF <= 1)
                    {
                        finalData.totalCombined.approved = true;
                    }

                }

                // The scaling down happens only after the limit check and only in the seismic
                // path.
                finalData.totalCombined.betaCombinedMaxPDF /= 100;
                if (finalData.totalCombined.approved)
                {
                    return 1;
                }
                return 0;
            }


            //Oceny

            if (leverarm && shear && eurocode)
            {
                // When lever arm, shear and Eurocode all hold, betassfla was left out of
                // betaShearSteelMax, so the winning anchor's betassfla is checked here on its own;
                // a value over 1 fails immediately.
                if (finalData.totalCombined.betasOnSingleAnchors.betassfla[finalData.winningAnchorIndex] > 1)
                {
                    return 0;
                }
            }

            // Non-seismic approval needs all six maxima within their limits: five of them at most
            // 1 and the combined value at most 100.
            if (finalData.totalCombined.betaTensionMaxPDF <= 1 && finalData.totalCombined.betaShearMaxPDF <= 1 &&
                finalData.totalCombined.betaCombinedMaxPDF <= 100 && finalData.totalCombined.betaTensionSteelMaxPDF <= 1
                && finalData.totalCombined.betaShearSteelMaxPDF <= 1 &&
                finalData.totalCombined.betaCombinedSteelPDF <= 1)
            {
                finalData.totalCombined.approved = true;
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Picks the anchor with the largest betaf as the winning anchor and stores that value
        /// times 100 as a whole number. Convert.ToInt64 rounds to the nearest integer, so 0.987
        /// becomes 99 and 1.004 becomes 100, which still passes the limit of 100.
        /// </summary>
        private int EvaluateBandCBeta()
        {
            if (methodB)
            {
                finalData.winningAnchorIndex = finalData.methodBVerifications.betaf.IndexOf(finalData.methodBVerifications.betaf.Max());
                finalData.totalCombined.betaCombinedMaxPDF = Convert.ToInt64(finalData.methodBVerifications.betaf.Max() * 100);
            }
            else if (methodC)
            {
                finalData.winningAnchorIndex = finalData.methodCVerifications.betaf.IndexOf(finalData.methodCVerifications.betaf.Max());
                finalData.totalCombined.betaCombinedMaxPDF = Convert.ToInt64(finalData.methodCVerifications.betaf.Max() * 100);
            }

            // The reported anchor number is one-based.
            finalData.totalCombined.winningAnchorPDF = finalData.winningAnchorIndex + 1;

            if (finalData.totalCombined.betaCombinedMaxPDF <= 100)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// For each anchor 0 to numarm - 1, appends values to the per-mode lists in
        /// betasOnSingleAnchors. Non-empty lists from the per-anchor modes are read directly by
        /// anchor index. The group-based modes search for the groups that contain the anchor, and a
        /// mode with no data or no matching group contributes 0. Later methods index these lists by
        /// anchor number, so they rely on one entry per anchor.
        /// </summary>
        private void SetAllBetaForAnchors()
        {
            //ustalenie współczynnika dla pull-outa, zwracaj zero jeżeli nie ma pull-outa
            for (int i = 0; i < arm.numarm; i++)
            {
                if (finalData.tensionSteelFailure.betanSteel.Count != 0)
                {
                    finalData.totalCombined.betasOnSingleAnchors.betansteel.Add(finalData.tensionSteelFailure.betanSteel[i]);
                }
                else
                {
                    finalData.totalCombined.betasOnSingleAnchors.betansteel.Add(0);
                }

                if (finalData.tensionPulloutFailure.betanPullout.Count != 0)
                {
                    finalData.totalCombined.betasOnSingleAnchors.betanpullout.Add(finalData.tensionPulloutFailure.betanPullout[i]);
                }
                else
                {
                    finalData.totalCombined.betasOnSingleAnchors.betanpullout.Add(0);
                }

                bool done = false;
                // The search does not stop at the first match, so every group containing the
                // anchor appends a value.
                for (int j = 0; j < finalData.tensionConcreteConeFailure.concreteConeFailureGroup.Count; j++)
                {
                    if (finalData.tensionConcreteConeFailure.concreteConeFailureGroup[j].anchorId.Contains(i))
                    {

                        //at 5 deviation. we take steaper cone value instead of consrtucted one
                        if (Diviation == (double)Convert.ToDecimal(5))
                        {
                            // When Diviation is 5, each matching dev5 group contributes the larger
                            // of its betanccone and the tension group's value; 0.6 against 0.7
                            // adds 0.7.
                            for (int k = 0; k < finalData.dev5ConcreteConeFailure.concreteConeFailureGroup.Count; k++)
                            {
                                if (finalData.dev5ConcreteConeFailure.concreteConeFailureGroup[k].anchorId.Contains(i))
                                {
                                    if (finalData.tensionConcreteConeFailure.concreteConeFailureGroup[j].betanccone <
                                        finalData.dev5ConcreteConeFailure.concreteConeFailureGroup[k].betanccone)
                                    {
                                        finalData.totalCombined.betasOnSingleAnchors.betanccone.Add(finalData.dev5ConcreteConeFailure.concreteConeFailureGroup[k].betanccone);
                                    }
                                    else
                                    {
                                        finalData.totalCombined.betasOnSingleAnchors.betanccone.Add(finalData.tensionConcreteConeFailure.concreteConeFailureGroup[j].betanccone);
                                    }
                                }
                            }
                            // done is set even when no dev5 group contains the anchor, in which
                            // case this branch appends nothing for it.
                            done = true;
                        }
                        else
                        {
                            finalData.totalCombined.betasOnSingleAnchors.betanccone.Add(finalData.tensionConcreteConeFailure.concreteConeFailureGroup[j].betanccone);
                            done = true;
                        }
                    }
                }
                if (!done)
                {
                    finalData.totalCombined.betasOnSingleAnchors.betanccone.Add(0);
                }

                done = false;
                for (int j = 0; j < finalData.tensionCombinedFailure.combinedFailureGroup.Count; j++)
                {
                    if (finalData.tensionCombinedFailure.combinedFailureGroup[j].anchorId.Contains(i))
                    {
                        finalData.totalCombined.betasOnSingleAnchors.betancombined.Add(finalData.tensionCombinedFailure.combinedFailureGroup[j].betancombined);
                        done = true;
                    }
                }
                if (!done)
                {
                    finalData.totalCombined.betasOnSingleAnchors.betancombined.Add(0);
                }
                // When splitting was not verified, 0 is appended without searching the groups.
                if (!finalData.tensionsplittingFailure.verificationIsPerformed)
                {
                    finalData.totalCombined.betasOnSingleAnchors.betansplit.Add(0);
                }
                else
                {
                    done = false;
                    for (int j = 0; j < finalData.tensionsplittingFailure.splittingFailureGroup.Count; j++)
                    {
                        if (finalData.tensionsplittingFailure.splittingFailureGroup[j].anchorId.Contains(i))
                        {
                            finalData.totalCombined.betasOnSingleAnchors.betansplit.Add(finalData.tensionsplittingFailure.splittingFailureGroup[j].betansplit);
                            done = true;
                        }
                    }
                    if (!done)
                    {
                        finalData.totalCombined.betasOnSingleAnchors.betansplit.Add(0);
                    }
                }

                if (finalData.shearSteelFailure.betasSteel.Count != 0)
                {
                    finalData.totalCombined.betasOnSingleAnchors.betassteel.Add(finalData.shearSteelFailure.betasSteel[i]);
                }
                else
                {
                    finalData.totalCombined.betasOnSingleAnchors.betassteel.Add(0);
                }

                if (finalData.shearLeverSteelFailure.betasSfla.Count != 0)
                {
                    finalData.totalCombined.betasOnSingleAnchors.betassfla.Add(finalData.shearLeverSteelFailure.betasSfla[i]);
                }
                else
                {
                    finalData.totalCombined.betasOnSingleAnchors.betassfla.Add(0);
                }

                if (finalData.shearPryoutFailure.betasPryout.Count != 0)
                {
                    finalData.totalCombined.betasOnSingleAnchors.betaspryout.Add(finalData.shearPryoutFailure.betasPryout[i]);
                }
                else
                {
                    finalData.totalCombined.betasOnSingleAnchors.betaspryout.Add(0);
                }

                // The edge value is the largest betasedge over every edge case and failure body
                // containing the anchor. Starting at 0 means that negative values never win and an
                // anchor with no body gets 0.
                double maxbetasedge = 0;
                for (int k = 0; k < finalData.edgeCaseList.Count; k++)
                {
                    for (int l = 0; l < finalData.edgeCaseList[k].shearFailBodyList.Count; l++)
                    {
                        if (finalData.edgeCaseList[k].shearFailBodyList[l].anchorId.Contains(i) && maxbetasedge < finalData.edgeCaseList[k].shearFailBodyList[l].betasedge)
                        {
                            maxbetasedge = finalData.edgeCaseList[k].shearFailBodyList[l].betasedge;
                        }
                    }
                }
                finalData.totalCombined.betasOnSingleAnchors.betasedge.Add(maxbetasedge);
            }
        }

        /// <summary>
        /// Copies each anchor's betansteel unchanged into betaTensionSteelMax.
        /// </summary>
        private void TensionSteelFailureUFactor()
        {
            for (int i = 0; i < finalData.totalCombined.betasOnSingleAnchors.betansteel.Count; i++)
            {
                finalData.totalCombined.betaTensionSteelMax.Add(finalData.totalCombined.betasOnSingleAnchors.betansteel[i]);
            }
        }

        /// <summary>
        /// leverarm is true when Installation is above zero, and shear when either Vsd1 or Vsd2 is
        /// non-zero. When all three flags hold, only betassteel is kept, because betassfla is
        /// checked separately. Otherwise the larger of the two is kept, so 0.4 and 0.6 give 0.6.
        /// </summary>
        private void ShearSteelFailureUFactor()
        {
            leverarm = localTornevanProject.Leverarm.Installation > 0;
            shear = localTornevanProject.DesignLoads.Vsd1 != 0 || localTornevanProject.DesignLoads.Vsd2 != 0;
            eurocode = localTornevanProject.Eurocode.enabled;

            for (int i = 0; i < arm.numarm; i++)
            {
                if (leverarm && shear && eurocode)
                {
                    finalData.totalCombined.betaShearSteelMax.Add(finalData.totalCombined.betasOnSingleAnchors.betassteel[i]);
                }
                else
                {
                    if (finalData.totalCombined.betasOnSingleAnchors.betassteel[i] >=
                        finalData.totalCombined.betasOnSingleAnchors.betassfla[i])
                    {
                        finalData.totalCombined.betaShearSteelMax.Add(finalData.totalCombined.betasOnSingleAnchors.betassteel[i]);
                    }
                    else
                    {
                        finalData.totalCombined.betaShearSteelMax.Add(finalData.totalCombined.betasOnSingleAnchors.betassfla[i]);
                    }
                }
            }
        }

        /// <summary>
        /// With seismic and Eurocode together, the tension and shear steel ratios are added;
        /// otherwise their squares are added. Example: 0.6 and 0.5 give 1.1 in the first case and
        /// 0.61 in the second.
        /// </summary>
        private void CombinedSteelFailureUFactor()
        {
            for (int i = 0; i < arm.numarm; i++)
            {
                if (localTornevanProject.Seismic.Enabled && localTornevanProject.Eurocode.enabled)
                {
                    finalData.totalCombined.betaCombinedSteel.Add(finalData.totalCombined.betaTensionSteelMax[i] + finalData.totalCombined.betaShearSteelMax[i]);
                }
                else
                {
                    finalData.totalCombined.betaCombinedSteel.Add(Math.Pow(finalData.totalCombined.betaTensionSteelMax[i], 2) + Math.Pow(finalData.totalCombined.betaShearSteelMax[i], 2));
                }
            }
        }

        /// <summary>
        /// Each anchor's tension maximum is the largest of its pullout, combined, cone and
        /// splitting betas. Steel is added to the comparison only in the seismic case without
        /// Eurocode. maxBeta is reset to the pullout value for each anchor, so the initial -1 never
        /// survives. Example: pullout 0.3, combined -1, cone 0.5 and split 0 give 0.5.
        /// </summary>
        private void TensionNoSteelUFactor()
        {
            double maxBeta = -1;
            for (int i = 0; i < arm.numarm; i++)
            {
                //zapisanie do zmiennej bety z kotwy i
                maxBeta = finalData.totalCombined.betasOnSingleAnchors.betanpullout[i];

                //petla sprawdzajaca czy nie utworzyla sie wieksza wartosc od wyszukanej juz niszczacej
                if (finalData.totalCombined.betasOnSingleAnchors.betancombined[i] > maxBeta)
                {
                    // A betancombined of -1 from a zero resistance loses to any non-negative
                    // pullout value.
                    maxBeta = finalData.totalCombined.betasOnSingleAnchors.betancombined[i];
                }

                if (finalData.totalCombined.betasOnSingleAnchors.betanccone[i] > maxBeta)
                {
                    maxBeta = finalData.totalCombined.betasOnSingleAnchors.betanccone[i];
                }

                if (finalData.totalCombined.betasOnSingleAnchors.betansplit[i] > maxBeta)
                {
                    maxBeta = finalData.totalCombined.betasOnSingleAnchors.betansplit[i];
                }

                if (localTornevanProject.Seismic.Enabled)
                {
                    if (!localTornevanProject.Eurocode.enabled)
                    {
                        if (finalData.totalCombined.betasOnSingleAnchors.betansteel[i] > maxBeta) //dodajemy sprawdzenie steel failure dla sejsmiki bez eurocode
                        {
                            maxBeta = finalData.totalCombined.betasOnSingleAnchors.betansteel[i];
                        }
                    }
                }

                finalData.totalCombined.betaTensionMax.Add(maxBeta);
            }
        }
    }

}
