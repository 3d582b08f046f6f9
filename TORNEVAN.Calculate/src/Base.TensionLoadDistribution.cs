namespace TORNEVAN.Calculate {
	using System;
	using Microsoft.VisualBasic;
	using Math = System.Math;

	public partial class Base {
		/// -----------------------------------------------------------------------------
		/// <summary>Tension load distribution</summary>
		/// <returns>-</returns>
		/// -----------------------------------------------------------------------------
		public void TensionLoadDistribution() {
			// Units are converted first, because the special-case and general-case checks read the
			// converted values.
			UnitsChange();
			// The strain-based general case runs only when the special case returns true.
			// LoadEvaluation always runs, even after a false result.
			if (TensionSpecialCase()) {
				SectionStrain();
				TensionGeneralCase();
			}
			LoadEvaluation();
		}

		/// -----------------------------------------------------------------------------
		/// <summary>Special cases of load distribution: group is in uncracked concrete 
		/// or there is no edge or the steel has enough capacity</summary>
		/// <returns>true if tension load distribution is ok, false if there is an error</returns>
		/// -----------------------------------------------------------------------------
		private bool TensionSpecialCase() {
			// Layouts h and i share one routine, and any other group value falls through to true.
			switch (group) {
				case "a":
					return TensionSpecialCaseGroupA();
				case "b":
					return TensionSpecialCaseGroupB();
				case "c":
					return TensionSpecialCaseGroupC();
				case "d":
					return TensionSpecialCaseGroupD();
				case "e":
					return TensionSpecialCaseGroupE();
				case "f":
					return TensionSpecialCaseGroupF();
				case "g":
					return TensionSpecialCaseGroupG();
				case "h":
					return TensionSpecialCaseGroupHI();
				case "i":
					return TensionSpecialCaseGroupHI();
				case "l":
					return TensionSpecialCaseGroupL();
				default:
					return true;
			}
		}
	}
}
