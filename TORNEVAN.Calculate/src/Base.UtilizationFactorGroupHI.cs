/*
 * Combines with Calculate.Double.SetMax the values of anchors 1 to 6 and atccf29max with all 25
 * htccfg and 25 htsfg subset values. Those subset values are written by
 * GroupConcreteConeFailureGroupHI, so it must run first.
 */
namespace TORNEVAN.Calculate {
	using System;
	using Microsoft.VisualBasic;
	using Math = System.Math;

	public partial class Base {
		/// -----------------------------------------------------------------------------
		/// <summary>Maximum utilization of groups H and I in tension</summary>
		/// <returns>-</returns>
		/// -----------------------------------------------------------------------------
		public void UtilizationFactorGroupHI() {
			// Groups H & I
			utensionsf = Calculate.Double.SetMax(new double[] { tsfa1, tsfa2, tsfa3, tsfa4, tsfa5, tsfa6 });
			// Subsets that GroupConcreteConeFailureGroupHI skipped for lack of positive load
			// arrive here as 0. utensionsf and this value feed utension, so both must be assigned
			// before it.
			utensionpof = Calculate.Double.SetMax(new double[] { tpof1, tpof2, tpof3, tpof4, tpof5, tpof6 });
			// pull-out failures
			utension = Calculate.Double.SetMax(new double[] { utensionsf, utensionpof, tccf1, tccf2, tccf3, tccf4, tccf5, tccf6, htccfg12, htccfg24, htccfg46, htccfg56, htccfg35, htccfg13, htccfg124, htccfg246, htccfg456, htccfg356, htccfg135, htccfg123, htccfg1234, htccfg3456, htccfg1246, htccfg2456, htccfg1356, htccfg1235, htccfg23456, htccfg13456, htccfg12346, htccfg12345, htccfg12456, htccfg12356, htccfgall, tsf1, tsf2, tsf3, tsf4, tsf5, tsf6, htsfg12, htsfg24, htsfg46, htsfg56, htsfg35, htsfg13, htsfg124, htsfg246, htsfg456, htsfg356, htsfg135, htsfg123, htsfg1234, htsfg3456, htsfg1246, htsfg2456, htsfg1356, htsfg1235, htsfg23456, htsfg13456, htsfg12346, htsfg12345, htsfg12456, htsfg12356, htsfgall, atccf29max });
			// anchor & group failure modes
		}
	}
}
