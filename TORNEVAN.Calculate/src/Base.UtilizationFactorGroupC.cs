/*
 * Feeds the values of anchors 1 to 4, of pairs 12, 13, 24 and 34, of group 1234 and atccf29max to
 * Calculate.Double.SetMax to fill utensionsf, utensionpof and utension.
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
		public void UtilizationFactorGroupC() {
			// utension takes this result and utensionpof as inputs, so both must be assigned
			// before it.
			utensionsf = Calculate.Double.SetMax(new double[] { tsfa1, tsfa2, tsfa3, tsfa4 });
			utensionpof = Calculate.Double.SetMax(new double[] { tpof1, tpof2, tpof3, tpof4 });
			// pull-out failures
			utension = Calculate.Double.SetMax(new double[] { utensionsf, utensionpof, tccf1, tccf2, tccf3, tccf4, ctccfg12, ctccfg13, ctccfg24, ctccfg34, ctccfg1234, tsf1, tsf2, tsf3, tsf4, ctsfg12, ctsfg13, ctsfg24, ctsfg34, ctsfg1234, atccf29max });
			// anchor & group failure modes
		}
	}
}
