/*
 * Evaluates concrete edge shear failure for an anchor group. It first flags which of the four
 * edges lie within a threshold distance and finds the anchor row nearest each edge. For each
 * flagged edge it builds load cases by temporarily clearing arm slotted flags and rerunning the
 * shear distribution, then restores the flags. Cases collect in finalData.edgeCaseList, and
 * FailureBodyConfiguration then walks loaded rows outward from the case's edge to build failure
 * bodies. IdentifyCloseEdges and SetFrontEdges must run first, because the case builders read the
 * flags and front lists they fill.
 */
using TORNEVAN.Data;
using TORNEVAN.Project;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace TORNEVAN.Calculate
{
    public partial class Calculate : System.ICloneable
    {
        /// <summary>
        /// Runs the evaluation in a fixed order: distance flags, front rows, cases for xn, xp, yn
        /// and yp in that order, then failure bodies. Cases from earlier edges sit first in
        /// edgeCaseList, so the body loop visits them in the same order.
        /// </summary>
        private void ConcreteEdgeFailureEval()
        {
            // Must precede the four checks below, because it resets and then sets the dxn, dxp,
            // dyn and dyp flags they test.
            IdentifyCloseEdges();
            // Fills the four front-anchor lists passed below; it needs at least one anchor flagged
            // 1 in slottedX and one in slottedY.
            SetFrontEdges();
            if (dxn == 1)
                IdentifyCloseEdgeCases(xnEdgeFrontAnchors, "xn");
            if (dxp == 1)
                IdentifyCloseEdgeCases(xpEdgeFrontAnchors, "xp");
            if (dyn == 1)
                IdentifyCloseEdgeCases(ynEdgeFrontAnchors, "yn");
            if (dyp == 1)
                IdentifyCloseEdgeCases(ypEdgeFrontAnchors, "yp");

            // Bodies are built only after every case exists, so they read the slotted flags as
            // restored at the end of each IdentifyCloseEdgeCases call. FailureBodyConfiguration
            // may already have stored intermediate bodies on the case, so the returned body lands
            // after them.
            for (int i = 0; i < finalData.edgeCaseList.Count; i++)
            {
                var shearBody = FailureBodyConfiguration(finalData.edgeCaseList[i]);
                // A null result means no anchor in the case carries shear, and nothing is added
                // for it.
                if (shearBody != null)
                    finalData.edgeCaseList[i].shearFailBodyList.Add(shearBody);
            }
        }

        /// <summary>
        /// Finds the smallest and largest x among anchors flagged slotted in x, and the same for y
        /// among anchors flagged in y. It then collects every anchor lying on those extreme values
        /// into the xn, xp, yn and yp front lists.
        /// </summary>
        private void SetFrontEdges()
        {
            int indexXn = 0, indexXp = 0, indexYn = 0, indexYh = 0;
            List<int> x = new List<int>(), y = new List<int>();

            // Anchors are picked only when the flag equals exactly 1.
            for (int i = 0; i < arm.numarm; i++)
            {
                if (arm.slottedX[i] == 1)
                    x.Add(i);
                if (arm.slottedY[i] == 1)
                    y.Add(i);
            }

            // x[0] and y[0] throw ArgumentOutOfRangeException when no anchor has the matching flag
            // set to 1.
            indexXn = indexXp = x[0];
            indexYn = indexYh = y[0];

            for (int i = 0; i < x.Count; i++)
            {
                // Strict comparisons keep the first index on ties. That does no harm, because the
                // next loop matches on the value and not on the index.
                if (arm.x[indexXn] > arm.x[x[i]])
                    indexXn = x[i];
                if (arm.x[indexXp] < arm.x[x[i]])
                    indexXp = x[i];
            }

            for (int i = 0; i < y.Count; i++)
            {
                if (arm.y[indexYn] > arm.y[y[i]])
                    indexYn = y[i];
                if (arm.y[indexYh] < arm.y[y[i]])
                    indexYh = y[i];
            }

            // Rows are matched by exact double equality and include anchors whose flag is 0. For
            // example, x values -50, -50 and 50 with only index 0 flagged give an xn list of 0 and
            // 1. The lists are appended to and not replaced, so they keep whatever they held
            // before the call.
            for (int i = 0; i < arm.numarm; i++)
            {
                if (arm.x[i] == arm.x[indexXn])
                    xnEdgeFrontAnchors.Add(i);
                if (arm.x[i] == arm.x[indexXp])
                    xpEdgeFrontAnchors.Add(i);
                if (arm.y[i] == arm.y[indexYn])
                    ynEdgeFrontAnchors.Add(i);
                if (arm.y[i] == arm.y[indexYh])
                    ypEdgeFrontAnchors.Add(i);
            }
        }

        /// <summary>
        /// Sets a 0/1 flag for each of the four edges. The flag is 1 when that edge's distance in
        /// the project edge data is strictly below closeDistance.
        /// </summary>
        private void IdentifyCloseEdges()
        {
            dxn = dxp = dyn = dyp = 0;

            // The threshold is the larger of 10·heff and 60·d when Eurocode is enabled, and of
            // 10·heff and 60·dnom otherwise. For example, heff 80 and d 12 give max(800, 720) =
            // 800.
            if (localTornevanProject.Eurocode.enabled)
                closeDistance = Math.Max(10 * heff, 60 * d);
            else
                closeDistance = Math.Max(10 * heff, 60 * dnom);

            // An edge lying exactly at closeDistance is not flagged: with a threshold of 800, C1n
            // 799 sets dxn, while C1n 800 leaves it 0.
            if (localTornevanProject.Edge.C1n < closeDistance)
                dxn = 1;
            if (localTornevanProject.Edge.C1p < closeDistance)
                dxp = 1;
            if (localTornevanProject.Edge.C2n < closeDistance)
                dyn = 1;
            if (localTornevanProject.Edge.C2p < closeDistance)
                dyp = 1;
        }
        /// <summary>
        /// Builds the load cases for one close edge. Flags in the edge's direction (slottedX for x
        /// edges, slottedY for y edges) are cleared on anchors outside the front row before
        /// ShearLoadDistribution runs. One or two valid front anchors give a single case, three or
        /// more give one case per adjacent pair, and none gives no case.
        /// </summary>
        private void IdentifyCloseEdgeCases(List<int> frontAnchors, string closeEdge)
        {
            ShearLoads sLoads = new ShearLoads();

            // rows is a private copy, while savedSlottedX and savedSlottedY are fields overwritten
            // on each call; these copies are what the end of the method restores.
            List<int> rows = new List<int>(frontAnchors);
            savedSlottedX = new List<int>(arm.slottedX);
            savedSlottedY = new List<int>(arm.slottedY);
            List<int> validFrontAnchors = new List<int>();

            // A front anchor is valid when its flag for the edge direction is nonzero, so the row
            // may hold anchors that take no part in the pairing.
            for (int i = 0; i < rows.Count; i++)
            {
                if (closeEdge[0] == 'x')
                {
                    if (arm.slottedX[rows[i]] != 0)
                        validFrontAnchors.Add(rows[i]);
                }
                else if (closeEdge[0] == 'y')
                {
                    if (arm.slottedY[rows[i]] != 0)
                        validFrontAnchors.Add(rows[i]);
                }
            }

            // Clearing the flag on anchors off the front row means the distributions below see no
            // other anchor as slotted in that direction. Flags for the other direction are left
            // untouched.
            for (int i = 0; i < arm.numarm; i++)
            {
                if (!rows.Contains(i))
                {
                    if (closeEdge[0] == 'x')
                        arm.slottedX[i] = 0;
                    else if (closeEdge[0] == 'y')
                        arm.slottedY[i] = 0;
                }
            }

            // With a single valid anchor, no second id is set on the case here.
            if (validFrontAnchors.Count == 1)
            {
                ConcreteEdgeCase newCase;
                newCase = new ConcreteEdgeCase();
                sLoads = ShearLoadDistribution();
                newCase = SetShearComponentsCase(sLoads, closeEdge);

                sLoads = ShearLoadDistribution();

                newCase.closeEdge = closeEdge;
                newCase.anchorsRow = new List<int>(rows);
                newCase.firstAnchorId = validFrontAnchors[0];

                finalData.edgeCaseList.Add(newCase);
            }
            else if (validFrontAnchors.Count == 2)
            {
                ConcreteEdgeCase newCase = new ConcreteEdgeCase();
                sLoads = ShearLoadDistribution();
                newCase = SetShearComponentsCase(sLoads, closeEdge);
                newCase.closeEdge = closeEdge;
                newCase.anchorsRow = new List<int>(rows);
                newCase.firstAnchorId = validFrontAnchors[0];
                newCase.secondAnchorId = validFrontAnchors[1];

                finalData.edgeCaseList.Add(newCase);
            }
            else
            {
                // This branch is reached with zero valid anchors, where the pair loop does not
                // run, or with three or more.
                List<int> reorderedValidFrontAnchors = new List<int>();
                // For anchor group Z the anchors are sorted along the edge, so each pair is made
                // of neighbours by value. Otherwise the index order from SetFrontEdges is kept.
                if (localTornevanProject.Anchorgroup == "Z")
                    reorderedValidFrontAnchors = ReorderAnchors(validFrontAnchors, closeEdge);
                else
                    reorderedValidFrontAnchors = validFrontAnchors;

                // Pairs slide by one: four sorted anchors a, b, c and d give the cases (a,b),
                // (b,c) and (c,d).
                for (int i = 0; i < reorderedValidFrontAnchors.Count - 1; i++)
                {
                    // Must run before the distribution, so that within validFrontAnchors only the
                    // current pair is flagged. Anchors off the row stay cleared from the loop
                    // above.
                    SetCaseAnchorsConfiguration(reorderedValidFrontAnchors[i], reorderedValidFrontAnchors[i + 1], validFrontAnchors, closeEdge);

                    ConcreteEdgeCase newCase;
                    newCase = new ConcreteEdgeCase();
                    sLoads = ShearLoadDistribution();
                    newCase = SetShearComponentsCase(sLoads, closeEdge);
                    newCase.closeEdge = closeEdge;
                    newCase.anchorsRow = new List<int>(rows);
                    newCase.firstAnchorId = reorderedValidFrontAnchors[i];
                    newCase.secondAnchorId = reorderedValidFrontAnchors[i + 1];

                    finalData.edgeCaseList.Add(newCase);
                }
            }

            // Restoring fresh copies keeps the edits above out of the next edge's cases and out of
            // FailureBodyConfiguration, which reads these flags.
            arm.slottedX = new List<int>(savedSlottedX);
            arm.slottedY = new List<int>(savedSlottedY);
        }
        /// <summary>
        /// Returns the anchors sorted by the value that runs along the edge: x for y edges and y
        /// for x edges.
        /// </summary>
        private List<int> ReorderAnchors(List<int> caseAnchors, string closeEdge)
        {
            List<int> reorderedValidFrontAnchors = new List<int>();
            List<KeyValuePair<int, double>> xOrderedList = new List<KeyValuePair<int, double>>();
            List<KeyValuePair<int, double>> yOrderedList = new List<KeyValuePair<int, double>>();

            if (closeEdge.Contains('y'))
            {
                foreach (var row in caseAnchors)
                    xOrderedList.Add(new KeyValuePair<int, double>(row, arm.x[row]));

                // OrderBy is stable, so anchors with equal values keep their input order. For
                // example, y values 30, -30 and 0 for indexes 4, 5 and 6 give the order 5, 6, 4.
                List<KeyValuePair<int, double>> orderedList = xOrderedList.OrderBy(p => p.Value).ToList();

                foreach (var row in orderedList)
                    reorderedValidFrontAnchors.Add(row.Key);
            }
            else if (closeEdge.Contains('x'))
            {
                foreach (var row in caseAnchors)
                    yOrderedList.Add(new KeyValuePair<int, double>(row, arm.y[row]));

                List<KeyValuePair<int, double>> orderedList = yOrderedList.OrderBy(p => p.Value).ToList();

                foreach (var row in orderedList)
                    reorderedValidFrontAnchors.Add(row.Key);
            }

            // An edge name containing neither letter yields an empty list, which leaves the caller
            // with no pairs.
            return reorderedValidFrontAnchors;
        }
        /// <summary>
        /// Among allCaseAnchors, marks only first and second as slotted in the edge direction;
        /// anchors outside that list are not touched.
        /// </summary>
        private void SetCaseAnchorsConfiguration(int first, int second, List<int> allCaseAnchors, string closeEdge)
        {
            // Every case anchor is re-flagged first because the previous pair's call cleared some
            // of them. With anchors 2, 5 and 7, the pair (2,5) clears 7, and the next pair (5,7)
            // needs 7 set again while 2 is cleared.
            for (int i = 0; i < allCaseAnchors.Count; i++)
            {
                if (closeEdge[0] == 'y')
                    arm.slottedY[allCaseAnchors[i]] = 1;
                else if (closeEdge[0] == 'x')
                    arm.slottedX[allCaseAnchors[i]] = 1;
            }

            for (int i = 0; i < allCaseAnchors.Count; i++)
            {
                if (allCaseAnchors[i] != first && allCaseAnchors[i] != second)
                {
                    if (closeEdge[0] == 'y')
                        arm.slottedY[allCaseAnchors[i]] = 0;
                    else if (closeEdge[0] == 'x')
                        arm.slottedX[allCaseAnchors[i]] = 0;
                }
            }
        }

        /// <summary>
        /// Returns every anchor on the nearest row beyond previousAnchor, moving away from the
        /// given edge. That means larger x for xn, smaller x for xp, larger y for yn and smaller y
        /// for yp.
        /// </summary>
        private List<int> SetNextRow(int previousAnchor, string closeEdge)
        {
            List<int> validRows = new List<int>();
            List<int> nextRow = new List<int>();
            int nextRowIndex;

            // For example, take x values 0, 0, 100, 100 and 200 with previousAnchor 0. validRows
            // is 2, 3 and 4, the smallest x among them is 100, and the returned row is 2 and 3.
            if (closeEdge == "xn")
            {
                for (int i = 0; i < arm.numarm; i++)
                {
                    if (arm.x[i] > arm.x[previousAnchor])
                        validRows.Add(i);
                }

                // validRows[0] throws when no anchor lies beyond previousAnchor, so a caller needs
                // a further row to exist.
                nextRowIndex = validRows[0];

                for (int i = 0; i < validRows.Count; i++)
                {
                    if (arm.x[nextRowIndex] > arm.x[validRows[i]])
                        nextRowIndex = validRows[i];
                }

                for (int i = 0; i < arm.numarm; i++)
                {
                    if (arm.x[i] == arm.x[nextRowIndex])
                        nextRow.Add(i);
                }
            }
            else if (closeEdge == "xp")
            {
                for (int i = 0; i < arm.numarm; i++)
                {
                    if (arm.x[i] < arm.x[previousAnchor])
                        validRows.Add(i);
                }

                nextRowIndex = validRows[0];

                for (int i = 0; i < validRows.Count; i++)
                {
                    if (arm.x[nextRowIndex] < arm.x[validRows[i]])
                        nextRowIndex = validRows[i];
                }

                for (int i = 0; i < arm.numarm; i++)
                {
                    if (arm.x[i] == arm.x[nextRowIndex])
                        nextRow.Add(i);
                }
            }
            else if (closeEdge == "yn")
            {
                for (int i = 0; i < arm.numarm; i++)
                {
                    if (arm.y[i] > arm.y[previousAnchor])
                        validRows.Add(i);
                }

                nextRowIndex = validRows[0];

                for (int i = 0; i < validRows.Count; i++)
                {
                    if (arm.y[nextRowIndex] > arm.y[validRows[i]])
                        nextRowIndex = validRows[i];
                }

                for (int i = 0; i < arm.numarm; i++)
                {
                    if (arm.y[i] == arm.y[nextRowIndex])
                        nextRow.Add(i);
                }
            }
            else if (closeEdge == "yp")
            {
                for (int i = 0; i < arm.numarm; i++)
                {
                    if (arm.y[i] < arm.y[previousAnchor])
                        validRows.Add(i);
                }

                nextRowIndex = validRows[0];

                for (int i = 0; i < validRows.Count; i++)
                {
                    if (arm.y[nextRowIndex] < arm.y[validRows[i]])
                        nextRowIndex = validRows[i];
                }

                for (int i = 0; i < arm.numarm; i++)
                {
                    if (arm.y[i] == arm.y[nextRowIndex])
                        nextRow.Add(i);
                }
            }

            // For an edge name other than the four handled, nextRow stays empty.
            return nextRow;
        }

        /// <summary>
        /// Splits each anchor's shear into a part along the edge (Vparall) and a part toward the
        /// edge (Vperp). Vperp keeps its sign but becomes 0 when it points away from the edge. In
        /// every branch Qx takes the shearY-based value and Qy the shearX-based one.
        /// </summary>
        private ConcreteEdgeCase SetShearComponentsCase(ShearLoads sLoads, string closeEdge)
        {
            ConcreteEdgeCase results = new ConcreteEdgeCase();

            if (closeEdge == "xn")
            {
                // The lists are sized by totalShear.Count, and FailureBodyConfiguration reads them
                // up to arm.numarm, so the distribution needs at least numarm entries.
                for (int i = 0; i < sLoads.totalShear.Count; i++)
                {
                    results.Vparall.Add(sLoads.shearY[i]);
                    results.Qx.Add(sLoads.shearY[i]);

                    // For xn, only negative shearX counts toward the edge. shearX -3 with shearY 4
                    // gives Vperp -3 and Vparall 4, while shearX +3 gives Vperp 0.
                    if (sLoads.shearX[i] < 0)
                    {
                        results.Vperp.Add(sLoads.shearX[i]);
                        results.Qy.Add(sLoads.shearX[i]);
                    }
                    else
                    {
                        results.Vperp.Add(0);
                        results.Qy.Add(0);
                    }
                }
            }
            else if (closeEdge == "xp")
            {
                for (int i = 0; i < sLoads.totalShear.Count; i++)
                {
                    results.Vparall.Add(sLoads.shearY[i]);
                    results.Qx.Add(sLoads.shearY[i]);

                    // For xp the kept sign is reversed, so only positive shearX is taken as Vperp.
                    if (sLoads.shearX[i] > 0)
                    {
                        results.Vperp.Add(sLoads.shearX[i]);
                        results.Qy.Add(sLoads.shearX[i]);
                    }
                    else
                    {
                        results.Vperp.Add(0);
                        results.Qy.Add(0);
                    }
                }
            }
            else if (closeEdge == "yn")
            {
                // For y edges the roles swap: shearX runs along the edge, and shearY is kept
                // toward yn when negative.
                for (int i = 0; i < sLoads.totalShear.Count; i++)
                {
                    results.Vparall.Add(sLoads.shearX[i]);
                    results.Qy.Add(sLoads.shearX[i]);

                    if (sLoads.shearY[i] < 0)
                    {
                        results.Vperp.Add(sLoads.shearY[i]);
                        results.Qx.Add(sLoads.shearY[i]);
                    }
                    else
                    {
                        results.Vperp.Add(0);
                        results.Qx.Add(0);
                    }
                }
            }
            else if (closeEdge == "yp")
            {
                for (int i = 0; i < sLoads.totalShear.Count; i++)
                {
                    results.Vparall.Add(sLoads.shearX[i]);
                    results.Qy.Add(sLoads.shearX[i]);

                    // Positive shearY is kept as the part acting toward yp.
                    if (sLoads.shearY[i] > 0)
                    {
                        results.Vperp.Add(sLoads.shearY[i]);
                        results.Qx.Add(sLoads.shearY[i]);
                    }
                    else
                    {
                        results.Vperp.Add(0);
                        results.Qx.Add(0);
                    }
                }
            }

            // Vtot uses the clipped perpendicular part: Vperp -3 and Vparall 4 give 5, while Vperp
            // 0 and Vparall 4 give 4. An unknown edge name leaves every list empty.
            for (int i = 0; i < results.Vperp.Count; i++)
                results.Vtot.Add(Math.Sqrt(Math.Pow(results.Vperp[i], 2) + Math.Pow(results.Vparall[i], 2)));

            return results;
        }
        /// <summary>
        /// Builds the shear failure body for one case. It starts from the loaded row nearest the
        /// close edge and repeats for each further row that holds a loaded anchor. Each pass
        /// computes c1 and c2, the areas, the body's anchors, the resultant shear, its angle and
        /// its eccentricity. Bodies of rows that have a further row are stored on the case inside
        /// the loop; the farthest row's body is returned.
        /// </summary>
        private FailureBody FailureBodyConfiguration(ConcreteEdgeCase consideredCase)
        {
            FailureBody shearBody;
            double xk, yh, yk, yMin, xMin, distance, eccentricMoment, V_sdg_TOT, Me_TOT;
            List<int> indexOfAnchorsProjected = new List<int>();
            List<int> featuredAnchors = new List<int>();
            List<int> brothersAnchors = new List<int>();
            List<int> followingAnchors = new List<int>();
            string cEdge = consideredCase.closeEdge;
            int nc, nCC;
            bool imposeRecalculate = false;
            int indexMinY, indexMinX, indexMaxX, indexMaxY;
            // These fields are replaced here, so they hold the fronts of the last case processed.
            xnFailureFrontAnchors = new List<int>();
            xpFailureFrontAnchors = new List<int>();
            ynFailureFrontAnchors = new List<int>();
            ypFailureFrontAnchors = new List<int>();
            List<int> activeAnchors = new List<int>();

            for (int i = 0; i < arm.numarm; i++) //Verifico quali tasselli sono sollecitati
            {
                // An anchor counts as loaded when either component is nonzero.
                if (((consideredCase.Vperp[i] == 0) && (consideredCase.Vparall[i] == 0)) == false)
                {
                    activeAnchors.Add(i);
                }
            }

            // With no loaded anchor there is no body, so the caller adds nothing.
            if (activeAnchors.Count > 0)
            {
                int tmpdd = activeAnchors[0];
                indexMaxY = indexMinY = indexMaxX = indexMinX = tmpdd;
            }
            else
                return null;

            for (int i = 0; i < activeAnchors.Count; i++) //Trovo il primo tassello in linea indipendentemente dalla sua sollecitazione
            {
                // The bounds come from loaded anchors only, so an unloaded anchor nearer the edge
                // does not set the front.
                if (arm.x[indexMinX] > arm.x[activeAnchors[i]])
                    indexMinX = activeAnchors[i];
                if (arm.x[indexMaxX] < arm.x[activeAnchors[i]])
                    indexMaxX = activeAnchors[i];
                if (arm.y[indexMinY] > arm.y[activeAnchors[i]])
                    indexMinY = activeAnchors[i];
                if (arm.y[indexMaxY] < arm.y[activeAnchors[i]])
                    indexMaxY = activeAnchors[i];
            }

            // Each front then takes every anchor with that exact value, loaded or not; unloaded
            // ones are dropped again inside the loop.
            for (int i = 0; i < arm.numarm; i++)
            {
                if (arm.x[i] == arm.x[indexMinX])
                    xnFailureFrontAnchors.Add(i);
                if (arm.x[i] == arm.x[indexMaxX])
                    xpFailureFrontAnchors.Add(i);
                if (arm.y[i] == arm.y[indexMinY])
                    ynFailureFrontAnchors.Add(i);
                if (arm.y[i] == arm.y[indexMaxY])
                    ypFailureFrontAnchors.Add(i);
            }

            //determino la fila primo tassello
            if (cEdge == "xn")
                indexOfAnchorsProjected = new List<int>(xnFailureFrontAnchors);
            else if (cEdge == "xp")
                indexOfAnchorsProjected = new List<int>(xpFailureFrontAnchors);
            else if (cEdge == "yn")
                indexOfAnchorsProjected = new List<int>(ynFailureFrontAnchors);
            else if (cEdge == "yp")
                indexOfAnchorsProjected = new List<int>(ypFailureFrontAnchors);

            // r1 outlives the passes, so each pass adds its rectangles to those of earlier rows,
            // and acv is computed over the combined set.
            AreaCalculator r1 = new AreaCalculator();

            // Each pass handles one row, moving farther from the edge. The loop ends because each
            // new row lies strictly beyond the previous one and there are finitely many anchors.
            do
            {
                shearBody = new FailureBody();
                distance = 0;
                eccentricMoment = 0;
                V_sdg_TOT = Me_TOT = 0;

                // On later passes the row is the brothersAnchors list found at the end of the
                // previous pass.
                if (!imposeRecalculate)
                    featuredAnchors = new List<int>(indexOfAnchorsProjected);
                else
                    featuredAnchors = new List<int>(brothersAnchors);

                // Removing from the end keeps the remaining positions valid. The list does not end
                // up empty: the first row holds the extreme loaded anchor, and later rows hold the
                // nearest following loaded anchor.
                for (int i = featuredAnchors.Count - 1; i > -1; i--)
                {
                    if (!activeAnchors.Contains(featuredAnchors[i]))
                        featuredAnchors.RemoveAt(i);
                }

                // Cleared here so that only the scan at the end of this pass decides whether
                // another pass runs.
                imposeRecalculate = false;

                shearBody.closeEdge = consideredCase.closeEdge;
                // Records the case's anchor pair; secondAnchorId is added only when it differs
                // from -1.
                shearBody.involvedAnchorId.Add(consideredCase.firstAnchorId);
                if (consideredCase.secondAnchorId != -1)
                    shearBody.involvedAnchorId.Add(consideredCase.secondAnchorId);
                shearBody.anchorId = new List<int>(featuredAnchors);

                //trovo l'angolo critico
                indexMinY = indexMaxY = featuredAnchors[0];
                // For x edges, c2 is the smaller gap from the row's lowest and highest y to cyn
                // and cyp, and distance is the larger gap. c1 is read from featuredAnchors[0],
                // since every row anchor shares one x.
                if (cEdge[0] == 'x')
                {
                    for (int i = 0; i < featuredAnchors.Count; i++)
                    {
                        if (arm.y[indexMinY] > arm.y[featuredAnchors[i]])
                            indexMinY = featuredAnchors[i];
                        if (arm.y[indexMaxY] < arm.y[featuredAnchors[i]])
                            indexMaxY = featuredAnchors[i];
                    }

                    // For example, cyn -300, cyp 200 and row y from -100 to 50 give gaps 200 and
                    // 150, so c2 = 150 and distance = 200.
                    shearBody.c2 = Math.Min(Math.Abs(cyn - arm.y[indexMinY]), Math.Abs(cyp - arm.y[indexMaxY]));
                    distance = Math.Max(Math.Abs(cyn - arm.y[indexMinY]), Math.Abs(cyp - arm.y[indexMaxY]));

                    if (cEdge == "xn")
                        shearBody.c1 = Math.Abs(cxn - arm.x[featuredAnchors[0]]);
                    else if (cEdge == "xp")
                        shearBody.c1 = Math.Abs(cxp - arm.x[featuredAnchors[0]]);
                }
                else if (cEdge[0] == 'y')
                {
                    // For y edges the same is done along x; indexMinY and indexMaxY hold the
                    // anchors with the extreme x here.
                    for (int i = 0; i < featuredAnchors.Count; i++)
                    {
                        if (arm.x[indexMinY] > arm.x[featuredAnchors[i]])
                            indexMinY = featuredAnchors[i];
                        if (arm.x[indexMaxY] < arm.x[featuredAnchors[i]])
                            indexMaxY = featuredAnchors[i];
                    }

                    shearBody.c2 = Math.Min(Math.Abs(cxn - arm.x[indexMinY]), Math.Abs(cxp - arm.x[indexMaxY]));
                    distance = Math.Max(Math.Abs(cxn - arm.x[indexMinY]), Math.Abs(cxp - arm.x[indexMaxY]));

                    if (cEdge == "yn")
                        shearBody.c1 = Math.Abs(cyn - arm.y[featuredAnchors[0]]);
                    else if (cEdge == "yp")
                        shearBody.c1 = Math.Abs(cyp - arm.y[featuredAnchors[0]]);
                }

                //Imposto la distanza c1 come opportuno se un massimo spostamento radiale del tassello diventerebbe parallelo al bordo
                if (distance <= shearBody.c1 * 1.5 && H <= shearBody.c1 * 1.5)
                    shearBody.c1 = Math.Max(distance / 1.5, H / 1.5);

                // c1 was replaced above by max(distance, H)/1.5 when both are within 1.5·c1: c1
                // 200, distance 150 and H 120 give 100. Then a0cv = 4.5·c1², which is 45000 for c1
                // 100.
                shearBody.a0cv = 4.5 * Math.Pow(shearBody.c1, 2);

                //calcolo l'area effettiva del cono
                AreaCalculator r = new AreaCalculator();
                // One rectangle is added per body anchor. Along the edge it spans 1.5·c1 on each
                // side of the anchor, cut at cxn or cxp when that one is closer. Across, it uses H
                // when H is below 1.5·c1, and 1.5·c1 otherwise.
                if (cEdge == "yn")
                {
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                    {
                        if (H < shearBody.c1 * 1.5)
                        {
                            yh = -H;
                            yk = H;
                        }
                        else
                        {
                            yh = -shearBody.c1 * 1.5;
                            yk = shearBody.c1 * 1.5;
                        }
                        // With c1 100 and cxn -200, an anchor at x -150 has a gap of 50, below
                        // 150, so xMin is -200. An anchor at x 0 has a gap of 200, so xMin is
                        // -150.
                        if (Math.Abs(cxn - arm.x[shearBody.anchorId[i]]) < shearBody.c1 * 1.5)
                        {
                            xMin = cxn;
                        }
                        else
                        {
                            xMin = arm.x[shearBody.anchorId[i]] - shearBody.c1 * 1.5;
                        }


                        if (Math.Abs(cxp - arm.x[shearBody.anchorId[i]]) < shearBody.c1 * 1.5)
                        {
                            xk = cxp;
                        }
                        else
                        {
                            xk = arm.x[shearBody.anchorId[i]] + shearBody.c1 * 1.5;
                        }
                        // xk becomes the width: with xMin -150 and a far end of 150 it is 300.
                        xk = Math.Abs(xk - xMin);
                        r.AddRectangle(new Rectangle(xMin, yh, xk, yk));
                    }
                }
                else if (cEdge == "yp")
                {
                    // This mirrors yn, starting from the cxp side, and the start value is passed
                    // negated.
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                    {
                        if (H < shearBody.c1 * 1.5)
                        {
                            yh = -H;
                            yk = H;
                        }
                        else
                        {
                            yh = -shearBody.c1 * 1.5;
                            yk = shearBody.c1 * 1.5;
                        }
                        if (Math.Abs(cxp - arm.x[shearBody.anchorId[i]]) < shearBody.c1 * 1.5)
                        {
                            xMin = cxp;
                        }
                        else
                        {
                            xMin = arm.x[shearBody.anchorId[i]] + shearBody.c1 * 1.5;
                        }


                        if (Math.Abs(cxn - arm.x[shearBody.anchorId[i]]) < shearBody.c1 * 1.5)
                        {
                            xk = cxn;
                        }
                        else
                        {
                            xk = arm.x[shearBody.anchorId[i]] - shearBody.c1 * 1.5;
                        }
                        xk = Math.Abs(xk - xMin);
                        r.AddRectangle(new Rectangle(-xMin, yh, xk, yk));
                    }
                }
                else if (cEdge == "xn")
                {
                    // x edges use the same scheme with y along the edge; as for yp, the start
                    // value is passed negated here.
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                    {
                        if (H < shearBody.c1 * 1.5)
                        {
                            yh = -H;
                            yk = H;
                        }
                        else
                        {
                            yh = -shearBody.c1 * 1.5;
                            yk = shearBody.c1 * 1.5;
                        }
                        if (Math.Abs(cyp - arm.y[shearBody.anchorId[i]]) < shearBody.c1 * 1.5)
                        {
                            xMin = cyp;
                        }
                        else
                        {
                            xMin = arm.y[shearBody.anchorId[i]] + shearBody.c1 * 1.5;
                        }


                        if (Math.Abs(cyn - arm.y[shearBody.anchorId[i]]) < shearBody.c1 * 1.5)
                        {
                            xk = cyn;
                        }
                        else
                        {
                            xk = arm.y[shearBody.anchorId[i]] - shearBody.c1 * 1.5;
                        }
                        xk = Math.Abs(xk - xMin);
                        r.AddRectangle(new Rectangle(-xMin, yh, xk, yk));
                    }
                }
                else if (cEdge == "xp")
                {
                    // Like yn, xp passes the start value without negation.
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                    {
                        if (H < shearBody.c1 * 1.5)
                        {
                            yh = -H;
                            yk = H;
                        }
                        else
                        {
                            yh = -shearBody.c1 * 1.5;
                            yk = shearBody.c1 * 1.5;
                        }
                        if (Math.Abs(cyn - arm.y[shearBody.anchorId[i]]) < shearBody.c1 * 1.5)
                        {
                            xMin = cyn;
                        }
                        else
                        {
                            xMin = arm.y[shearBody.anchorId[i]] - shearBody.c1 * 1.5;
                        }


                        if (Math.Abs(cyp - arm.y[shearBody.anchorId[i]]) < shearBody.c1 * 1.5)
                        {
                            xk = cyp;
                        }
                        else
                        {
                            xk = arm.y[shearBody.anchorId[i]] + shearBody.c1 * 1.5;
                        }
                        xk = Math.Abs(xk - xMin);
                        r.AddRectangle(new Rectangle(xMin, yh, xk, yk));
                    }
                }

                // Copying this pass's rectangles into r1 is what makes later passes include the
                // rectangles of earlier rows.
                for (int i = 0; i < r.rectangles.Count; i++)
                    r1.AddRectangle(r.rectangles[i]);

                shearBody.acv = r1.Calculate();

                //Aggiungo i tasselli interni al cono
                for (int i = 0; i < arm.numarm; i++)
                {
                    // Loaded anchors lying between this row and the edge join the body. None exist
                    // on the first pass, since that row is the nearest loaded one; on later passes
                    // the earlier rows are added.
                    if (cEdge == "xn")
                    {
                        if (arm.x[i] < arm.x[featuredAnchors[0]] && ((consideredCase.Vparall[i] != 0) || (consideredCase.Vperp[i] != 0)) && !shearBody.anchorId.Contains(i))
                            shearBody.anchorId.Add(i);
                    }
                    else if (cEdge == "xp")
                    {
                        if (arm.x[i] > arm.x[featuredAnchors[0]] && ((consideredCase.Vparall[i] != 0) || (consideredCase.Vperp[i] != 0)) && !shearBody.anchorId.Contains(i))
                            shearBody.anchorId.Add(i);
                    }
                    else if (cEdge == "yn")
                    {
                        if (arm.y[i] < arm.y[featuredAnchors[0]] && ((consideredCase.Vparall[i] != 0) || (consideredCase.Vperp[i] != 0)) && !shearBody.anchorId.Contains(i))
                            shearBody.anchorId.Add(i);
                    }
                    else if (cEdge == "yp")
                    {
                        if (arm.y[i] > arm.y[featuredAnchors[0]] && ((consideredCase.Vparall[i] != 0) || (consideredCase.Vperp[i] != 0)))
                        {
                            if (!shearBody.anchorId.Contains(i))
                                shearBody.anchorId.Add(i);
                        }
                    }
                }

                double VparNeg, VparPos, partialK;
                VparNeg = VparPos = partialK = 0;

                // Parallel shear is summed by sign, and zero counts as positive.
                for (int i = 0; i < shearBody.anchorId.Count; i++)
                {
                    if (consideredCase.Vparall[shearBody.anchorId[i]] < 0)
                        VparNeg = VparNeg + consideredCase.Vparall[shearBody.anchorId[i]];
                    else
                        VparPos = VparPos + consideredCase.Vparall[shearBody.anchorId[i]];
                }
                // partialK is |negative sum| / positive sum, so -6 and +2 give 3. With no positive
                // part it is 1.1, so the negative side wins; with both sums zero it takes the
                // sentinel.
                if (VparPos == 0)
                {
                    partialK = 1.1f;
                    if (VparNeg == 0 && VparPos == 0)
                        partialK = -999999; //a valore impossibile per la computazione poichè poi si modificherà in maniera appropriata se realmente possibile
                }
                else
                    partialK = Math.Abs(VparNeg) / Math.Abs(VparPos);



                List<double> neoVparall = new List<double>();
                List<double> neoVperp = new List<double>();

                for (int i = 0; i < shearBody.anchorId.Count; i++)
                {
                    // Perpendicular values enter as magnitudes, so the sign kept by
                    // SetShearComponentsCase does not affect the totals.
                    neoVperp.Add(Math.Abs(consideredCase.Vperp[shearBody.anchorId[i]]));
                }

                if (partialK == -999999) //rappresenta il fatto che tutta Vparall è considerata
                {
                    // Both sums are zero here, so every parallel value added is 0.
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                    {
                        neoVparall.Add(Math.Abs(consideredCase.Vparall[shearBody.anchorId[i]]));
                    }
                }
                else
                {
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                    {
                        // When the negative side dominates, negative values are kept as
                        // magnitudes. Positive ones are dropped from the parallel part, and 0.4 of
                        // their size is added to that anchor's perpendicular entry. Values -6 and
                        // 2 give parallel 6 and 0, plus 0.8 on the second anchor's perpendicular.
                        if (partialK > 1)
                        {
                            if (consideredCase.Vparall[shearBody.anchorId[i]] <= 0)
                            {
                                neoVparall.Add(Math.Abs(consideredCase.Vparall[shearBody.anchorId[i]]));
                            }
                            else if (consideredCase.Vparall[shearBody.anchorId[i]] > 0)
                            {
                                neoVparall.Add(0);
                                neoVperp[i] += Math.Abs(consideredCase.Vparall[shearBody.anchorId[i]]) * 0.4f;
                            }
                        }
                        else if (partialK <= 1)
                        {
                            // When the positive side dominates or ties (partialK 1), the roles
                            // swap: non-negative values stay, and negative ones move 0.4 of their
                            // size to the perpendicular entry.
                            if (consideredCase.Vparall[shearBody.anchorId[i]] >= 0)
                            {
                                neoVparall.Add(consideredCase.Vparall[shearBody.anchorId[i]]);
                            }
                            else if (consideredCase.Vparall[shearBody.anchorId[i]] < 0)
                            {
                                neoVparall.Add(0);
                                neoVperp[i] += Math.Abs(consideredCase.Vparall[shearBody.anchorId[i]]) * 0.4f;
                            }
                        }
                    }
                }

                // Every entry is non-negative by now, so the Abs calls below leave these totals
                // unchanged.
                for (int i = 0; i < neoVparall.Count; i++)
                    V_sdg_TOT = V_sdg_TOT + neoVparall[i];
                for (int i = 0; i < neoVperp.Count; i++)
                    Me_TOT = Me_TOT + neoVperp[i];

                V_sdg_TOT = Math.Abs(V_sdg_TOT);
                Me_TOT = Math.Abs(Me_TOT);

                // Me_TOT 4 and V_sdg_TOT 3 give vsdg 5 and alphav asin(0.6) ≈ 0.644 rad. vsdg is
                // positive, because each loaded anchor adds a positive amount to one of the
                // totals.
                shearBody.vsdg = Math.Sqrt(Math.Pow(Me_TOT, 2) + Math.Pow(V_sdg_TOT, 2));
                shearBody.alphav = Math.Asin(V_sdg_TOT / shearBody.vsdg);


                // yMin is the mean x of body anchors flagged in slottedY, and xMin is the mean y
                // of those flagged in slottedX, using the restored flags as weights. For example,
                // flagged x values 0 and 100 give yMin 50.
                yMin = 0; xMin = 0; nc = nCC = 0;
                for (int i = 0; i < shearBody.anchorId.Count; i++)
                {
                    yMin += arm.x[shearBody.anchorId[i]] * arm.slottedY[shearBody.anchorId[i]];
                    xMin += arm.y[shearBody.anchorId[i]] * arm.slottedX[shearBody.anchorId[i]];
                    nc += arm.slottedX[shearBody.anchorId[i]];
                    nCC += arm.slottedY[shearBody.anchorId[i]];
                }
                yMin /= nCC;
                xMin /= nc;
                // Sums the moments of the kept components about that point, with signs set per
                // edge. Each component's lever arm is measured across its own direction.
                if (cEdge == "yn")
                {
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                        eccentricMoment = eccentricMoment + neoVparall[i] * (arm.y[shearBody.anchorId[i]] - xMin) + neoVperp[i] * (arm.x[shearBody.anchorId[i]] - yMin);
                }
                else if (cEdge == "yp")
                {
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                        eccentricMoment = eccentricMoment + neoVparall[i] * (arm.y[shearBody.anchorId[i]] - xMin) - neoVperp[i] * (arm.x[shearBody.anchorId[i]] - yMin);
                }
                else if (cEdge == "xp")
                {
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                        eccentricMoment = eccentricMoment - neoVparall[i] * (arm.x[shearBody.anchorId[i]] - yMin) + neoVperp[i] * (arm.y[shearBody.anchorId[i]] - xMin);
                }
                else if (cEdge == "xn")
                {
                    for (int i = 0; i < shearBody.anchorId.Count; i++)
                        eccentricMoment = eccentricMoment + neoVparall[i] * (arm.x[shearBody.anchorId[i]] - yMin) + neoVperp[i] * (arm.y[shearBody.anchorId[i]] - xMin);
                }
                // A moment of 150 with vsdg 5 gives ev 30; the moment's sign is dropped.
                shearBody.ev = Math.Abs(eccentricMoment / shearBody.vsdg); //è per calcolare M_v_e necessario per il dimensionamento delle staffe

                // Loaded anchors farther from the edge than this row force another pass. For xn
                // with loaded rows at x 0, 100 and 200, the pass on row 0 finds 100 and 200. The
                // next pass takes row 100 and gathers row 0 as interior, and the pass on row 200
                // finds nothing and ends the loop.
                brothersAnchors = new List<int>();
                followingAnchors = new List<int>();
                for (int i = 0; i < arm.numarm; i++) //verifco l'eventuale presenza di tasselli sulla linea formata dal primo che è stato colto
                {
                    if (cEdge == "xn")
                    {
                        if (arm.x[i] > arm.x[featuredAnchors[0]] && (((consideredCase.Vparall[i] != 0) || (consideredCase.Vperp[i] != 0))))
                        {
                            imposeRecalculate = true;
                            followingAnchors.Add(i);
                        }
                    }
                    else if (cEdge == "xp")
                    {
                        if (arm.x[i] < arm.x[featuredAnchors[0]] && (((consideredCase.Vparall[i] != 0) || (consideredCase.Vperp[i] != 0))))
                        {
                            imposeRecalculate = true;
                            followingAnchors.Add(i);
                        }
                    }
                    else if (cEdge == "yn")
                    {
                        if (arm.y[i] > arm.y[featuredAnchors[0]] && (((consideredCase.Vparall[i] != 0) || (consideredCase.Vperp[i] != 0))))
                        {
                            imposeRecalculate = true;
                            followingAnchors.Add(i);
                        }
                    }
                    else if (cEdge == "yp")
                    {
                        if (arm.y[i] < arm.y[featuredAnchors[0]])
                        {
                            if (((consideredCase.Vparall[i] != 0) || (consideredCase.Vperp[i] != 0)))
                            {
                                imposeRecalculate = true;
                                followingAnchors.Add(i);
                            }
                        }
                    }
                }
                int indexYMin, indexXMin;
                indexYMin = indexXMin = -1;
                if (followingAnchors.Count != 0)
                {
                    // The following anchor nearest the row picks the next row; indexYMin serves y
                    // edges and indexXMin serves x edges.
                    indexYMin = indexXMin = followingAnchors[0];

                    for (int i = 0; i < followingAnchors.Count; i++)
                    {
                        if (cEdge == "xn")
                        {
                            if (arm.x[followingAnchors[i]] < arm.x[indexXMin])
                                indexXMin = followingAnchors[i];
                        }
                        else if (cEdge == "xp")
                        {
                            if (arm.x[followingAnchors[i]] > arm.x[indexXMin])
                                indexXMin = followingAnchors[i];
                        }
                        else if (cEdge == "yn")
                        {
                            if (arm.y[followingAnchors[i]] < arm.y[indexYMin])
                                indexYMin = followingAnchors[i];
                        }
                        else if (cEdge == "yp")
                        {
                            if (arm.y[followingAnchors[i]] > arm.y[indexYMin])
                                indexYMin = followingAnchors[i];
                        }

                    }
                    // The next row is every anchor with that exact value, loaded or not; unloaded
                    // ones are filtered at the top of the next pass.
                    for (int i = 0; i < arm.numarm; i++)
                    {
                        if (cEdge[0] == 'y')
                        {
                            if (arm.y[i] == arm.y[indexYMin])
                                brothersAnchors.Add(i);
                        }
                        else if (cEdge[0] == 'x')
                        {
                            if (arm.x[i] == arm.x[indexXMin])
                                brothersAnchors.Add(i);
                        }
                    }
                }

                // The body is stored on the case only when a further row exists. The last body is
                // left for the caller, which adds the returned value.
                if (imposeRecalculate)
                    consideredCase.shearFailBodyList.Add(shearBody);
            } while (imposeRecalculate); //Viene ripetuto il giro in caso vi siano altri tasselli in fila

            // After the loop, shearBody is the body of the farthest loaded row.
            return shearBody;
        }
    }
}
