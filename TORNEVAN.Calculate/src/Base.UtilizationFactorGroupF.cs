/*
 * Combines with Calculate.Double.SetMax the values of anchors 1, 3, 6 and 8, every ftccfg and
 * ftsfg subset value and atccf29max into utensionsf, utensionpof and utension.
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
		public void UtilizationFactorGroupF() {
			// Only anchors 1, 3, 6 and 8 appear in the per-anchor lists; the group lists add eight
			// pairs, eight triples, four five-anchor subsets and the whole group.
			utensionsf = Calculate.Double.SetMax(new double[] { tsfa1, tsfa3, tsfa6, tsfa8 });
			// Both utensionsf and utensionpof are inputs of utension below, so they must be set
			// before it.
			utensionpof = Calculate.Double.SetMax(new double[] { tpof1, tpof3, tpof6, tpof8 });
			// pull-out failures
			utension = Calculate.Double.SetMax(new double[] { utensionsf, utensionpof, tccf1, tccf3, tccf6, tccf8, ftccfg12, ftccfg23, ftccfg35, ftccfg58, ftccfg78, ftccfg67, ftccfg46, ftccfg14, ftccfg123, ftccfg358, ftccfg678, ftccfg146, ftccfg124, ftccfg235, ftccfg578, ftccfg467, ftccfg12467, ftccfg23578, ftccfg12345, ftccfg45678, ftccfgall, tsf1, tsf3, tsf6, tsf8, ftsfg12, ftsfg23, ftsfg35, ftsfg58, ftsfg78, ftsfg67, ftsfg46, ftsfg14, ftsfg123, ftsfg358, ftsfg678, ftsfg146, ftsfg124, ftsfg235, ftsfg578, ftsfg467, ftsfg12467, ftsfg23578, ftsfg12345, ftsfg45678, ftsfgall, atccf29max });
			// anchor & group failure modes
		}
	}
}
