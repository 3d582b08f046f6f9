/*
 * Evaluates concrete cone failure for an anchor layout. ConcreteConeFailureEval sets the effective
 * depth, spacing and edge distance and calls CreateAnchorAreas, then dispatches on the mode string
 * to a group routine. The group routines split the loaded anchors with CreateAnchorGroups and
 * store, for each group, the union area, the edge distances from its outermost anchors, the acting
 * load and, for tension, the load eccentricities. ConcreteConeFailureVerification turns one stored
 * group, chosen by index, into characteristic and design resistances and writes that group's
 * utilization back into it. Intermediate values such as minc, psisn, n0rkc and nrkc are kept in
 * shared fields of the class.
 */
namespace TORNEVAN.Calculate
{
    using System;
    using TORNEVAN.Data;
    using TORNEVAN.Data.Enums;

    public partial class Calculate
    {
        /// <summary>
        /// tensionORshear selects the mode. "MethodB" takes depth and spacing straight from heff
        /// and the cracked or uncracked spacing; the other modes reduce them near close edges. The
        /// tension and Shear1 routines index new entries by group number, so resultData must arrive
        /// with an empty group list.
        /// </summary>
        void ConcreteConeFailureEval(ref ConcreteConeFailure resultData, bool dev5secondCycle, string tensionORshear)
        {

            if (tensionORshear == "MethodB")
            {
                resultData.hdeff = heff;
                if (localTornevanProject.Concrete.Cracked) resultData.sdcrn = sccr;
                else resultData.sdcrn = scr;
            }
            else
            {
                double heffsteel = 0, heffsteel2 = 0;
                if (dev5secondCycle)
                {
                    // In the second cycle the spacing is 3·heff and the edge distance 1.5·heff,
                    // and the edge distance is passed as the close-edge threshold.
                    heffsteel = 3 * heff;
                    heffsteel2 = 1.5 * heff;
                    CountCloseEdges(heffsteel2);
                }
                else
                {
                    CountCloseEdges(ccrn);
                }

                // dc is read right after CountCloseEdges. With more than two close edges the depth
                // is scaled by the largest edge distance cmax. Example: heff 100, cmax 120, ccrn
                // 150 and scrn 300 give hdeff 80 and sdcrn 240; in the second cycle 1.5·heff is
                // 150 and 3·heff is 300, giving the same result.
                if (dc > 2)
                {
                    if (dev5secondCycle)
                    {
                        resultData.hdeff = (cmax * heff) / heffsteel2;
                        resultData.sdcrn = (resultData.hdeff / heff) * heffsteel;
                    }
                    else
                    {
                        resultData.hdeff = (cmax * heff) / ccrn;
                        resultData.sdcrn = (resultData.hdeff / heff) * scrn;
                    }
                }
                else
                {
                    // With two or fewer close edges the depth stays heff and the spacing is not
                    // reduced.
                    if (dev5secondCycle)
                    {
                        resultData.hdeff = heff;
                        resultData.sdcrn = heffsteel;
                    }
                    else
                    {
                        resultData.hdeff = heff;
                        resultData.sdcrn = scrn;
                    }
                }
            }
            // The edge distance is half the spacing and the reference area is the spacing squared,
            // so sdcrn 240 gives cdcrn 120 and a0cn 57600. CreateAnchorAreas is called with cdcrn
            // before the group routines, which read rectanglesList.
            resultData.cdcrn = 0.5 * resultData.sdcrn;
            resultData.a0cn = Math.Pow(resultData.sdcrn, 2);
            CreateAnchorAreas(resultData.cdcrn);
            ConcreteConeFailureGroupEval(ref resultData, tensionORshear);


        }

        public void ConcreteConeFailureGroupEval(ref ConcreteConeFailure resultData, string tensionORshear)
        {
            // Any other mode string leaves the group list untouched. MethodB reuses the tension
            // routine over the anchors loaded in combination.
            if (tensionORshear == "Tension")
                TensionConcreteConeFailureGroupEval(ref resultData, loadedInTensionAnchorsId);
            else if (tensionORshear == "MethodB")
                TensionConcreteConeFailureGroupEval(ref resultData, loadedInCombinationAnchorsId);
            else if (tensionORshear == "Shear1")
                Shear1ConcreteConeFailureGroupEval(ref resultData);
            else if (tensionORshear == "Shear2")
                Shear2ConcreteConeFailureGroupEval(ref resultData);
        }

        /// <summary>
        /// CreateAnchorGroups receives the anchor ids and anchorGroups is read right after.
        /// singleConcreteGroup is set here and later read by the verification for psimn.
        /// </summary>
        public void TensionConcreteConeFailureGroupEval(ref ConcreteConeFailure resultData, System.Collections.Generic.List<int> anchorsId)
        {
            int i, j;
            double sumx, sumy;

            CreateAnchorGroups(anchorsId);
            singleConcreteGroup = true;
            if (anchorGroups.Count > 1) singleConcreteGroup = false;

            for (j = 0; j < anchorGroups.Count; j++)
            {
                // The new entry is reached afterwards as index j, which matches only when the list
                // was empty on entry.
                ConcreteConeFailureGroup temp = new ConcreteConeFailureGroup();
                resultData.concreteConeFailureGroup.Add(temp);
                AreaCalculator calculator = new AreaCalculator();
                sumx = sumy = 0;

                // The first anchor seeds the group's bounding box, so each group needs at least
                // one anchor. The box is kept in the shared fields minTensX to maxTensY.
                minTensX = maxTensX = arm.x[anchorGroups[j].anchorsInvolved[0]];
                minTensY = maxTensY = arm.y[anchorGroups[j].anchorsInvolved[0]];


                for (i = 0; i < anchorGroups[j].anchorsInvolved.Count; i++)
                {
                    resultData.concreteConeFailureGroup[j].anchorId.Add(anchorGroups[j].anchorsInvolved[i]);


                    if (arm.x[anchorGroups[j].anchorsInvolved[i]] < minTensX)
                        minTensX = arm.x[anchorGroups[j].anchorsInvolved[i]];
                    if (arm.x[anchorGroups[j].anchorsInvolved[i]] > maxTensX)
                        maxTensX = arm.x[anchorGroups[j].anchorsInvolved[i]];

                    if (arm.y[anchorGroups[j].anchorsInvolved[i]] < minTensY)
                        minTensY = arm.y[anchorGroups[j].anchorsInvolved[i]];
                    if (arm.y[anchorGroups[j].anchorsInvolved[i]] > maxTensY)
                        maxTensY = arm.y[anchorGroups[j].anchorsInvolved[i]];

                    sumx += rectanglesList[anchorGroups[j].anchorsInvolved[i]].qx;
                    sumy += rectanglesList[anchorGroups[j].anchorsInvolved[i]].qy;

                    // Every rectangle of the group goes to one calculator, so overlapping cones
                    // are counted once in acn. nsdg collects the group's total tension.
                    calculator.AddRectangle(rectanglesList[anchorGroups[j].anchorsInvolved[i]]);
                    resultData.concreteConeFailureGroup[j].nsdg += finalData.tensionLoadOnAnchor[anchorGroups[j].anchorsInvolved[i]];
                }



                resultData.concreteConeFailureGroup[j].acn = calculator.Calculate();
                // Edge distances are taken from the outermost anchors: the largest x to cxp, the
                // smallest x to cxn, and likewise in y.
                resultData.concreteConeFailureGroup[j].gcdxp = Math.Abs(cxp - maxTensX);
                resultData.concreteConeFailureGroup[j].gcdxn = Math.Abs(cxn - minTensX);
                resultData.concreteConeFailureGroup[j].gcdyp = Math.Abs(cyp - maxTensY);
                resultData.concreteConeFailureGroup[j].gcdyn = Math.Abs(cyn - minTensY);


                // sumx and sumy become the mean rectangle centre, and each anchor's load-weighted
                // offset from it is summed.
                sumx /= anchorGroups[j].anchorsInvolved.Count;
                sumy /= anchorGroups[j].anchorsInvolved.Count;
                // calculating enx and eny
                for (i = 0; i < anchorGroups[j].anchorsInvolved.Count; i++)
                {
                    resultData.concreteConeFailureGroup[j].enx += ((sumx - rectanglesList[anchorGroups[j].anchorsInvolved[i]].qx) * finalData.tensionLoadOnAnchor[anchorGroups[j].anchorsInvolved[i]]);
                    resultData.concreteConeFailureGroup[j].eny += ((sumy - rectanglesList[anchorGroups[j].anchorsInvolved[i]].qy) * finalData.tensionLoadOnAnchor[anchorGroups[j].anchorsInvolved[i]]);
                }

                // Dividing by the total load gives the eccentricity of the resultant. Example:
                // centres at 0 and 100 with loads 30 and 10 give a mean of 50, a sum of 50·30 −
                // 50·10 = 1000, and enx = 1000/40 = 25.
                resultData.concreteConeFailureGroup[j].enx = Math.Abs(resultData.concreteConeFailureGroup[j].enx / resultData.concreteConeFailureGroup[j].nsdg);
                resultData.concreteConeFailureGroup[j].eny = Math.Abs(resultData.concreteConeFailureGroup[j].eny / resultData.concreteConeFailureGroup[j].nsdg);
            }
        }

        /// <summary>
        /// Works like the tension routine but over the shear-loaded anchors. Eccentricity is zero
        /// and the group load is the resultant of the summed X and Y shear components.
        /// </summary>
        public void Shear1ConcreteConeFailureGroupEval(ref ConcreteConeFailure resultData)
        {
            int i, j;
            double sumx, sumy;

            CreateAnchorGroups(loadedInShearAnchorsId);

            for (j = 0; j < anchorGroups.Count; j++)
            {
                ConcreteConeFailureGroup temp = new ConcreteConeFailureGroup();
                resultData.concreteConeFailureGroup.Add(temp);
                AreaCalculator calculator = new AreaCalculator();
                sumx = sumy = 0;

                minTensX = maxTensX = arm.x[anchorGroups[j].anchorsInvolved[0]];
                minTensY = maxTensY = arm.y[anchorGroups[j].anchorsInvolved[0]];

                for (i = 0; i < anchorGroups[j].anchorsInvolved.Count; i++)
                {
                    resultData.concreteConeFailureGroup[j].anchorId.Add(anchorGroups[j].anchorsInvolved[i]);

                    if (arm.x[anchorGroups[j].anchorsInvolved[i]] < minTensX)
                        minTensX = arm.x[anchorGroups[j].anchorsInvolved[i]];
                    if (arm.x[anchorGroups[j].anchorsInvolved[i]] > maxTensX)
                        maxTensX = arm.x[anchorGroups[j].anchorsInvolved[i]];

                    if (arm.y[anchorGroups[j].anchorsInvolved[i]] < minTensY)
                        minTensY = arm.y[anchorGroups[j].anchorsInvolved[i]];
                    if (arm.y[anchorGroups[j].anchorsInvolved[i]] > maxTensY)
                        maxTensY = arm.y[anchorGroups[j].anchorsInvolved[i]];

                    sumx += finalData.ShearLoadX[anchorGroups[j].anchorsInvolved[i]];
                    sumy += finalData.ShearLoadY[anchorGroups[j].anchorsInvolved[i]];

                    calculator.AddRectangle(rectanglesList[anchorGroups[j].anchorsInvolved[i]]);
                }



                resultData.concreteConeFailureGroup[j].acn = calculator.Calculate();
                resultData.concreteConeFailureGroup[j].gcdxp = Math.Abs(cxp - maxTensX);
                resultData.concreteConeFailureGroup[j].gcdxn = Math.Abs(cxn - minTensX);
                resultData.concreteConeFailureGroup[j].gcdyp = Math.Abs(cyp - maxTensY);
                resultData.concreteConeFailureGroup[j].gcdyn = Math.Abs(cyn - minTensY);
                resultData.concreteConeFailureGroup[j].enx = 0;
                resultData.concreteConeFailureGroup[j].eny = 0;
                // Example: summed components of 3 and 4 give nsdg 5.
                resultData.concreteConeFailureGroup[j].nsdg = Math.Sqrt(Math.Pow(sumx, 2) + Math.Pow(sumy, 2));

            }
        }
        /// <summary>
        /// Produces one entry per shear-loaded anchor instead of one per group, and appends the
        /// entries to resultData.
        /// </summary>
        public void Shear2ConcreteConeFailureGroupEval(ref ConcreteConeFailure resultData)
        {


            int i, j;
            ConcreteConeFailureGroup temp;
            // This scratch result only collects each group's members and union area.
            ConcreteConeFailure shearConcreteConeFailure1 = new ConcreteConeFailure();
            CreateAnchorGroups(loadedInShearAnchorsId);
            for (j = 0; j < anchorGroups.Count; j++)
            {
                temp = new ConcreteConeFailureGroup();
                shearConcreteConeFailure1.concreteConeFailureGroup.Add(temp);
                AreaCalculator calculator = new AreaCalculator();

                for (i = 0; i < anchorGroups[j].anchorsInvolved.Count; i++)
                {
                    shearConcreteConeFailure1.concreteConeFailureGroup[j].anchorId.Add(anchorGroups[j].anchorsInvolved[i]);
                    calculator.AddRectangle(rectanglesList[anchorGroups[j].anchorsInvolved[i]]);
                }
                shearConcreteConeFailure1.concreteConeFailureGroup[j].acn = calculator.Calculate();
            }

            for (i = 0; i < shearConcreteConeFailure1.concreteConeFailureGroup.Count; i++)
            {
                for (j = 0; j < shearConcreteConeFailure1.concreteConeFailureGroup[i].anchorId.Count; j++)
                {
                    temp = new ConcreteConeFailureGroup();
                    // Each anchor gets an equal share of its group's area, so a group of three
                    // with 90000 gives 30000 each.
                    temp.acn = shearConcreteConeFailure1.concreteConeFailureGroup[i].acn / (double)(shearConcreteConeFailure1.concreteConeFailureGroup[i].anchorId.Count);
                    temp.anchorId.Add(shearConcreteConeFailure1.concreteConeFailureGroup[i].anchorId[j]);

                    // The bounding box collapses to the single anchor, so edge distances are
                    // measured from that anchor's own coordinates.
                    minTensX = maxTensX = arm.x[shearConcreteConeFailure1.concreteConeFailureGroup[i].anchorId[j]];
                    minTensY = maxTensY = arm.y[shearConcreteConeFailure1.concreteConeFailureGroup[i].anchorId[j]];

                    temp.gcdxp = Math.Abs(cxp - maxTensX);
                    temp.gcdxn = Math.Abs(cxn - minTensX);
                    temp.gcdyp = Math.Abs(cyp - maxTensY);
                    temp.gcdyn = Math.Abs(cyn - minTensY);
                    temp.enx = 0;
                    temp.eny = 0;
                    // The acting load is the anchor's own shear.
                    temp.nsdg = finalData.ShearOnAnchor[shearConcreteConeFailure1.concreteConeFailureGroup[i].anchorId[j]];

                    resultData.concreteConeFailureGroup.Add(temp);
                }
            }
        }

        /// <summary>
        /// Works on the group at index cont of ConConeFailStruct, whose depth, spacing and
        /// reference area ConcreteConeFailureEval must already have set. pryout makes the seismic
        /// reduction count all anchors and also applies alphagap to the design values. The factors
        /// are returned, while the group's betanccone is written in place.
        /// </summary>
        public ConcreteConeFailureValues ConcreteConeFailureVerification(ref ConcreteConeFailure ConConeFailStruct, bool dev5secondCycle, int cont, bool pryout = false)
        {
            double varTemp = 1.0, n0rd;
            ConcreteConeFailureValues resultData = new ConcreteConeFailureValues();

            if (localTornevanProject.Seismic.Enabled)
            {
                // Seismic reduction: one anchor gives 1 or 0.85 depending on undercatSeis, and
                // several give 0.85 or 0.75. Pryout counts all anchors; otherwise only
                // tension-loaded anchors are counted.
                if (pryout)
                {
                    if (arm.numarm == 1)
                    {
                        if (undercatSeis) alphaseis = 1;
                        else alphaseis = 0.85F;
                    }
                    else
                    {
                        if (undercatSeis) alphaseis = 0.85F;
                        else alphaseis = 0.75F;
                    }
                }
                else
                {
                    if (loadedInTensionAnchorsId.Count == 1)
                    {
                        if (undercatSeis) alphaseis = 1;
                        else alphaseis = 0.85F;
                    }
                    else
                    {
                        if (undercatSeis) alphaseis = 0.85F;
                        else alphaseis = 0.75F;
                    }
                }
                resultData.alphaseis = alphaseis;
                resultData.alphagap = alphagap;
            }

            // varTemp is the cone factor: Eurocode uses kcrN or kucrN, other codes the fixed
            // cracked and uncracked values below. Under fire it becomes hdeff/200 times the
            // factor, times a further 0.8 at duration 120. For example, hdeff 100 and factor 7.2
            // give 3.6, or 2.88 at duration 120.
            if (localTornevanProject.Eurocode.enabled)
            {
                var kucrncomb = kucrN;
                if (localTornevanProject.Concrete.Cracked)
                {
                    kucrncomb = kcrN;
                }
                if (localTornevanProject.Fire.enabled == true)
                {
                    if (localTornevanProject.Fire.duration == 120)
                    {
                        varTemp = 0.8F * ConConeFailStruct.hdeff / (200) * (kucrncomb);
                    }
                    else
                    {
                        varTemp = ConConeFailStruct.hdeff / (200) * (kucrncomb);
                    }
                }
                else
                    varTemp = kucrncomb;
            }
            else
            {
                double kucrncomb = 10.1F;
                if (localTornevanProject.Concrete.Cracked)
                {
                    kucrncomb = 7.2F;
                }
                if (localTornevanProject.Fire.enabled == true)
                {
                    if (localTornevanProject.Fire.duration == 120)
                    {
                        varTemp = 0.8F * ConConeFailStruct.hdeff / (200) * (kucrncomb);
                    }
                    else
                    {
                        varTemp = ConConeFailStruct.hdeff / (200) * (kucrncomb);
                    }
                }
                else
                    varTemp = kucrncomb;
            }


            double fckUsed;
            // Eurocode uses fck and other codes use fckcube.
            if (localTornevanProject.Eurocode.enabled)
            {
                fckUsed = fck;
            }
            else
            {
                fckUsed = fckcube;
            }

            // Diviation 2 uses a fixed 25 in place of fckUsed and multiplies by psic. The dev5
            // second cycle uses a fixed coefficient and ignores varTemp and fire. In the general
            // case, factor 7.2, strength 25 and hdeff 100 give 7.2·5·1000 = 36000.
            if (Diviation == 2.0)
            {
                n0rd = varTemp * Math.Pow(25, 0.5) * Math.Pow(ConConeFailStruct.hdeff, 1.5) * psic;
                n0rkc = n0rd;
            }
            else if (dev5secondCycle)
            {
                n0rd = 11.625 * Math.Pow(fckUsed, 0.5) * Math.Pow(ConConeFailStruct.hdeff, 1.5);
                n0rkc = n0rd;
            }
            else
            {
                n0rd = varTemp * Math.Pow(fckUsed, 0.5) * Math.Pow(ConConeFailStruct.hdeff, 1.5);
                n0rkc = n0rd;
            }


            // In the first cycle with Diviation 5, the reported value comes from the n0rkc1 field
            // times 1000. The value just computed stays only in the n0rkc field.
            if (Diviation == 5.0 && !dev5secondCycle)
            {
                resultData.n0rkc = n0rkc1 * 1000;
            }
            else
            {
                resultData.n0rkc = n0rkc;
            }

            // minc is the smallest of the group's four edge distances.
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
            // The edge reduction applies only when minc is below cdcrn. For example, minc 60 and
            // cdcrn 120 give 0.7 + 0.3·0.5 = 0.85.
            if (minc < ConConeFailStruct.cdcrn)
                psisn = 0.7F + 0.3F * minc / ConConeFailStruct.cdcrn;

            resultData.psisn = psisn;

            psiren = 1.0;

            // The factor stays 1 when dist_re is at least 150, or at least 100 with dia of at most
            // 10. Otherwise an heff below 100 gives 0.5 + heff/200, so heff 80 gives 0.9.
            if (dist_re >= 150 || (dia <= 10 && dist_re >= 100))
            {
                psiren = 1.0;
            }
            else
            {
                psiren = 1.0;
                if (heff < 100)
                {
                    psiren = 0.5 + heff / 200.0;
                }

            }

            resultData.psiren = psiren;

            // Each direction's eccentricity reduces the resistance separately, and the two factors
            // are multiplied. For example, enx 25 with sdcrn 300 gives 1/(1 + 1/6) ≈ 0.857.
            psiecn1 = 1.0 / (1.0 + 2.0 * (ConConeFailStruct.concreteConeFailureGroup[cont].enx / ConConeFailStruct.sdcrn));
            psiecn2 = 1.0 / (1.0 + 2.0 * (ConConeFailStruct.concreteConeFailureGroup[cont].eny / ConConeFailStruct.sdcrn));
            psiecn = psiecn1 * psiecn2;
            resultData.psiecn = psiecn;

            // psimn applies only under Eurocode. It is 1 unless there is a single group and both
            // ced and cednsdgRatio are non-zero.
            if (localTornevanProject.Eurocode.enabled)
            {
                if (!singleConcreteGroup)
                {
                    psimn = 1.0;
                }
                else if (ced != 0 && cednsdgRatio != 0)
                {
                    // The factor is 2 − z/(1.5·heff), floored at 1; z 60 and heff 100 give 1.6.
                    psimn = 2.0 - (z / (1.5 * heff));
                    if (psimn < 1) psimn = 1;
                    // Because && binds tighter than ||, the factor is reset to 1 when minc is
                    // below 1.5·heff, when the ratio is below 0.8, or when z/heff exceeds 1.5. So
                    // 1.6 survives only with minc of at least 150 and a ratio of at least 0.8.
                    if (minc < 1.5 * heff || (minc >= 1.5 * heff && cednsdgRatio < 0.8F || (z / heff) > 1.5))
                    {
                        psimn = 1.0;
                    }
                }
                else
                {
                    psimn = 1.0;
                }
                resultData.psimn = psimn;
                // The reference value is scaled by the ratio of the group's union area acn to the
                // single-cone area a0cn, then by every factor.
                nrkc = resultData.n0rkc * ConConeFailStruct.concreteConeFailureGroup[cont].acn * resultData.psisn * resultData.psiren * resultData.psiecn * psimn / ConConeFailStruct.a0cn;
            }
            else
                nrkc = resultData.n0rkc * ConConeFailStruct.concreteConeFailureGroup[cont].acn * resultData.psisn * resultData.psiren * resultData.psiecn / ConConeFailStruct.a0cn;

            resultData.nrkc = nrkc;
            resultData.gammanrkc = gammanrkc;
            // The pryout resistance is the cone resistance times k3.
            resultData.vrkcp = resultData.nrkc * k3;

            if(localTornevanProject.Seismic.Enabled)
            {
                // Design values divide by the partial factors. Seismic design also multiplies by
                // alphaseis, and pryout additionally by alphagap.
                resultData.nrdc = nrkc / gammanrkc * alphaseis;                
                resultData.vrdcp = resultData.vrkcp / gammavrkc * alphaseis;
                if (pryout)
                {
                    resultData.nrdc *= alphagap;
                    resultData.vrdcp *= alphagap;
                }
            }
            else
            {
                resultData.nrdc = nrkc / gammanrkc;
                resultData.vrdcp = resultData.vrkcp / gammavrkc;
            }

            // Utilization is nsdg·gammanrkc/(nrkc·alphaseis), written back into the group, with -1
            // marking a zero denominator. alphaseis is used here even when seismic is off, with
            // whatever value the field then holds.
            if (nrkc * alphaseis == 0)
                ConConeFailStruct.concreteConeFailureGroup[cont].betanccone = -1;
            else
                ConConeFailStruct.concreteConeFailureGroup[cont].betanccone = ConConeFailStruct.concreteConeFailureGroup[cont].nsdg * gammanrkc / (nrkc * alphaseis);

            return resultData;
        }
    }
}
