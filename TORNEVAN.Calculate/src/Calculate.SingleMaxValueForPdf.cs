/*
 * Picks the governing anchor and derives the summary values for the report. Each anchor's largest
 * utilization over five lists decides the candidates. Ties are broken by the tension steel ratio
 * and then by the combined values. The winner's index selects the per-anchor values and the
 * groups, edge cases and failure bodies that contain it. The overall rating betaTotal, the pass
 * flags and the total loads are then set in finalData. Every per-anchor list read here must
 * already hold one entry per anchor.
 */
namespace TORNEVAN.Calculate
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public partial class Calculate
    {
        void SetSingleMaxValueForPDF()
        {
            var iMaxIndex = new List<int>();
            var allFactors = new List<double>();
            double nTens, nShear;

            double cVgsdx, cVgsdy;

            // Each anchor's governing utilization is its largest value among shear, shear steel,
            // tension, tension steel and combined. The loop length follows betaCombinedMax.
            for (int i = 0; i < finalData.totalCombined.betaCombinedMax.Count(); i++)
            {
                var max = new[]{finalData.totalCombined.betaShearMax[i], finalData.totalCombined.betaShearSteelMax[i],
                                finalData.totalCombined.betaTensionMax[i], finalData.totalCombined.betaTensionSteelMax[i],
                                finalData.totalCombined.betaCombinedMax[i] }.Max();
                allFactors.Add(max);
            }

            // LINQ Max throws on an empty sequence, so at least one anchor is required.
            var maxFactors = allFactors.Max();

            for (int i = 0; i < finalData.totalCombined.betaCombinedMax.Count(); i++)
            {
                // Exact equality collects every anchor that shares the top value.
                if (allFactors[i] == maxFactors)
                {
                    iMaxIndex.Add(i);
                }
            }

            finalData.winningAnchorIndex = iMaxIndex[0];

            // Among tied anchors the higher betansteel wins; on equal betansteel, the higher
            // min(betaCombinedSteel, betaCombined) wins. Example: ties at indices 2 and 5 with
            // equal betansteel and minima 0.4 and 0.6 give index 5.
            for (int i = 0; i < iMaxIndex.Count(); i++)
            {
                if (finalData.totalCombined.betasOnSingleAnchors.betansteel[iMaxIndex[i]] > finalData.totalCombined.betasOnSingleAnchors.betansteel[finalData.winningAnchorIndex])
                {
                    finalData.winningAnchorIndex = iMaxIndex[i];
                }
                if (finalData.totalCombined.betasOnSingleAnchors.betansteel[iMaxIndex[i]] == finalData.totalCombined.betasOnSingleAnchors.betansteel[finalData.winningAnchorIndex])
                {
                    if (Math.Min(finalData.totalCombined.betaCombinedSteel[iMaxIndex[i]], finalData.totalCombined.betaCombined[iMaxIndex[i]]) > Math.Min(finalData.totalCombined.betaCombinedSteel[finalData.winningAnchorIndex], finalData.totalCombined.betaCombined[finalData.winningAnchorIndex]))
                    {
                        finalData.winningAnchorIndex = iMaxIndex[i];
                    }
                }
            }

            // Only betaCombinedMaxPDF is scaled to percent, while the other PDF values stay as
            // ratios. That is why later maxima divide it by 100.
            finalData.totalCombined.betaCombinedMaxPDF = finalData.totalCombined.betaCombinedMax.Max() * 100.0;
            finalData.totalCombined.betaCombinedSteelPDF = finalData.totalCombined.betaCombinedSteel.Max();
            finalData.totalCombined.betaCombinedPDF = finalData.totalCombined.betaCombined.Max();
            // Reported anchor numbers start at 1.
            finalData.totalCombined.winningAnchorPDF = finalData.winningAnchorIndex + 1;
            finalData.totalCombined.combinedUsedFormula = finalData.totalCombined.AllCombinedUsedFormula[finalData.winningAnchorIndex];
            finalData.totalCombined.betaShearMaxPDF = finalData.totalCombined.betaShearMax[finalData.winningAnchorIndex];
            finalData.totalCombined.betaShearSteelMaxPDF = finalData.totalCombined.betaShearSteelMax[finalData.winningAnchorIndex];
            finalData.totalCombined.betaTensionMaxPDF = finalData.totalCombined.betaTensionMax[finalData.winningAnchorIndex];
            finalData.totalCombined.betaTensionSteelMaxPDF = finalData.totalCombined.betaTensionSteelMax[finalData.winningAnchorIndex];


            // Single-anchor checks point straight at the winning anchor. The group checks below
            // store the index of the group that contains it, and the last match wins.
            finalData.totalCombined.winningTensionSteel = finalData.winningAnchorIndex;
            finalData.totalCombined.winningTensionPullout = finalData.winningAnchorIndex;
            finalData.totalCombined.winningShearSteel = finalData.winningAnchorIndex;
            finalData.totalCombined.winningShearfla = finalData.winningAnchorIndex;
            finalData.totalCombined.winningShearpryout = finalData.winningAnchorIndex;
            finalData.totalCombined.winningCombinedSteel = finalData.winningAnchorIndex;
            for (int i = 0; i < finalData.tensionCombinedFailure.combinedFailureGroup.Count(); i++)
            {
                if (finalData.tensionCombinedFailure.combinedFailureGroup[i].anchorId.Contains(finalData.winningAnchorIndex))
                {
                    finalData.totalCombined.winningTensionCombined = i;
                }
            }
            for (int i = 0; i < finalData.tensionConcreteConeFailure.concreteConeFailureGroup.Count(); i++)
            {
                if (finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].anchorId.Contains(finalData.winningAnchorIndex))
                {
                    // With Diviation 5, the dev5 group holding the anchor is compared by
                    // betanccone. The dev5 index j is stored when its utilization is larger;
                    // otherwise the tension index i is stored.
                    if (Diviation == 5.0)
                    {
                        for (int j = 0; j < finalData.dev5ConcreteConeFailure.concreteConeFailureGroup.Count(); j++)
                        {
                            if (finalData.dev5ConcreteConeFailure.concreteConeFailureGroup[j].anchorId.Contains(finalData.winningAnchorIndex))
                            {
                                if (finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].betanccone < finalData.dev5ConcreteConeFailure.concreteConeFailureGroup[j].betanccone)
                                {
                                    finalData.totalCombined.winningTensionConcrete = j;
                                }
                                else
                                {
                                    finalData.totalCombined.winningTensionConcrete = i;
                                }
                            }
                        }
                    }
                    else
                    {
                        finalData.totalCombined.winningTensionConcrete = i;
                    }
                }
            }
            for (int i = 0; i < finalData.tensionsplittingFailure.splittingFailureGroup.Count(); i++)
            {
                if (finalData.tensionsplittingFailure.splittingFailureGroup[i].anchorId.Contains(finalData.winningAnchorIndex))
                {
                    finalData.totalCombined.winningTensionSplitting = i;
                }
            }
            for (int i = 0; i < finalData.shearConcreteConeFailure.concreteConeFailureGroup.Count(); i++)
            {
                if (finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].anchorId.Contains(finalData.winningAnchorIndex))
                {
                    finalData.totalCombined.winningConcretePryout = i;
                }
            }
            for (int i = 0; i < finalData.shearCombinedFailure.combinedFailureGroup.Count(); i++)
            {
                if (finalData.shearCombinedFailure.combinedFailureGroup[i].anchorId.Contains(finalData.winningAnchorIndex))
                {
                    finalData.totalCombined.winningCombinedPryout = i;
                }
            }
            // winningShearEdge marks the failure body that contains the anchor and whose betasedge
            // equals the anchor's own edge value. highestShearEdge separately tracks the largest
            // betasedge over all bodies, with -1 read as not yet set.
            for (int i = 0; i < finalData.edgeCaseList.Count(); i++)
            {
                for (int j = 0; j < finalData.edgeCaseList[i].shearFailBodyList.Count(); j++)
                {
                    if (finalData.edgeCaseList[i].shearFailBodyList[j].anchorId.Contains(finalData.winningAnchorIndex))
                    {
                        if (finalData.edgeCaseList[i].shearFailBodyList[j].betasedge == finalData.totalCombined.betasOnSingleAnchors.betasedge[finalData.winningAnchorIndex])
                        {
                            finalData.totalCombined.winningShearEdgeCase = i;
                            finalData.totalCombined.winningShearEdgeFailure = j;
                        }
                    }
                    if (finalData.totalCombined.highestShearEdgeCase == -1)
                    {
                        finalData.totalCombined.highestShearEdgeCase = i;
                        finalData.totalCombined.highestShearEdgeFailure = j;
                    }
                    else if (finalData.edgeCaseList[i].shearFailBodyList[j].betasedge > finalData.edgeCaseList[finalData.totalCombined.highestShearEdgeCase].shearFailBodyList[finalData.totalCombined.highestShearEdgeFailure].betasedge)
                    {
                        finalData.totalCombined.highestShearEdgeCase = i;
                        finalData.totalCombined.highestShearEdgeFailure = j;
                    }
                }
            }

            // betaTotal is the largest ratio times 100, rounded half away from zero, so 0.876
            // gives 88.
            finalData.totalCombined.betaTotal = Math.Round(Math.Max(Math.Max(finalData.totalCombined.betaTensionSteelMaxPDF,
                                                                             finalData.totalCombined.betaTensionMaxPDF),
                                                                             Math.Max(Math.Max(finalData.totalCombined.betaShearSteelMaxPDF,
                                                                                              finalData.totalCombined.betaShearMaxPDF),
                                                                                              finalData.totalCombined.betaCombinedMaxPDF / 100.0)) * 100.0
                                                                                              , MidpointRounding.AwayFromZero);
            // With lever arm, shear and Eurocode, the winning anchor's sfla ratio may raise
            // betaTotal. Seismic Eurocode adds betaCombinedSteelPDF to the compared values.
            if (leverarm && shear && eurocode)
            {
                finalData.totalCombined.betaTotal = Math.Round(Math.Max(finalData.totalCombined.betaTotal, finalData.totalCombined.betasOnSingleAnchors.betassfla[finalData.winningAnchorIndex] * 100.0), MidpointRounding.AwayFromZero);
            }
            else if (eurocode && localTornevanProject.Seismic.Enabled)
            {
                finalData.totalCombined.betaTotal = Math.Round(Math.Max(Math.Max(finalData.totalCombined.betaTensionSteelMaxPDF,
                                                                                 finalData.totalCombined.betaTensionMaxPDF),
                                                                                 Math.Max(Math.Max(finalData.totalCombined.betaShearSteelMaxPDF,
                                                                                                   finalData.totalCombined.betaShearMaxPDF),
                                                                                                   Math.Max(finalData.totalCombined.betaCombinedMaxPDF / 100.0, finalData.totalCombined.betaCombinedSteelPDF))) * 100.0, MidpointRounding.AwayFromZero);
            }

            // Empty lists give 0, so the flags below can still be set.
            if (finalData.tensionSteelFailure.betanSteel.Count > 0)
            {
                nTens = finalData.tensionSteelFailure.betanSteel[finalData.winningAnchorIndex];
            }
            else
            {
                nTens = 0;
            }
            if (finalData.shearSteelFailure.betasSteel.Count > 0)
            {
                nShear = finalData.shearSteelFailure.betasSteel[finalData.winningAnchorIndex];
            }
            else
            {
                nShear = 0;
            }

            double nDevTension, nDevShear, nDevCombined, nDevCombinedSteel;
            if (finalData.totalCombined.betaTensionMax.Count > 0)
            {
                nDevTension = finalData.totalCombined.betaTensionMax[finalData.winningAnchorIndex];
            }
            else
            {
                nDevTension = 0;
            }
            if (finalData.totalCombined.betaShearMax.Count > 0)
            {
                nDevShear = finalData.totalCombined.betaShearMax[finalData.winningAnchorIndex];
            }
            else
            {
                nDevShear = 0;
            }
            if (finalData.totalCombined.betaCombined.Count > 0)
            {
                nDevCombined = finalData.totalCombined.betaCombined[finalData.winningAnchorIndex];
            }
            else
            {
                nDevCombined = 0;
            }
            if (finalData.totalCombined.betaCombinedMax.Count > 0)
            {
                nDevCombinedSteel = finalData.totalCombined.betaCombinedMax[finalData.winningAnchorIndex];
            }
            else
            {
                nDevCombinedSteel = 0;
            }

            // Seismic design outside Eurocode sets only firstIcon, using a limit of 1 inclusive
            // and the combined maximum. Otherwise firstIcon needs all steel ratios strictly below
            // 1, and secondIcon needs the other ratios at most 1.
            if (localTornevanProject.Seismic.Enabled && !(localTornevanProject.Eurocode.enabled))
            {
                finalData.totalCombined.firstIcon = (nTens <= 1.0 && nShear <= 1.0 && nDevCombinedSteel <= 1.0);
            }
            else
            {
                finalData.totalCombined.firstIcon = (nTens < 1.0 && nShear < 1.0 && finalData.totalCombined.betaCombinedSteelPDF < 1.0);
                finalData.totalCombined.secondIcon = (nDevTension <= 1.0 && nDevShear <= 1.0 && nDevCombined <= 1.0);
            }

            cVgsdx = cVgsdy = 0;

            // The total shear is the magnitude of the summed X and Y components. The loop length
            // follows ShearOnAnchor, so ShearLoadX and ShearLoadY need at least as many entries.
            for (int i = 0; i < finalData.ShearOnAnchor.Count(); i++)
            {
                cVgsdx = cVgsdx + finalData.ShearLoadX[i];
                cVgsdy = cVgsdy + finalData.ShearLoadY[i];

            }
            finalData.vgsdtot = Math.Sqrt((Math.Pow(cVgsdx, 2) + Math.Pow(cVgsdy, 2)));

            // ngsd2tot takes ced only when the installation is not stand-off, with or without
            // clamping; otherwise it keeps its value.
            if (!TORNEVAN.Data.Enums.InstallationUtility.IsStandOffWithOrWithoutClamping(localTornevanProject.Leverarm.Installation))
            {
                finalData.ngsd2tot = ced;
            }
        }
    }
}
