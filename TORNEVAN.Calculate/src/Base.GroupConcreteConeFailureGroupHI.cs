/*
 * Works out, for 25 subsets of the six anchor loads nsd1 to nsd6, the result pairs htccfg… and
 * htsfg…, which UtilizationFactorGroupHI later passes to SetMax. Each block first zeroes its pair.
 * Only when the subset load nsdg… is positive does it overwrite the shared fields alphag, sd1,
 * en1, sd2, en2, cd1p, cd1n, cd2p and cd2n. It then hands the pair by ref to
 * GroupConcreteConeFailureLoop with that load and a block-specific integer. Each en value is an
 * absolute weighted difference of anchor loads divided by the subset load, and in every block the
 * weights sum to zero, so equal anchor loads give en1 = en2 = 0.
 */
namespace TORNEVAN.Calculate {
	using System;
	using Microsoft.VisualBasic;
	using Math = System.Math;

	public partial class Base {
		/// -----------------------------------------------------------------------------
		/// <summary>Concrete cone failure of the group</summary>
		/// <returns>-</returns>
		/// -----------------------------------------------------------------------------
		public void GroupConcreteConeFailureGroupHI() {
			// Zeroing comes before the guard so that a subset with no positive load reports 0
			// instead of keeping a value from an earlier call; every block below opens with the
			// same reset.
			htccfg12 = 0d;
			htsfg12 = 0d;
			// Skipping non-positive loads also keeps the divisions by nsdg12 in en1 and en2 away
			// from a zero or negative denominator.
			if (nsdg12 > 0d) {
				// Every block assigns all nine shared fields before its call, so nothing set for
				// one subset carries into the next; alphag is 1 for this and the other five pairs.
				alphag = 1d;
				sd1 = anchorLayoutR;
				// Example: anchorLayoutR = 100, nsd1 = 30, nsd2 = 10, nsdg12 = 40 gives en1 = 0.5
				// * 100 * 20 / 40 = 25; Math.Abs gives the same result whichever anchor carries
				// more.
				en1 = 0.5d * anchorLayoutR * Math.Abs(nsd1 - nsd2) / nsdg12;
				// This pair is spaced only along direction 1, so sd2 and en2 are both zero; block
				// 5-6 does the same.
				sd2 = 0d;
				en2 = 0d;
				// no reduction all anchors are in concrete
				cd1p = c1p + anchorLayoutR / 2d;
				cd1n = c1n + anchorLayoutR / 2d;
				cd2p = c2p;
				cd2n = c2n + 2d * ap;
				// load distribution for group 1-2
				GroupConcreteConeFailureLoop(ref htccfg12, ref htsfg12, nsdg12, 3);
			}
			htccfg24 = 0d;
			htsfg24 = 0d;
			if (nsdg24 > 0d) {
				alphag = 1d;
				// For pairs 2-4, 4-6, 3-5 and 1-3, sd1 is R/2 and sd2 is ap, and en1 and en2 share
				// the factor |difference| / nsdg; e.g. R = 100, ap = 60, nsd2 = 30, nsd4 = 10,
				// nsdg24 = 40 gives en1 = 12.5 and en2 = 15.
				sd1 = anchorLayoutR / 2d;
				en1 = 0.5d * anchorLayoutR / 2d * Math.Abs(nsd2 - nsd4) / nsdg24;
				sd2 = ap;
				en2 = 0.5d * ap * Math.Abs(nsd2 - nsd4) / nsdg24;
				// no reduction all anchors are in concrete
				cd1p = c1p;
				// cd1n grows by 1.5 * anchorLayoutR and cd2n by ap; pair 4-6 below keeps the same
				// cd1n but moves the ap onto cd2p.
				cd1n = c1n + anchorLayoutR + anchorLayoutR / 2d;
				cd2p = c2p;
				cd2n = c2n + ap;
				// load distribution for group 2-4
				GroupConcreteConeFailureLoop(ref htccfg24, ref htsfg24, nsdg24, 10);
			}
			htccfg46 = 0d;
			htsfg46 = 0d;
			if (nsdg46 > 0d) {
				alphag = 1d;
				sd1 = anchorLayoutR / 2d;
				en1 = 0.5d * anchorLayoutR / 2d * Math.Abs(nsd4 - nsd6) / nsdg46;
				sd2 = ap;
				en2 = 0.5d * ap * Math.Abs(nsd4 - nsd6) / nsdg46;
				// no reduction all anchors are in concrete
				cd1p = c1p;
				cd1n = c1n + anchorLayoutR + anchorLayoutR / 2d;
				cd2p = c2p + ap;
				cd2n = c2n;
				// load distribution for group 4-6
				GroupConcreteConeFailureLoop(ref htccfg46, ref htsfg46, nsdg46, 40);
			}
			htccfg56 = 0d;
			htsfg56 = 0d;
			if (nsdg56 > 0d) {
				alphag = 1d;
				sd1 = anchorLayoutR;
				en1 = 0.5d * anchorLayoutR * Math.Abs(nsd5 - nsd6) / nsdg56;
				sd2 = 0d;
				en2 = 0d;
				// no reduction all anchors are in concrete
				cd1p = c1p + anchorLayoutR / 2d;
				cd1n = c1n + anchorLayoutR / 2d;
				// Mirrors block 1-2 with the same sd and en pattern, except that 2 * ap is added
				// to cd2p instead of cd2n.
				cd2p = c2p + 2d * ap;
				cd2n = c2n;
				// load distribution for group 5-6
				GroupConcreteConeFailureLoop(ref htccfg56, ref htsfg56, nsdg56, 48);
			}
			htccfg35 = 0d;
			htsfg35 = 0d;
			if (nsdg35 > 0d) {
				alphag = 1d;
				sd1 = anchorLayoutR / 2d;
				en1 = 0.5d * anchorLayoutR / 2d * Math.Abs(nsd3 - nsd5) / nsdg35;
				sd2 = ap;
				en2 = 0.5d * ap * Math.Abs(nsd3 - nsd5) / nsdg35;
				// no reduction all anchors are in concrete
				cd1p = c1p + anchorLayoutR + anchorLayoutR / 2d;
				cd1n = c1n;
				cd2p = c2p + ap;
				cd2n = c2n;
				// load distribution for group 3-5
				GroupConcreteConeFailureLoop(ref htccfg35, ref htsfg35, nsdg35, 20);
			}
			htccfg13 = 0d;
			htsfg13 = 0d;
			if (nsdg13 > 0d) {
				alphag = 1d;
				sd1 = anchorLayoutR / 2d;
				en1 = 0.5d * anchorLayoutR / 2d * Math.Abs(nsd1 - nsd3) / nsdg13;
				sd2 = ap;
				en2 = 0.5d * ap * Math.Abs(nsd1 - nsd3) / nsdg13;
				// no reduction all anchors are in concrete
				cd1p = c1p + anchorLayoutR + anchorLayoutR / 2d;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n + ap;
				// load distribution for group 1-3
				GroupConcreteConeFailureLoop(ref htccfg13, ref htsfg13, nsdg13, 5);
			}
			htccfg124 = 0d;
			htsfg124 = 0d;
			if (nsdg124 > 0d) {
				// The three-anchor subsets 1-2-4, 4-5-6, 3-5-6 and 1-2-3 use alphag = 2/3, while
				// 2-4-6 and 1-3-5 use 1.
				alphag = 0.6666666666666666d;
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				// The weights 5/6, -1/6 and -2/3 sum to zero. Example: R = 100, nsd1 = 30, nsd2 =
				// 10, nsd4 = 20, nsdg124 = 60 gives |2500 - 166.7 - 1333.3| / 60 ≈ 16.7.
				en1 = Math.Abs(0.8333333333333334d * anchorLayoutR * nsd1 - 0.16666666666666666d * anchorLayoutR * nsd2 - 0.6666666666666666d * anchorLayoutR * nsd4) / nsdg124;
				sd2 = ap;
				// Anchors 1 and 2 share the weight 1/3 against 2/3 for anchor 4, so en2 is 2/3 *
				// ap * |mean of nsd1 and nsd2 - nsd4| / nsdg124.
				en2 = Math.Abs(0.3333333333333333d * ap * (nsd1 + nsd2) - 0.6666666666666666d * ap * nsd4) / nsdg124;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n + anchorLayoutR / 2d;
				cd2p = c2p;
				cd2n = c2n + ap;
				// load distribution for group 1-2-4
				GroupConcreteConeFailureLoop(ref htccfg124, ref htsfg124, nsdg124, 11);
			}
			htccfg246 = 0d;
			htsfg246 = 0d;
			if (nsdg246 > 0d) {
				alphag = 1d;
				sd1 = anchorLayoutR / 2d;
				// Anchor 4 carries the weight -1/3 against 1/6 for each of anchors 2 and 6, so en1
				// equals R/3 * |mean of nsd2 and nsd6 - nsd4| / nsdg246.
				en1 = Math.Abs(0.16666666666666666d * anchorLayoutR * (nsd2 + nsd6) - anchorLayoutR / 3d * nsd4) / nsdg246;
				// sd2 doubles to 2 * ap, and en2 uses only nsd2 and nsd6, leaving nsd4 out; block
				// 1-3-5 follows the same scheme with nsd1 and nsd5.
				sd2 = 2 * ap;
				en2 = ap * Math.Abs(nsd2 - nsd6) / nsdg246;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n + anchorLayoutR + anchorLayoutR / 2d;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for group 2-4-6
				GroupConcreteConeFailureLoop(ref htccfg246, ref htsfg246, nsdg246, 42);
			}
			htccfg456 = 0d;
			htsfg456 = 0d;
			if (nsdg456 > 0d) {
				alphag = 0.6666666666666666d;
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				en1 = Math.Abs(0.8333333333333334d * anchorLayoutR * nsd5 - 0.16666666666666666d * anchorLayoutR * nsd6 - 0.6666666666666666d * anchorLayoutR * nsd4) / nsdg456;
				sd2 = ap;
				en2 = Math.Abs(0.3333333333333333d * ap * (nsd5 + nsd6) - 0.6666666666666666d * ap * nsd4) / nsdg456;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n + anchorLayoutR / 2d;
				cd2p = c2p + ap;
				cd2n = c2n;
				// load distribution for group 4-5-6
				GroupConcreteConeFailureLoop(ref htccfg456, ref htsfg456, nsdg456, 56);
			}
			htccfg356 = 0d;
			htsfg356 = 0d;
			if (nsdg356 > 0d) {
				// Here anchor 6 takes the 5/6 weight and anchor 3 the -2/3 weight, whereas in
				// 1-2-4 and 4-5-6 the -2/3 weight falls on nsd4.
				alphag = 0.6666666666666666d;
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				en1 = Math.Abs(0.8333333333333334d * anchorLayoutR * nsd6 - 0.16666666666666666d * anchorLayoutR * nsd5 - 0.6666666666666666d * anchorLayoutR * nsd3) / nsdg356;
				sd2 = ap;
				en2 = Math.Abs(0.3333333333333333d * ap * (nsd5 + nsd6) - 0.6666666666666666d * ap * nsd3) / nsdg356;
				cd1p = c1p + anchorLayoutR / 2d;
				cd1n = c1n;
				cd2p = c2p + ap;
				cd2n = c2n;
				// load distribution for group 3-5-6
				GroupConcreteConeFailureLoop(ref htccfg356, ref htsfg356, nsdg356, 52);
			}
			htccfg135 = 0d;
			htsfg135 = 0d;
			if (nsdg135 > 0d) {
				alphag = 1d;
				sd1 = anchorLayoutR / 2d;
				en1 = Math.Abs(0.16666666666666666d * anchorLayoutR * (nsd1 + nsd5) - anchorLayoutR / 3d * nsd3) / nsdg135;
				sd2 = 2d * ap;
				en2 = ap * Math.Abs(nsd1 - nsd5) / nsdg135;
				cd1p = c1p + anchorLayoutR + anchorLayoutR / 2d;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for group 1-3-5
				GroupConcreteConeFailureLoop(ref htccfg135, ref htsfg135, nsdg135, 21);
			}
			htccfg123 = 0d;
			htsfg123 = 0d;
			if (nsdg123 > 0d) {
				alphag = 0.6666666666666666d;
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				// In 1-2-3, anchor 2 takes the 5/6 weight and anchor 3 the -2/3 weight, and the
				// edge changes are R/2 on cd1p and ap on cd2n.
				en1 = Math.Abs(0.8333333333333334d * anchorLayoutR * nsd2 - 0.16666666666666666d * anchorLayoutR * nsd1 - 0.6666666666666666d * anchorLayoutR * nsd3) / nsdg123;
				sd2 = ap;
				en2 = Math.Abs(0.3333333333333333d * ap * (nsd1 + nsd2) - 0.6666666666666666d * ap * nsd3) / nsdg123;
				cd1p = c1p + anchorLayoutR / 2d;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n + ap;
				// load distribution for group 1-2-3
				GroupConcreteConeFailureLoop(ref htccfg123, ref htsfg123, nsdg123, 7);
			}
			htccfg1234 = 0d;
			htsfg1234 = 0d;
			if (nsdg1234 > 0d) {
				// Of the four-anchor subsets, 1-2-3-4 and 3-4-5-6 use alphag = 1 with sd1 = 2R.
				// 1-2-4-6, 2-4-5-6, 1-3-5-6 and 1-2-3-5 use 2/3 with sd1 = 1.5R and sd2 = 2 * ap.
				alphag = 1d;
				sd1 = 2 * anchorLayoutR;
				// Anchors 3 and 4 weigh R and anchors 1 and 2 weigh R/2. Example: R = 100, nsd1 =
				// nsd2 = nsd4 = 10, nsd3 = 30, nsdg1234 = 60 gives |500 + 3000 - 500 - 1000| / 60
				// ≈ 33.3.
				en1 = Math.Abs(anchorLayoutR / 2 * nsd1 + anchorLayoutR * nsd3 - anchorLayoutR / 2 * nsd2 - anchorLayoutR * nsd4) / nsdg1234;
				sd2 = ap;
				en2 = 0.5d * ap * Math.Abs(nsd1 + nsd2 - nsd3 - nsd4) / nsdg1234;
				// Only cd2n is widened here, by ap; 3-4-5-6 below adds ap to cd2p instead.
				cd1p = c1p;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n + ap;
				// load distribution for big group 1-2-3-4
				GroupConcreteConeFailureLoop(ref htccfg1234, ref htsfg1234, nsdg1234, 15);
			}
			htccfg3456 = 0d;
			htsfg3456 = 0d;
			if (nsdg3456 > 0d) {
				alphag = 1d;
				sd1 = 2 * anchorLayoutR;
				en1 = Math.Abs(anchorLayoutR / 2 * nsd5 + anchorLayoutR * nsd3 - anchorLayoutR / 2 * nsd6 - anchorLayoutR * nsd4) / nsdg3456;
				sd2 = ap;
				en2 = 0.5d * ap * Math.Abs(nsd3 + nsd4 - nsd5 - nsd6) / nsdg3456;
				cd1p = c1p;
				cd1n = c1n;
				cd2p = c2p + ap;
				cd2n = c2n;
				// load distribution for big group 3-4-5-6
				GroupConcreteConeFailureLoop(ref htccfg3456, ref htsfg3456, nsdg3456, 60);
			}
			htccfg1246 = 0d;
			htsfg1246 = 0d;
			if (nsdg1246 > 0d) {
				alphag = 0.6666666666666666d;
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				// The weights 0.875, -0.125, -0.125 and -0.625 sum to zero; 2-4-5-6, 1-3-5-6 and
				// 1-2-3-5 reuse them with the anchors permuted.
				en1 = Math.Abs(0.875d * anchorLayoutR * nsd1 - anchorLayoutR / 8 * nsd2 - anchorLayoutR / 8 * nsd6 - 0.625d * anchorLayoutR * nsd4) / nsdg1246;
				sd2 = 2d * ap;
				en2 = Math.Abs(0.75d * ap * nsd1 + 0.75d * ap * nsd2 - ap / 4 * nsd4 - 1.25d * ap * nsd6) / nsdg1246;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n + anchorLayoutR / 2d;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for group 1-2-4-6
				GroupConcreteConeFailureLoop(ref htccfg1246, ref htsfg1246, nsdg1246, 43);
			}
			htccfg2456 = 0d;
			htsfg2456 = 0d;
			if (nsdg2456 > 0d) {
				alphag = 0.6666666666666666d;
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				en1 = Math.Abs(0.875d * anchorLayoutR * nsd5 - anchorLayoutR / 8 * nsd6 - anchorLayoutR / 8 * nsd2 - 0.625d * anchorLayoutR * nsd4) / nsdg2456;
				sd2 = 2d * ap;
				en2 = Math.Abs(0.75d * ap * nsd5 + 0.75d * ap * nsd6 - ap / 4 * nsd4 - 1.25d * ap * nsd2) / nsdg2456;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n + anchorLayoutR / 2d;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for group 2-4-5-6
				GroupConcreteConeFailureLoop(ref htccfg2456, ref htsfg2456, nsdg2456, 58);
			}
			htccfg1356 = 0d;
			htsfg1356 = 0d;
			if (nsdg1356 > 0d) {
				alphag = 0.6666666666666666d;
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				en1 = Math.Abs(0.875d * anchorLayoutR * nsd6 - anchorLayoutR / 8 * nsd5 - anchorLayoutR / 8 * nsd1 - 0.625d * anchorLayoutR * nsd3) / nsdg1356;
				sd2 = 2d * ap;
				en2 = Math.Abs(0.75d * ap * nsd5 + 0.75d * ap * nsd6 - ap / 4 * nsd3 - 1.25d * ap * nsd1) / nsdg1356;
				cd1p = c1p + anchorLayoutR / 2d;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for group 1-3-5-6
				GroupConcreteConeFailureLoop(ref htccfg1356, ref htsfg1356, nsdg1356, 53);
			}
			htccfg1235 = 0d;
			htsfg1235 = 0d;
			if (nsdg1235 > 0d) {
				alphag = 0.6666666666666666d;
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				en1 = Math.Abs(0.875d * anchorLayoutR * nsd2 - anchorLayoutR / 8 * nsd1 - anchorLayoutR / 8 * nsd5 - 0.625d * anchorLayoutR * nsd3) / nsdg1235;
				sd2 = 2d * ap;
				en2 = Math.Abs(0.75d * ap * nsd1 + 0.75d * ap * nsd2 - ap / 4 * nsd3 - 1.25d * ap * nsd5) / nsdg1235;
				cd1p = c1p + anchorLayoutR / 2d;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for group 1-2-3-5
				GroupConcreteConeFailureLoop(ref htccfg1235, ref htsfg1235, nsdg1235, 23);
			}
			htccfg23456 = 0d;
			htsfg23456 = 0d;
			if (nsdg23456 > 0d) {
				// All six five-anchor subsets use alphag = 5/6.
				alphag = 0.8333333333333334d;
				sd1 = 2d * anchorLayoutR;
				// (6d / 10d) is 0.6, and 1.1 + 0.6 - 0.4 - 0.4 - 0.9 = 0, so equal loads on
				// anchors 2 to 6 give en1 = 0. 1-3-4-5-6, 1-2-3-4-6 and 1-2-3-4-5 reuse these
				// weights on other anchors.
				en1 = Math.Abs(1.1d * anchorLayoutR * nsd3 + (6d / 10d) * anchorLayoutR * nsd5 - 0.4 * anchorLayoutR * nsd2 - 0.4 * anchorLayoutR * nsd6 - 0.9d * anchorLayoutR * nsd4) / nsdg23456;
				sd2 = 2 * ap;
				en2 = Math.Abs(0.8d * ap * nsd5 + 0.8d * ap * nsd6 - 0.2d * ap * nsd3 - 0.2d * ap * nsd4 - 1.2d * ap * nsd2) / nsdg23456;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for big group 2-3-4-5-6
				GroupConcreteConeFailureLoop(ref htccfg23456, ref htsfg23456, nsdg23456, 62);
			}
			htccfg13456 = 0d;
			htsfg13456 = 0d;
			if (nsdg13456 > 0d) {
				alphag = 0.8333333333333334d;
				sd1 = 2d * anchorLayoutR;
				en1 = Math.Abs(1.1d * anchorLayoutR * nsd4 + (6d / 10d) * anchorLayoutR * nsd6 - 0.4 * anchorLayoutR * nsd1 - 0.4 * anchorLayoutR * nsd5 - 0.9d * anchorLayoutR * nsd3) / nsdg13456;
				sd2 = 2d * ap;
				en2 = Math.Abs(0.8d * ap * nsd5 + 0.8d * ap * nsd6 - 0.2d * ap * nsd3 - 0.2d * ap * nsd4 - 1.2d * ap * nsd1) / nsdg13456;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for big group 1-3-4-5-6
				GroupConcreteConeFailureLoop(ref htccfg13456, ref htsfg13456, nsdg13456, 61);
			}
			htccfg12346 = 0d;
			htsfg12346 = 0d;
			if (nsdg12346 > 0d) {
				alphag = 0.8333333333333334d;
				sd1 = 2d * anchorLayoutR;
				en1 = Math.Abs(1.1d * anchorLayoutR * nsd3 + (6d / 10d) * anchorLayoutR * nsd1 - 0.4 * anchorLayoutR * nsd2 - 0.4 * anchorLayoutR * nsd6 - 0.9d * anchorLayoutR * nsd4) / nsdg12346;
				sd2 = 2d * ap;
				en2 = Math.Abs(0.8d * ap * nsd1 + 0.8d * ap * nsd2 - 0.2d * ap * nsd3 - 0.2d * ap * nsd4 - 1.2d * ap * nsd6) / nsdg12346;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for big group 1-2-3-4-6
				GroupConcreteConeFailureLoop(ref htccfg12346, ref htsfg12346, nsdg12346, 47);
			}
			htccfg12345 = 0d;
			htsfg12345 = 0d;
			if (nsdg12345 > 0d) {
				alphag = 0.8333333333333334d;
				sd1 = 2d * anchorLayoutR;
				en1 = Math.Abs(1.1d * anchorLayoutR * nsd4 + (6d / 10d) * anchorLayoutR * nsd2 - 0.4 * anchorLayoutR * nsd1 - 0.4 * anchorLayoutR * nsd5 - 0.9d * anchorLayoutR * nsd3) / nsdg12345;
				sd2 = 2 * ap;
				en2 = Math.Abs(0.8d * ap * nsd1 + 0.8d * ap * nsd2 - 0.2d * ap * nsd3 - 0.2d * ap * nsd4 - 1.2d * ap * nsd5) / nsdg12345;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for big group 1-2-3-4-5
				GroupConcreteConeFailureLoop(ref htccfg12345, ref htsfg12345, nsdg12345, 31);
			}
			htccfg12456 = 0d;
			htsfg12456 = 0d;
			if (nsdg12456 > 0d) {
				alphag = 0.8333333333333334d;
				// 1-2-4-5-6 and 1-2-3-5-6 use sd1 = 1.5R instead of the 2R of the other
				// five-anchor subsets, and each adds R/2 to one direction-1 edge distance.
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				en1 = Math.Abs(0.7d * anchorLayoutR * nsd1 + 0.7d * anchorLayoutR * nsd5 - 0.3d * anchorLayoutR * nsd2 - 0.3d * anchorLayoutR * nsd6 - 0.8d * anchorLayoutR * nsd4) / nsdg12456;
				sd2 = 2 * ap;
				// en2 weighs anchors 1 and 2 against 5 and 6 equally by ap and leaves nsd4 out;
				// the whole-group block below uses the same expression.
				en2 = Math.Abs(ap * nsd1 + ap * nsd2 - ap * nsd5 - ap * nsd6) / nsdg12456;
				// nsd4 might not be in edge
				cd1p = c1p;
				cd1n = c1n + anchorLayoutR / 2d;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for big group 1-2-4-5-6
				GroupConcreteConeFailureLoop(ref htccfg12456, ref htsfg12456, nsdg12456, 59);
			}
			htccfg12356 = 0d;
			htsfg12356 = 0d;
			if (nsdg12356 > 0d) {
				alphag = 0.8333333333333334d;
				sd1 = anchorLayoutR + anchorLayoutR / 2d;
				en1 = Math.Abs(0.7d * anchorLayoutR * nsd2 + 0.7d * anchorLayoutR * nsd6 - 0.3d * anchorLayoutR * nsd1 - 0.3d * anchorLayoutR * nsd5 - 0.8d * anchorLayoutR * nsd3) / nsdg12356;
				sd2 = 2d * ap;
				en2 = Math.Abs(ap * nsd1 + ap * nsd2 - ap * nsd5 - ap * nsd6) / nsdg12356;
				cd1p = c1p + anchorLayoutR / 2d;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for big group 1-2-3-5-6
				GroupConcreteConeFailureLoop(ref htccfg12356, ref htsfg12356, nsdg12356, 55);
			}
			// The whole-group pair is reset like the subsets, so with no positive nsdgall it stays
			// 0.
			htccfgall = 0d;
			htsfgall = 0d;
			if (nsdgall > 0d) {
				// The whole group uses alphag = 1 with sd1 = 2R and sd2 = 2 * ap, the largest
				// spacings in this method.
				alphag = 1d;
				sd1 = 2d * anchorLayoutR;
				// Example: R = 100, all loads 10 except nsd3 = 20, nsdgall = 70 gives |500 + 500 +
				// 2000 - 500 - 500 - 1000| / 70 ≈ 14.3.
				en1 = Math.Abs(anchorLayoutR / 2 * nsd1 + anchorLayoutR / 2 * nsd5 + anchorLayoutR * nsd3 - anchorLayoutR / 2 * nsd2 - anchorLayoutR / 2 * nsd6 - anchorLayoutR * nsd4) / nsdgall;
				sd2 = 2d * ap;
				en2 = Math.Abs(ap * nsd1 + ap * nsd2 - ap * nsd5 - ap * nsd6) / nsdgall;
				cd1p = c1p;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for the whole group
				GroupConcreteConeFailureLoop(ref htccfgall, ref htsfgall, nsdgall, 8191);
			}
		}
	}
}
