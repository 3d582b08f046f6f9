/*
 * Combines with Calculate.Double.SetMax the values of anchors 1 to 3, the ltccfg and ltsfg subset
 * values and atccf29max into utensionsf, utensionpof and utension.
 */
namespace TORNEVAN.Calculate {
	using System;
	using Microsoft.VisualBasic;
	using Math = System.Math;

	public partial class Base {
		/// -----------------------------------------------------------------------------
		/// <summary>Maximum utilization of the group in tension</summary>
		/// <returns>-</returns>
		/// -----------------------------------------------------------------------------
		public void UtilizationFactorGroupL() {
			// The ltccfg and ltsfg values for 12, 13, 23 and all come from
			// GroupConcreteConeFailureGroupL, which leaves any subset without positive load at 0.
			utensionsf = Calculate.Double.SetMax(new double[] { tsfa1, tsfa2, tsfa3 });
			// steel factor
			utensionpof = Calculate.Double.SetMax(new double[] { tpof1, tpof2, tpof3 });
			// pull-out failures
			utension = Calculate.Double.SetMax(new double[] { utensionsf, utensionpof, tccf1, tccf2, tccf3, ltccfg12, ltccfg13, ltccfg23, ltccfgall, tsf1, tsf2, tsf3, ltsfg12, ltsfg13, ltsfg23, ltsfgall, atccf29max });
			// anchor & group failure modes
		}
	}
}
