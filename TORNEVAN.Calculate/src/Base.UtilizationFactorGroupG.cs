/*
 * Combines with Calculate.Double.SetMax the values of anchors 1, 3, 7 and 9, every gtccfg and
 * gtsfg subset value and atccf29max into utensionsf, utensionpof and utension.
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
		public void UtilizationFactorGroupG() {
			// Only anchors 1, 3, 7 and 9 appear in the per-anchor lists. The group lists add eight
			// pairs, eight triples, four six-anchor subsets and the whole group.
			utensionsf = Calculate.Double.SetMax(new double[] { tsfa1, tsfa3, tsfa7, tsfa9 });
			// Both utensionsf and utensionpof are inputs of utension below, so they must be set
			// before it.
			utensionpof = Calculate.Double.SetMax(new double[] { tpof1, tpof3, tpof7, tpof9 });
			// pull-out failures
			utension = Calculate.Double.SetMax(new double[] { utensionsf, utensionpof, tccf1, tccf3, tccf7, tccf9, gtccfg12, gtccfg23, gtccfg36, gtccfg69, gtccfg89, gtccfg78, gtccfg47, gtccfg14, gtccfg123, gtccfg369, gtccfg789, gtccfg147, gtccfg124, gtccfg236, gtccfg689, gtccfg478, gtccfg124578, gtccfg235689, gtccfg123456, gtccfg456789, gtccfgall, tsf1, tsf3, tsf7, tsf9, gtsfg12, gtsfg23, gtsfg36, gtsfg69, gtsfg89, gtsfg78, gtsfg47, gtsfg14, gtsfg123, gtsfg369, gtsfg789, gtsfg147, gtsfg124, gtsfg236, gtsfg689, gtsfg478, gtsfg124578, gtsfg235689, gtsfg123456, gtsfg456789, gtsfgall, atccf29max });
			// anchor & group failure modes
		}
	}
}
