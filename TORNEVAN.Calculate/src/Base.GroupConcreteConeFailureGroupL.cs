namespace TORNEVAN.Calculate {
	using System;
	using Microsoft.VisualBasic;
	using Math = System.Math;

	public partial class Base {
		/// -----------------------------------------------------------------------------
		/// <summary>Concrete cone failure of the group</summary>
		/// <returns>-</returns>
		/// -----------------------------------------------------------------------------
		public void GroupConcreteConeFailureGroupL() {
			// The results are reset so a group with no tension load adds 0 to the maximum in
			// UtilizationFactorGroupL.
			ltccfg12 = 0d;
			ltsfg12 = 0d;
			// two anchors of the group in the edge
			if (nsdg12 > 0d) {
				// Pairs that include anchor 1 use alphag = 2/3 and add aint as the second spacing.
				alphag = 0.6666666666666666d;
				sd1 = li / 2;
				en1 = 0.5d * li / 2d * Math.Abs(nsd1 - nsd2) / nsdg12;
				sd2 = aint;
				en2 = 0.5d * aint * Math.Abs(nsd1 - nsd2) / nsdg12;
				// 2 is in edge, 1 in middle of plate
				cd1p = c1p + li / 2;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for group 1-2
				GroupConcreteConeFailureLoop(ref ltccfg12, ref ltsfg12, nsdg12, 3);
			}
			ltccfg13 = 0d;
			ltsfg13 = 0d;
			// two anchors of the group in the edge
			if (nsdg13 > 0d) {
				alphag = 0.6666666666666666d;
				sd1 = li / 2;
				en1 = 0.5d * li / 2d * Math.Abs(nsd1 - nsd3) / nsdg13;
				sd2 = aint;
				en2 = 0.5d * aint * Math.Abs(nsd1 - nsd3) / nsdg13;
				// 1 is in edge, 3 in middle of plate
				cd1p = c1p;
				cd1n = c1n + li / 2;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for group 1-3
				GroupConcreteConeFailureLoop(ref ltccfg13, ref ltsfg13, nsdg13, 5);
			}
			ltccfg23 = 0d;
			ltsfg23 = 0d;
			// two anchors of the group in the edge
			if (nsdg23 > 0d) {
				// Anchors 2 and 3 lie in one line at spacing li, so there is no second spacing or
				// eccentricity.
				alphag = 1d;
				sd1 = li;
				en1 = 0.5d * li * Math.Abs(nsd2 - nsd3) / nsdg23;
				sd2 = 0d;
				en2 = 0d;
				// 2,3 in edge, 1 in middle of plate
				cd1p = c1p;
				cd1n = c1n;
				cd2p = c2p + aint;
				cd2n = c2n;
				// load distribution for group 2-3
				GroupConcreteConeFailureLoop(ref ltccfg23, ref ltsfg23, nsdg23, 6);
			}
			ltccfgall = 0d;
			ltsfgall = 0d;
			if (nsdgall > 0d) {
				alphag = 0.6666666666666666d;
				sd1 = li;
				en1 = 0.5d * li * Math.Abs(nsd2 - nsd3) / nsdgall;
				sd2 = aint;
				en2 = 0.5d * aint * Math.Abs(nsd1 - nsd2 - nsd3) / nsdgall;
				// all anchor edge
				cd1p = c1p;
				cd1n = c1n;
				cd2p = c2p;
				cd2n = c2n;
				// load distribution for big group 123
				GroupConcreteConeFailureLoop(ref ltccfgall, ref ltsfgall, nsdgall, 8191);
			}
		}
	}
}
