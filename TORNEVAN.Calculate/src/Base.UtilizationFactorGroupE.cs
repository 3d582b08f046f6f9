/*
 * Combines with Calculate.Double.SetMax the values of anchors 1, 3, 4 and 6 and the etccfg and
 * etsfg subset values into utensionsf, utensionpof and utension.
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
		public void UtilizationFactorGroupE() {
			// The per-anchor lists hold only anchors 1, 3, 4 and 6. The group lists add pairs 12,
			// 23, 36, 56, 45 and 14, the triples 123 and 456, the quads 1245 and 2356, and the
			// whole group.
			utensionsf = Calculate.Double.SetMax(new double[] { tsfa1, tsfa3, tsfa4, tsfa6 });
			utensionpof = Calculate.Double.SetMax(new double[] { tpof1, tpof3, tpof4, tpof6 });
			// pull-out failures
			utension = Calculate.Double.SetMax(new double[] { utensionsf, utensionpof, tccf1, tccf3, tccf4, tccf6, etccfg12, etccfg23, etccfg36, etccfg56, etccfg45, etccfg14, etccfg123, etccfg456, etccfg1245, etccfg2356, etccfgall, tsf1, tsf3, tsf4, tsf6, etsfg12, etsfg23, etsfg36, etsfg56, etsfg45, etsfg14, etsfg123, etsfg456, etsfg1245, etsfg2356, etsfgall, atccf29max });
			// anchor & group failure modes
		}
	}
}
