/*
 * Reduces the tsfa, tpof, tccf and tsf values of anchors 1 and 2, plus btccfg12, btsfg12 and
 * atccf29max, with Calculate.Double.SetMax into utensionsf, utensionpof and utension.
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
		public void UtilizationFactorGroupB() {
			utensionsf = Calculate.Double.SetMax(new double[] { tsfa1, tsfa2 });
			utensionpof = Calculate.Double.SetMax(new double[] { tpof1, tpof2 });
			// utension reads utensionsf and utensionpof, so those two assignments must run first.
			utension = Calculate.Double.SetMax(new double[] { tccf1, tsf1, tccf2, tsf2, btccfg12, btsfg12, atccf29max, utensionsf, utensionpof });
			// anchor & group failure modes
		}
	}
}
