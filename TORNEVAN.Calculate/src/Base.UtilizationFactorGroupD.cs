/*
 * Fills utensionsf, utensionpof and utension through Calculate.Double.SetMax from anchors 1 and 3,
 * the subsets 12, 23 and 123, and atccf29max.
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
		public void UtilizationFactorGroupD() {
			// Only anchors 1 and 3 enter the per-anchor lists; tsfa2, tpof2, tccf2 and tsf2 are
			// not read here.
			utensionsf = Calculate.Double.SetMax(new double[] { tsfa1, tsfa3 });
			utensionpof = Calculate.Double.SetMax(new double[] { tpof1, tpof3 });
			// pull-out failures
			utension = Calculate.Double.SetMax(new double[] { utensionsf, utensionpof, tccf1, tccf3, dtccfg12, dtccfg23, dtccfg123, tsf1, tsf3, dtsfg12, dtsfg23, dtsfg123, atccf29max });
			// anchor & group failure modes
		}
	}
}
