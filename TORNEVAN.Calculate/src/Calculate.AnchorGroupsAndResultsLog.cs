/*
 * Groups anchors whose rectangles overlap into disjoint clusters, computes a resultant force from
 * the anchors' positive tension loads and its offset from their tension centroid, writes a text
 * calculation log, and clears the per-run fields of Calculate. CreateAnchorGroups fills
 * anchorGroups using rectanglesList, and MergeAnchorGroups works only on that list. EvaluateCed
 * reads finalData.tensionLoadOnAnchor together with the arm lever lists, so both must be filled
 * for the same anchors before it runs. WriteIntroResults overwrites the file at calcLogPath and
 * WriteResults appends to it, so the intro has to be written first or the family sections are
 * lost. ResetVars rebuilds the poli, arm and load containers as empty objects.
 */
namespace TORNEVAN.Calculate
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using TORNEVAN.Data;
    using TORNEVAN.Project;
    
    /// <summary>
    /// Basic object to perform calculation
    /// </summary>
    public partial class Calculate : ICloneable
    {
        /// <summary>
        /// Splits the anchors listed in refId into connected groups: two anchors belong to the same
        /// group when their rectangles overlap, directly or through a chain of other overlapping
        /// anchors. The result is stored in anchorGroups, where each listed anchor ends up in
        /// exactly one group. An empty refId yields an empty list, and a single anchor yields one
        /// group holding only that anchor.
        /// </summary>
        public void CreateAnchorGroups(List<int> refId)
        {
            // A new list is built on each call, so groups from an earlier call never leak into
            // this one.
            anchorGroups = new List<AnchorGroup>();

            // Visits each unordered pair once with i < j, so n anchors cost n(n-1)/2 overlap
            // checks; for example, 4 anchors give the 6 pairs (0,1), (0,2), (0,3), (1,2), (1,3)
            // and (2,3).
            for (int i = 0; i < refId.Count - 1; i++)
            {
                // Starting j at i + 1 skips self-pairs and avoids testing the same pair twice in
                // reverse order.
                for (int j = i + 1; j < refId.Count; j++)
                {
                    // The values in refId are indexes into rectanglesList, not positions in refId,
                    // so each value must be a valid index there; a non-null result from
                    // FindOverlap is taken to mean the two rectangles share some area.
                    if (this.rectanglesList[refId[i]].FindOverlap(this.rectanglesList[refId[j]]) != null)
                    {
                        // There is an overlap area
                        int tieiGroupID, tiejGroupID;
                        // -1 marks an anchor that no group holds yet; the scan below overwrites it
                        // with the index of the group that contains the anchor.
                        tieiGroupID = tiejGroupID = -1;

                        // Check if it was already found
                        for (int k = 0; k < anchorGroups.Count; k++)
                        {
                            // if present
                            if (anchorGroups[k].anchorsInvolved.Contains(refId[i]))
                                tieiGroupID = k;

                            // if present
                            if (anchorGroups[k].anchorsInvolved.Contains(refId[j]))
                                tiejGroupID = k;
                        }

                        // Both anchors already sit in different groups, so the overlap joins the
                        // two clusters. Example with refId {0,1,2,3} and overlaps 0-3, 1-2 and
                        // 2-3: pair (0,3) makes group 0 {0,3}, pair (1,2) makes group 1 {1,2},
                        // then pair (2,3) finds 2 in group 1 and 3 in group 0 and merges group 1
                        // into group 0, giving {0,1,2,3}. When both anchors are already in the
                        // same group, none of the branches applies and nothing changes.
                        if (tieiGroupID != -1 && tiejGroupID != -1 && tieiGroupID != tiejGroupID)
                        {
                            // already group tiei with tiej --> merge groups
                            // the group with lower id absorb the one with higher id
                            // the group with higher id is removed

                            // id
                            if (tieiGroupID < tiejGroupID)
                            {
                                // The smaller index is always passed as the destination because
                                // removing the source entry shifts only the entries after it, so
                                // the destination index stays valid after the removal.
                                this.MergeAnchorGroups(tieiGroupID, tiejGroupID);
                            }
                            else
                            {
                                // Same merge with the roles swapped, so the lower index still
                                // absorbs the higher one.
                                this.MergeAnchorGroups(tiejGroupID, tieiGroupID);
                            }
                        }
                        else if (tieiGroupID == -1 && tiejGroupID != -1)
                        {
                            // Only anchor j is grouped, so anchor i joins j's group. Only a merge
                            // sorts a group, so an id added here stays at the end of the list.
                            anchorGroups[tiejGroupID].anchorsInvolved.Add(refId[i]);
                        }
                        else if (tieiGroupID != -1 && tiejGroupID == -1)
                        {
                            // Mirror case: only anchor i is grouped, so anchor j joins i's group.
                            anchorGroups[tieiGroupID].anchorsInvolved.Add(refId[j]);
                        }
                        else if (tieiGroupID == -1 && tiejGroupID == -1)
                        {
                            // Neither anchor belongs to any group yet, so their overlap starts a
                            // new group holding both.
                            AnchorGroup gruppo = new AnchorGroup();
                            gruppo.anchorsInvolved.Add(refId[i]);
                            gruppo.anchorsInvolved.Add(refId[j]);

                            // The new group goes at the end of the list, so existing group indexes
                            // stay unchanged.
                            anchorGroups.Add(gruppo);
                        }
                    }
                }
            }

            // to avoid miss of anchors not overlapping any one
            for (int i = 0; i < refId.Count; i++)
            {
                // The pair pass only records anchors that overlap another anchor, so this second
                // pass gives every isolated anchor a group of its own. For example, refId {0,1,2}
                // with only 0 and 1 overlapping ends with the groups {0,1} and {2}.
                int groupFound = -1;
                // Groups are disjoint, so at most one group can match here; finding none means the
                // anchor was never paired.
                for (int k = 0; k < anchorGroups.Count; k++)
                {
                    // if present
                    if (anchorGroups[k].anchorsInvolved.Contains(refId[i]))
                        groupFound = k;
                }
                // the anchor is not present -> create a new group
                if (groupFound == -1)
                {
                    AnchorGroup gruppo = new AnchorGroup();
                    gruppo.anchorsInvolved.Add(refId[i]);
                    // The singleton groups are appended after all the overlap groups, in the order
                    // their anchors appear in refId.
                    anchorGroups.Add(gruppo);
                }
            }
        }

        // sourceid is annihilated finaly
        private void MergeAnchorGroups(int destid, int sourceid)
        {
            // Copies every anchor id of the source group into the destination group. The source is
            // then removed from anchorGroups and the destination list is sorted ascending, so
            // callers must pass destid < sourceid for destid to still point at the merged group
            // after the removal.
            for (int i = 0; i < anchorGroups[sourceid].anchorsInvolved.Count; i++)
            {
                // The ids are added without a duplicate check. Because groups are kept disjoint,
                // no id appears in both the source and the destination.
                anchorGroups[destid].anchorsInvolved.Add(anchorGroups[sourceid].anchorsInvolved[i]);
            }

            // remove instance
            anchorGroups.RemoveAt(sourceid);

            // order anchorsInvolved
            anchorGroups[destid].anchorsInvolved.Sort();
        }

        /// <summary>
        /// Computes ced as the sum of all positive anchor tensions plus nsdd, and z as the distance
        /// between the tension-weighted centroid of the tensioned anchors and the point where ced
        /// acts. It also sets cednsdgRatio to ced divided by that tension sum. Example: tensions 10
        /// and 30 at arm.x 0 and 100 (arm.y 0) give a sum of 40, mcx 3000 and sxn 75. With nsdd 10,
        /// ced is 50 and the ratio is 1.25. With msd2d 500 and msd1d 0, xced = (500 + 3000) / 50 =
        /// 70 and yced = 0, so z = 5.
        /// </summary>
        public void EvaluateCed()
        {
            // declare var for general case
            double sumTensioni = 0.0d,
                    sxn = 0.0d,
                    syn = 0.0d,
                    mcx = 0.0d,
                    mcy = 0.0d;

            // General case (not optimized for speed)

            sxn = syn = mcx = mcy = sumTensioni = 0.0d;

            // Cleared first, so a call that finds no positive tension still leaves a value made
            // only from nsdd rather than one left from a previous run.
            ced = 0.0d;

            // The index i addresses both tensionLoadOnAnchor and the arm.x and arm.y lists, so
            // those lists must hold at least as many entries as there are tension loads.
            for (int i = 0; i < finalData.tensionLoadOnAnchor.Count; i++)
            {
                // Zero and negative loads are skipped entirely, so they add neither to the sum nor
                // to the moments, and the centroid covers only the anchors in tension.
                if (finalData.tensionLoadOnAnchor[i] > 0.0d)
                {
                    // Each tension is added to the sum unrounded, matching the load used in the
                    // moment terms below.
                    sumTensioni += finalData.tensionLoadOnAnchor[i];
                    // Moment of each tension about the origin of the lever arms, from which the
                    // weighted x position of the tension resultant is derived below.
                    mcx += finalData.tensionLoadOnAnchor[i] * arm.x[i];
                    mcy += finalData.tensionLoadOnAnchor[i] * arm.y[i];
                }
            }

            // Guards the division. With no anchor in tension, sxn and syn stay at 0.
            if (sumTensioni != 0.0d)
            {
                // The weighted mean position of the tensioned anchors, for example (10*0 + 30*100)
                // / 40 = 75.
                sxn = mcx / sumTensioni;
                syn = mcy / sumTensioni;
            }

            // ced is the tension sum plus nsdd, so with no tension at all ced equals nsdd.
            ced = sumTensioni + nsdd;

            // Avoids dividing by zero. With no tension the ratio is reported as 0, not as an
            // infinite value.
            if (sumTensioni == 0)
                cednsdgRatio = 0.0d;
            else
                cednsdgRatio = ced / sumTensioni;

            // The coordinates where ced acts, combining the external moments with the tension
            // moments.
            double xced, yced;

            // Compared exactly against 0.0; a zero ced puts the point at the origin instead of
            // dividing by it.
            if (ced != 0.0d)
            {
                // msd2d pairs with the x coordinate and msd1d with y. Each moment is added to the
                // tension moment on the same axis before dividing by ced.
                xced = (msd2d + mcx) / ced;
                yced = (msd1d + mcy) / ced;
            }
            else
                xced = yced = 0.0d;

            // z is computed only when some anchor carries tension; otherwise it is 0, even if ced
            // is nonzero from nsdd alone.
            if (sumTensioni != 0.0d)
            {
                // Euclidean distance between (xced, yced) and (sxn, syn); in the worked example,
                // the points (70, 0) and (75, 0) give 5.
                z = Math.Sqrt(Math.Pow(xced - sxn, 2.0d) + Math.Pow(yced - syn, 2.0d));
            }
            else z = 0.0d;
        }

        /// <summary>
        /// Appends the geometry header and both centroids to introcontent, then writes that text as
        /// the whole file at calcLogPath.
        /// </summary>
        internal void WriteIntroResults()
        {
            // The method adds to introcontent without clearing it, so any text already held there
            // is written to the file too.
            this.introcontent += "************************************************************ \r\n";
            this.introcontent += "********************* GENERAL GEOMETRY ********************* \r\n";
            this.introcontent += "************************************************************ \r\n";

            // xga and yga are printed as the anchors' centroid and xg and yg as the plate
            // centroid; the doubles are converted with the current culture's default formatting.
            this.introcontent += "Anchors' centroid: x = " + this.xga + " y = " + this.yga + "\r\n";
            this.introcontent += "Plate centroid: x = " + this.xg + " y = " + this.yg + "\r\n";
            this.introcontent += "\r\n";

            // WriteAllText creates or overwrites the file, which erases any family sections
            // already written, so this must run before the first WriteResults call.
            File.WriteAllText(this.calcLogPath, this.introcontent);
        }

        /// <summary>
        /// Appends one family's report to content and then appends content to the log file. The
        /// report covers tension loads, the concrete cone, splitting and combined groups, steel and
        /// pull-out results, shear loads, pry-out groups, edge cases and the final betas. Anchor
        /// and group data are read from finalData, so it must already hold the results for this
        /// family.
        /// </summary>
        internal void WriteResults(Family fam)
        {
            // fam.Anchor must not be null, since its ID is read here and again in the closing
            // banner.
            this.content += "***** EVALUATING FAMILY ID: " + fam.ID + " ANCHOR ID: " + fam.Anchor.ID + "  *****\r\n";
            this.content += "*********************************************************** \r\n";
            this.content += "************************* TENSION ************************* \r\n";
            this.content += "*********************************************************** \r\n";
            this.content += "*************** LOAD ON ALL ANCHORS **************** \r\n";

            // Anchor numbers are printed as i + 1, so the zero-based list index appears one-based
            // in the log.
            for (int i = 0; i < this.finalData.tensionLoadOnAnchor.Count; i++)
            {
                this.content += "Ancora: " + (i + 1) + "; Trazione: " + this.finalData.tensionLoadOnAnchor[i] + "\r\n";
            }

            this.content += "\r\n";
            // Each group section reads the same kinds of fields from a different finalData result:
            // concreteConeFailureGroup here, splittingFailureGroup and combinedFailureGroup below.
            this.content += "***** CONCRETE CONE FAILURE EVALUATION - R20 *****\r\n";
            this.content += "******** VALUES IN COMMON FOR ALL GROUPS ********\r\n";

            this.content += "hdeff: " + finalData.tensionConcreteConeFailure.hdeff + "\r\n";
            this.content += "sdcrn: " + finalData.tensionConcreteConeFailure.sdcrn + "\r\n";
            this.content += "cdcrn: " + finalData.tensionConcreteConeFailure.cdcrn + "\r\n";
            this.content += "a0cn: " + finalData.tensionConcreteConeFailure.a0cn + "\r\n\r\n";

            // The group count is printed before the groups, so the log reader knows how many group
            // blocks follow.
            this.content += "GRUPPI PRESENTI: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup.Count + "\r\n";
            for (int i = 0; i < finalData.tensionConcreteConeFailure.concreteConeFailureGroup.Count; i++)
            {
                // Group numbers stay zero-based while the anchor ids inside the group are printed
                // plus one.
                this.content += "********** DATA OF GROUP " + i + " **********\r\n";
                this.content += "acn: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].acn + "\r\n";
                this.content += "ID ancore nel gruppo: " + "";
                for (int j = 0; j < finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].anchorId.Count; j++)
                {
                    // Stored anchor ids are zero-based, so 1 is added to match the one-based
                    // numbering in the load lines above.
                    this.content += ((finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].anchorId[j]) + 1) + " ";
                }
                this.content += "\r\n";
                this.content += "gcdxp: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].gcdxp + "\r\n";
                this.content += "gcdxn: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].gcdxn + "\r\n";
                this.content += "gcdyp: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].gcdyp + "\r\n";
                this.content += "gcdyn: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].gcdyn + "\r\n";
                this.content += "enx: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].enx + "\r\n";
                this.content += "eny: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].eny + "\r\n";
                this.content += "nsdg: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].nsdg + "\r\n";
                this.content += "******** VERIFICATION DATA ********\r\n";
                this.content += "n0rkc: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.n0rkc + "\r\n";
                this.content += "nrkc: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.nrkc + "\r\n";
                this.content += "psisn: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.psisn + "\r\n";
                this.content += "psiren: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.psiren + "\r\n";
                this.content += "psiecn: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.psiecn + "\r\n";
                this.content += "alphagap: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.alphagap + "\r\n";
                this.content += "alphaseis: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].TensConFailVal.alphaseis + "\r\n";
                // The utilization factor is the group's own betanccone value, not the value in
                // TensConFailVal.
                this.content += "UTILIZATION FACTOR: " + finalData.tensionConcreteConeFailure.concreteConeFailureGroup[i].betanccone + "\r\n\r\n";
            }

            this.content += "******* SPLITTING FAILURE EVALUATION - R21 *******\r\n";
            this.content += "******** VALUES IN COMMON FOR ALL GROUPS ********\r\n";

            this.content += "hdeffsp: " + finalData.tensionsplittingFailure.hdeffsp + "\r\n";
            // The labels end in "sp", but the values read are sdcrsp and cdcrsp.
            this.content += "sdcrnsp: " + finalData.tensionsplittingFailure.sdcrsp + "\r\n";
            this.content += "cdcrnsp: " + finalData.tensionsplittingFailure.cdcrsp + "\r\n";
            this.content += "a0cn: " + finalData.tensionsplittingFailure.a0cn + "\r\n\r\n";

            // The splitting groups come from their own list, so their count can differ from the
            // concrete cone group count.
            this.content += "GRUPPI PRESENTI: " + finalData.tensionsplittingFailure.splittingFailureGroup.Count + "\r\n";
            for (int i = 0; i < finalData.tensionsplittingFailure.splittingFailureGroup.Count; i++)
            {
                this.content += "********** DATA OF GROUP " + i + " **********\r\n";
                this.content += "acn: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].acn + "\r\n";
                this.content += "ID ancore nel gruppo: " + "";
                for (int j = 0; j < finalData.tensionsplittingFailure.splittingFailureGroup[i].anchorId.Count; j++)
                {
                    this.content += ((finalData.tensionsplittingFailure.splittingFailureGroup[i].anchorId[j]) + 1) + " ";
                }
                this.content += "\r\n";
                this.content += "gcdxp: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].gcdxp + "\r\n";
                this.content += "gcdxn: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].gcdxn + "\r\n";
                this.content += "gcdyp: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].gcdyp + "\r\n";
                this.content += "gcdyn: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].gcdyn + "\r\n";
                this.content += "enx: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].enx + "\r\n";
                this.content += "eny: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].eny + "\r\n";
                this.content += "nsdg: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].nsdg + "\r\n";
                this.content += "******** VERIFICATION DATA ********\r\n";
                // The splitting block prints n0rkc and psihsp from TensSplFailVal, plus nrksp in
                // place of nrkc.
                this.content += "n0rkc: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].TensSplFailVal.n0rkc + "\r\n";
                this.content += "nrksp: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].TensSplFailVal.nrksp + "\r\n";
                this.content += "psisn: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].TensSplFailVal.psisn + "\r\n";
                this.content += "psiren: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].TensSplFailVal.psiren + "\r\n";
                this.content += "psiecn: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].TensSplFailVal.psiecn + "\r\n";
                this.content += "psihsp: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].TensSplFailVal.psihsp + "\r\n";
                this.content += "UTILIZATION FACTOR: " + finalData.tensionsplittingFailure.splittingFailureGroup[i].betansplit + "\r\n\r\n";
            }

            this.content += "******** COMBINED FAILURE EVALUATION - R22 ********\r\n";
            this.content += "******** VALUES IN COMMON FOR ALL GROUPS ********\r\n";

            this.content += "hdeff: " + finalData.tensionCombinedFailure.hdeff + "\r\n";
            this.content += "sdcrn: " + finalData.tensionCombinedFailure.sdcrn + "\r\n";
            this.content += "cdcrn: " + finalData.tensionCombinedFailure.cdcrn + "\r\n";
            this.content += "a0cn: " + finalData.tensionCombinedFailure.a0cn + "\r\n\r\n";

            // The combined failure groups are the only tension groups that also print the s value.
            this.content += "GRUPPI PRESENTI: " + finalData.tensionCombinedFailure.combinedFailureGroup.Count + "\r\n";
            for (int i = 0; i < finalData.tensionCombinedFailure.combinedFailureGroup.Count; i++)
            {
                this.content += "********** DATA OF GROUP " + i + " **********\r\n";
                this.content += "acn: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].acn + "\r\n";
                this.content += "ID ancore nel gruppo: " + "";
                for (int j = 0; j < finalData.tensionCombinedFailure.combinedFailureGroup[i].anchorId.Count; j++)
                {
                    this.content += ((finalData.tensionCombinedFailure.combinedFailureGroup[i].anchorId[j]) + 1) + " ";
                }
                this.content += "\r\n";
                this.content += "gcdxp: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].gcdxp + "\r\n";
                this.content += "gcdxn: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].gcdxn + "\r\n";
                this.content += "gcdyp: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].gcdyp + "\r\n";
                this.content += "gcdyn: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].gcdyn + "\r\n";
                this.content += "enx: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].enx + "\r\n";
                this.content += "eny: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].eny + "\r\n";
                this.content += "nsdg: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].nsdg + "\r\n";
                this.content += "s: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].s + "\r\n";
                this.content += "******** VERIFICATION DATA ********\r\n";
                this.content += "n0rkc: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].TensCombFailVal.n0rkc + "\r\n";
                this.content += "nrkc: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].TensCombFailVal.nrkc + "\r\n";
                this.content += "psisn: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].TensCombFailVal.psisn + "\r\n";
                this.content += "psiren: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].TensCombFailVal.psiren + "\r\n";
                this.content += "psiecn: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].TensCombFailVal.psiecn + "\r\n";
                this.content += "alphagap: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].TensCombFailVal.alphagap + "\r\n";
                this.content += "alphaseis: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].TensCombFailVal.alphaseis + "\r\n";
                // This line ends with a single line break, unlike the cone and splitting blocks,
                // and the end-of-groups banner follows the loop.
                this.content += "UTILIZATION FACTOR: " + finalData.tensionCombinedFailure.combinedFailureGroup[i].betancombined + "\r\n";
            }
            this.content += "******** END OF GROUPS SECTION ********\r\n\r\n";

            this.content += "******** STEEL FAILURE - R23 ********\r\n";

            // One steel beta is printed per entry in betanSteel; the shared steel values follow
            // once after the list.
            for (int i = 0; i < this.finalData.tensionSteelFailure.betanSteel.Count; i++)
            {
                this.content += "Ancora n " + (i + 1) + " betansteel: " + finalData.tensionSteelFailure.betanSteel[i] + "\r\n";
            }
            this.content += "alphaseis: " + finalData.tensionSteelFailure.alphaseis + "\r\n";
            this.content += "gammanrks: " + finalData.tensionSteelFailure.gammanrks + "\r\n";
            this.content += "nrks: " + finalData.tensionSteelFailure.nrks + "\r\n\r\n";

            this.content += "******** PULL-OUT FAILURE - R23 ********\r\n";

            // An empty betanPullout list prints only the section header.
            for (int i = 0; i < this.finalData.tensionPulloutFailure.betanPullout.Count; i++)
            {
                this.content += "Ancora n " + (i + 1) + " betanpullout: " + finalData.tensionPulloutFailure.betanPullout[i] + "\r\n";
            }

            // Only write those if case > 0
            if (this.finalData.tensionPulloutFailure.betanPullout.Count > 0)
            {
                this.content += "alphaseis: " + finalData.tensionPulloutFailure.alphaseis + "\r\n";
                this.content += "gammanrkp: " + finalData.tensionPulloutFailure.gammanrkp + "\r\n";
                this.content += "local_nrkp: " + finalData.tensionPulloutFailure.local_nrkp + "\r\n";
                this.content += "psic: " + finalData.tensionPulloutFailure.psic + "\r\n";
            }

            this.content += "\r\n";
            this.content += "*********************************************************** \r\n";
            this.content += "************************** SHEAR ************************** \r\n";
            this.content += "*********************************************************** \r\n";

            this.content += "**************** SHEAR ON ALL ANCHORS (R26) *************** \r\n";

            // The loop length comes from ShearOnAnchor, and ShearLoadX, ShearLoadY and
            // ShearAngleOnAnchor are indexed with the same i, so each must hold at least that many
            // entries.
            for (int i = 0; i < this.finalData.ShearOnAnchor.Count; i++)
            {
                this.content += "Ancora: " + (i + 1) + "; ShearX: " + this.finalData.ShearLoadX[i] + " ShearY: " + this.finalData.ShearLoadY[i] + " Total Shear: " + this.finalData.ShearOnAnchor[i] + " Angle: " + this.finalData.ShearAngleOnAnchor[i] + "\r\n";
            }
            this.content += "\r\n";


            this.content += "******** PRYOUT CONCRETE CONE - R27 ********\r\n";
            this.content += "******** VALUES IN COMMON FOR ALL GROUPS ********\r\n";

            this.content += "hdeff: " + finalData.shearConcreteConeFailure.hdeff + "\r\n";
            this.content += "sdcrn: " + finalData.shearConcreteConeFailure.sdcrn + "\r\n";
            this.content += "cdcrn: " + finalData.shearConcreteConeFailure.cdcrn + "\r\n";
            this.content += "a0cn: " + finalData.shearConcreteConeFailure.a0cn + "\r\n";

            // Pry-out groups reuse the concrete cone group layout, and the group's nsdg value is
            // printed under the vsdg label.
            this.content += "GRUPPI PRESENTI: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup.Count + "\r\n";
            for (int i = 0; i < finalData.shearConcreteConeFailure.concreteConeFailureGroup.Count; i++)
            {
                this.content += "********** DATA OF GROUP " + i + " **********\r\n";
                this.content += "acn: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].acn + "\r\n";
                this.content += "ID ancore nel gruppo: " + "";
                for (int j = 0; j < finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].anchorId.Count; j++)
                {
                    this.content += ((finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].anchorId[j]) + 1) + " ";
                }
                this.content += "\r\n";
                this.content += "gcdxp: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].gcdxp + "\r\n";
                this.content += "gcdxn: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].gcdxn + "\r\n";
                this.content += "gcdyp: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].gcdyp + "\r\n";
                this.content += "gcdyn: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].gcdyn + "\r\n";
                this.content += "enx: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].enx + "\r\n";
                this.content += "eny: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].eny + "\r\n";
                this.content += "vsdg: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].nsdg + "\r\n";
                this.content += "******** BETA FROM VERIFICATION DATA ********\r\n";
                // Only the group beta is printed for pry-out, not the full set of verification
                // factors.
                this.content += "beta: " + finalData.shearConcreteConeFailure.concreteConeFailureGroup[i].betanccone + "\r\n";
            }
            this.content += "\r\n";

            this.content += "******** PRYOUT COMBINED CONCRETE CONE - R27 ********\r\n";
            this.content += "******** VALUES IN COMMON FOR ALL GROUPS ********\r\n";

            this.content += "hdeff: " + finalData.shearCombinedFailure.hdeff + "\r\n";
            this.content += "sdcrn: " + finalData.shearCombinedFailure.sdcrn + "\r\n";
            this.content += "cdcrn: " + finalData.shearCombinedFailure.cdcrn + "\r\n";
            this.content += "a0cn: " + finalData.shearCombinedFailure.a0cn + "\r\n";

            // The pry-out combined groups also print nsdg as vsdg and add the s value.
            this.content += "GRUPPI PRESENTI: " + finalData.shearCombinedFailure.combinedFailureGroup.Count + "\r\n";
            for (int i = 0; i < finalData.shearCombinedFailure.combinedFailureGroup.Count; i++)
            {
                this.content += "********** DATA OF GROUP " + i + " **********\r\n";
                this.content += "acn: " + finalData.shearCombinedFailure.combinedFailureGroup[i].acn + "\r\n";
                this.content += "ID ancore nel gruppo: " + "";
                for (int j = 0; j < finalData.shearCombinedFailure.combinedFailureGroup[i].anchorId.Count; j++)
                {
                    this.content += ((finalData.shearCombinedFailure.combinedFailureGroup[i].anchorId[j]) + 1) + " ";
                }
                this.content += "\r\n";
                this.content += "gcdxp: " + finalData.shearCombinedFailure.combinedFailureGroup[i].gcdxp + "\r\n";
                this.content += "gcdxn: " + finalData.shearCombinedFailure.combinedFailureGroup[i].gcdxn + "\r\n";
                this.content += "gcdyp: " + finalData.shearCombinedFailure.combinedFailureGroup[i].gcdyp + "\r\n";
                this.content += "gcdyn: " + finalData.shearCombinedFailure.combinedFailureGroup[i].gcdyn + "\r\n";
                this.content += "enx: " + finalData.shearCombinedFailure.combinedFailureGroup[i].enx + "\r\n";
                this.content += "eny: " + finalData.shearCombinedFailure.combinedFailureGroup[i].eny + "\r\n";
                this.content += "vsdg: " + finalData.shearCombinedFailure.combinedFailureGroup[i].nsdg + "\r\n";
                this.content += "s: " + finalData.shearCombinedFailure.combinedFailureGroup[i].s + "\r\n";
                this.content += "******** BETA FROM VERIFICATION DATA ********\r\n";
                this.content += "beta: " + finalData.shearCombinedFailure.combinedFailureGroup[i].betancombined + "\r\n";
            }
            this.content += "\r\n";

            this.content += "******** CONCRETE EDGE IDENTIFIED CASES - R27 ********\r\n";
            // Each edge case lists every anchor in its row, then the one or two anchors the case
            // considers.
            for (int i = 0; i < finalData.edgeCaseList.Count; i++)
            {
                this.content += "********** DATA OF CASE " + i + " **********\r\n";
                this.content += "Close Edge: " + finalData.edgeCaseList[i].closeEdge + "\r\n";
                this.content += "ID ancore nella intera riga considerata: " + "";
                for (int j = 0; j < finalData.edgeCaseList[i].anchorsRow.Count; j++)
                {
                    this.content += ((finalData.edgeCaseList[i].anchorsRow[j]) + 1) + " ";
                }
                this.content += "\r\n";
                this.content += "ID ancore considerate nel case: " + "";
                // firstAnchorId is always printed, plus one.
                this.content += ((finalData.edgeCaseList[i].firstAnchorId) + 1) + " ";
                // A secondAnchorId of -1 means the case involves one anchor, so nothing is printed
                // in its place.
                if (finalData.edgeCaseList[i].secondAnchorId != -1) this.content += ((finalData.edgeCaseList[i].secondAnchorId) + 1);
                this.content += "\r\n";
                // print Vparall and Vperp
                for (int k = 0; k < finalData.edgeCaseList[i].Vparall.Count; ++k)
                {
                    this.content += "Vparr[" + (k + 1) + "]: " + finalData.edgeCaseList[i].Vparall[k] + "\r\n";
                    this.content += "Vperp[" + (k + 1) + "]: " + finalData.edgeCaseList[i].Vperp[k] + "\r\n";
                }
            }
            this.content += "\r\n";

            
            this.content += "******** CONCRETE EDGE FAILURE - R27 ********\r\n";

            // END OF SHEAR

            //FINAL RESULTS
            this.content += "*********************************************************** \r\n";
            // The final section prints every beta list in
            // finalData.totalCombined.betasOnSingleAnchors, one line per anchor.
            this.content += "************************** BETA ************************** \r\n";
            this.content += "*********************************************************** \r\n";
            this.content += "BETA TENSION CONCRETE CONE: \r\n";
            // Each list prints its own length, so a failure mode with fewer entries prints fewer
            // anchor lines.
            for (int i = 0; i < this.finalData.totalCombined.betasOnSingleAnchors.betanccone.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betasOnSingleAnchors.betanccone[i] + "\r\n";
            }
            this.content += "BETA TENSION COMBINED FAILURE: \r\n";
            for (int i = 0; i < this.finalData.totalCombined.betasOnSingleAnchors.betancombined.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betasOnSingleAnchors.betancombined[i] + "\r\n";
            }
            this.content += "BETA TENSION SPLITTING: \r\n";
            for (int i = 0; i < this.finalData.totalCombined.betasOnSingleAnchors.betansplit.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betasOnSingleAnchors.betansplit[i] + "\r\n";
            }
            this.content += "BETA TENSION STEEL: \r\n";
            for (int i = 0; i < this.finalData.totalCombined.betasOnSingleAnchors.betansteel.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betasOnSingleAnchors.betansteel[i] + "\r\n";
            }
            this.content += "BETA TENSION PULLOUT: \r\n";
            for (int i = 0; i < this.finalData.totalCombined.betasOnSingleAnchors.betanpullout.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betasOnSingleAnchors.betanpullout[i] + "\r\n";
            }
            this.content += "BETA SHEAR STEEL: \r\n";
            for (int i = 0; i < this.finalData.totalCombined.betasOnSingleAnchors.betassteel.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betasOnSingleAnchors.betassteel[i] + "\r\n";
            }
            this.content += "BETA SHEAR STEEL LEVER ARM: \r\n";
            for (int i = 0; i < this.finalData.totalCombined.betasOnSingleAnchors.betassfla.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betasOnSingleAnchors.betassfla[i] + "\r\n";
            }
            this.content += "BETA SHEAR PRYOUT: \r\n";
            for (int i = 0; i < this.finalData.totalCombined.betasOnSingleAnchors.betaspryout.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betasOnSingleAnchors.betaspryout[i] + "\r\n";
            }
            this.content += "BETA SHEAR EDGE FAILURE: \r\n";
            for (int i = 0; i < this.finalData.totalCombined.betasOnSingleAnchors.betasedge.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betasOnSingleAnchors.betasedge[i] + "\r\n";
            }

            this.content += "BETA FINAL COMBINED MAX(Bcomb,steel; Bcomb,concrete): \r\n";
            // betaCombinedMax holds one value per anchor, printed under the same one-based
            // numbering.
            for (int i = 0; i < this.finalData.totalCombined.betaCombinedMax.Count; i++)
            {
                this.content += "Ancora" + (i + 1) + ": " + this.finalData.totalCombined.betaCombinedMax[i] + "\r\n";
            }

            // The closing banner repeats the anchor ID so each family block in the log can be
            // located.
            this.content += "***************** END OF ANCHOR ID: " + fam.Anchor.ID + " *****************\r\n";
            this.content += "*********************************************************************************************************\r\n";
            this.content += "*********************************************************************************************************\r\n";
            this.content += "\r\n";

            // Append to file to avoid loosing previous iteration result
            File.AppendAllText(this.calcLogPath, (this.content));
        }

        private void initCalcModule()
        {
        }

        private bool depthOptimization()
        {
            return false;
        }

        private void oldDoCalc()
        {
        }

        private bool Diviation29Calc()
        {
            return true;
        }

        /// <summary>
        /// Returns the per-calculation fields to their starting values before a new calculation,
        /// and replaces the polygon, lever-arm and load containers with new, empty objects.
        /// </summary>
        private void ResetVars()
        {
            // loopCount is set back to 0, so a new calculation starts its count from the
            // beginning.
            this.loopCount = 0;//reset loop

            this.Mt = this.Jp = 0.0d;

            // The three suitability flags start false, so each must be set again by the
            // calculation that follows.
            this.suitableForETAG = this.suitableForEurocode = this.suitableForFire = false;

            this.minX = this.maxX = this.minY = this.maxY = 0.0d;

            this.minTensX = this.maxTensX = this.minTensY = this.maxTensY = 0.0d;

            // These are assigned the integer literal 0, while the neighbouring groups use 0.0d.
            this.dxp = this.dyp = this.dxn = this.dyn = this.dc = 0;

            this.cmax = this.cmaxxp = this.cmaxxn = this.cmaxyp = this.cmaxyn = 0.0d;

            this.cxp = this.cxn = this.cyp = this.cyn = 0.0d;

            this.cdxp = this.cdxn = this.cdyp = this.cdyn = 0.0d;

            this.minc = this.ced = this.z = 0.0d;

            this.closeDistance = 0.0d;

            this.psisus = this.psi0sus = 0.0d;

            this.psic = this.psisn = this.psiren = this.psiecn1 = this.psiecn2 = this.psiecn = this.psimn = this.psius = 0.0d;

            this.n0rkp = this.n0rkc = this.nrkc = this.nrkpb = this.n0rkc1 = this.tRk = this.trkcalc = 0.0d;

            this.kucrN = this.kcrN = 0.0d;

            this.fck = this.fckcube = 0.0d;

            this.psignp = this.hdeff = 0.0d;

            // Method and geometry selection flags start false, so no calculation method is
            // preselected.
            this.methodB = this.methodC = this.stdGeometry = false;

            // Warning flags are cleared, so warnings from a previous run do not carry into the
            // next log.
            this.spacingWarning = false;
            this.distanceWarning = false;
            this.distanceRWarning = false;

            // Unlike the other flags, singleConcreteGroup starts true.
            this.singleConcreteGroup = true;

            // alphaseis and alphagap start at 1.0, not 0 like the other numeric fields.
            this.alphaseis = this.alphagap = 1.0d;

            // Cleared with the other warnings, before the new geometry is evaluated.
            this.EdgeDistanceMinimumConcreteCover = false;

            // Plate centroid cleared; WriteIntroResults prints xg and yg, so they need fresh
            // values before it runs.
            this.xg = 0.0d;
            this.yg = 0.0d;

            // A fresh polygon_section with empty coordinate lists replaces the previous outline
            // instead of clearing it in place.
            this.poli = new Calculate.polygon_section();
            this.poli.x = new List<double>();
            this.poli.y = new List<double>();

            // The lever-arm lists start empty. EvaluateCed indexes arm.x and arm.y by anchor, so
            // they must be refilled before it is called.
            this.arm = new Calculate.armor_section();
            this.arm.x = new List<double>();
            this.arm.y = new List<double>();
            this.arm.slottedX = new List<int>();
            this.arm.slottedY = new List<int>();

            // Both sets of external actions are rebuilt as new sollecitazioni_esterne objects.
            this.sollec = new Calculate.sollecitazioni_esterne();
            this.sollecsus = new Calculate.sollecitazioni_esterne();

            // clamped resets to false and validprofile to true before the next evaluation.
            this.clamped = false;
            this.validprofile = true;

            // This reads alphasus from the project's Eurocode settings, so localTornevanProject and its
            // Eurocode must be set before ResetVars runs. Otherwise the access throws a
            // NullReferenceException.
            this.alphasus = (double)this.localTornevanProject.Eurocode.alphasus;
        }
    }
}
