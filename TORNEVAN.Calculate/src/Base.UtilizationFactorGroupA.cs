namespace TORNEVAN.Calculate {
	using System;
	using Microsoft.VisualBasic;
	using Math = System.Math;

	public partial class Base {
		/// -----------------------------------------------------------------------------
		/// <summary>Maximum utilization of the group in tension</summary>
		/// <returns>-</returns>
		/// -----------------------------------------------------------------------------
		public void UtilizationFactorGroupA() {
			// all failure modes
			double s;
			s = atccf;
			// & evaluates both operands. The raised value is used only when Diviation is 29 and
			// atccf29max is the larger one, and atccf29 is then overwritten as well.
			if (Diviation == 29d & atccf29max > atccf) {
				s = atccf29max;
				atccf29 = atccf29max;
			}
			utensionsf = atsf;
			utensionpof = atpof;
			// for group A, there is no group failure so it is not used to compute utend
			utension = Calculate.Double.SetMax(new double[] { utensionsf, utensionpof, s, atsfh });
		}
	}
}
