/*
 * Loads one anchor family's catalogue data into the calculation's fields and checks whether that
 * anchor can be used for the current project. InitVarsForCalcCycle clears the per-cycle lists and
 * then calls GetDataFromAnchor. That method picks seismic, standard or fire values according to
 * project settings, calling GetDataFromAnchorWithFire for fire, and ends with GetPsic, which reads
 * the concrete strength that GetConcrete sets. UnitsChange scales the design and sustained loads
 * and shifts the moments to a given centre, and SetSollec copies the results into the load
 * structs. ValidateAnchor compares the loaded data with plate geometry, edge distances, member
 * thickness and installation, appending numeric codes to finalData.unsuitableReasonList, and
 * reports suitability as that list being empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using TORNEVAN.Data.Enums;
using System.Runtime.CompilerServices;
using TORNEVAN.Project;
using TORNEVAN.Data;

namespace TORNEVAN.Calculate
{
	public partial class Calculate : ICloneable
	{
		/// <summary>
		/// Outline kept as parallel x and y lists. ValidateAnchor walks numv vertices and closes
		/// the outline by wrapping index j+1 back to 0, so numv must not exceed the length of
		/// either list.
		/// </summary>
		internal struct polygon_section
		{
			internal List<double> x;

			internal List<double> y;

			internal int numv;

			internal double omog;

			internal bool traz;

			/// <summary>
			/// Copies each list into a new List instance, so the clone and the original can be
			/// edited independently. Null lists stay null.
			/// </summary>
			public Calculate.polygon_section Clone()
			{
				return new Calculate.polygon_section
				{
					x = ((this.x != null) ? new List<double>(this.x) : null),
					y = ((this.y != null) ? new List<double>(this.y) : null),
					numv = this.numv,
					omog = this.omog,
					traz = this.traz
				};
			}
		}

		/// <summary>
		/// Anchor data. x and y hold anchor coordinates: FindMinAnchorDistance pairs the first
		/// numarm entries, and the group Z plate check in ValidateAnchor walks all of x. af is set
		/// from the anchor's As value and omogarm by SetEstEcm.
		/// </summary>
		internal struct armor_section
		{
			internal double af;

			internal List<double> x;

			internal List<double> y;

			internal List<int> slottedX;

			internal List<int> slottedY;

			internal int numarm;

			internal double omogarm;

			internal int fase;

			/// <summary>
			/// Deep copy in the same way as polygon_section.Clone. Each of the four lists that is
			/// not null is copied, so neither coordinate lists nor integer slot lists are shared
			/// with the original.
			/// </summary>
			public Calculate.armor_section Clone()
			{
				return new Calculate.armor_section
				{
					af = this.af,
					x = ((this.x != null) ? new List<double>(this.x) : null),
					y = ((this.y != null) ? new List<double>(this.y) : null),
					slottedX = ((this.slottedX != null) ? new List<int>(this.slottedX) : null),
					slottedY = ((this.slottedY != null) ? new List<int>(this.slottedY) : null),
					numarm = this.numarm,
					omogarm = this.omogarm,
					fase = this.fase
				};
			}
		}

		/// <summary>
		/// Axial force and two moments, filled by SetSollec from the values that UnitsChange
		/// converts.
		/// </summary>
		internal struct sollecitazioni_esterne
		{
			internal double n;

			internal double mx;

			internal double my;

			internal int type;

			public Calculate.sollecitazioni_esterne Clone()
			{
				return new Calculate.sollecitazioni_esterne
				{
					n = this.n,
					mx = this.mx,
					my = this.my,
					type = this.type
				};
			}
		}

		/// <summary>
		/// Because this nested class is named Decimal, that name inside Calculate refers to it, and
		/// the built-in type is written with the keyword decimal, as in decimal.Zero below.
		/// </summary>
		public class Decimal
		{
			/// <summary>
			/// Linear scan that returns the smallest element. The first element seeds the result,
			/// so an empty array throws IndexOutOfRangeException. Example: {3, 1.5, 2} gives 1.5.
			/// </summary>
			public static decimal SetMin(decimal[] arMin)
			{
				decimal num = arMin[0];
				foreach (decimal num2 in arMin)
				{
					if (num > num2)
					{
						num = num2;
					}
				}
				return num;
			}

			/// <summary>
			/// Same scan as SetMin with the comparison reversed: {3, 1.5, 2} gives 3.
			/// </summary>
			public static decimal SetMax(decimal[] arMin)
			{
				decimal num = arMin[0];
				foreach (decimal num2 in arMin)
				{
					if (num < num2)
					{
						num = num2;
					}
				}
				return num;
			}
		}

		/// <summary>
		/// Starts a calculation cycle. Every id list, edge and failure front list, rectangle list
		/// and group list is replaced by a new empty one, so nothing from the previous anchor
		/// carries over. The family's anchor data is then loaded.
		/// </summary>
		private void InitVarsForCalcCycle(Family family)
		{
			this.loadedInTensionAnchorsId = new List<int>();
			this.loadedInShearAnchorsId = new List<int>();
			this.loadedInCombinationAnchorsId = new List<int>();
			this.ynEdgeFrontAnchors = new List<int>();
			this.ypEdgeFrontAnchors = new List<int>();
			this.xpEdgeFrontAnchors = new List<int>();
			this.xnEdgeFrontAnchors = new List<int>();
			this.ynFailureFrontAnchors = new List<int>();
			this.ypFailureFrontAnchors = new List<int>();
			this.xpFailureFrontAnchors = new List<int>();
			this.xnFailureFrontAnchors = new List<int>();
			this.rectanglesList = new List<Rectangle>();
			this.anchorGroups = new List<AnchorGroup>();
			this.GetDataFromAnchor(family);
		}

		/// <summary>
		/// The order of steps matters. Base values are read first, the fire branch overwrites some
		/// of them, the embedded depth then overrides heff, and psic is computed last from whatever
		/// is set by then.
		/// </summary>
		private void GetDataFromAnchor(Family fam)
		{
			this.groupoption = fam.Option;
			Anchor anchor = fam.Anchor;
			// Options 3, 4, 9 and 10 select methodB, and options 5, 6, 11 and 12 select methodC.
			// ValidateAnchor requires standard geometry for either method.
			if (this.groupoption == 3 || this.groupoption == 4 || this.groupoption == 9 || this.groupoption == 10)
			{
				this.methodB = true;
			}
			else if (this.groupoption == 5 || this.groupoption == 6 || this.groupoption == 11 || this.groupoption == 12)
			{
				this.methodC = true;
			}
			else
			{
				this.methodB = (this.methodC = false);
			}
			this.Diviation = (double)fam.Divation;
			// With seismic design on, the partial factors, k3 and the nrks, ncrkp and vrks
			// resistances come from the anchor's seismic values; otherwise the standard values are
			// used.
			if (this.localTornevanProject.Seismic.Enabled)
			{
				this.gammanrks = anchor.Gammanrks_seis;
				this.gammanrkp = anchor.Gammanrkp_seis;
				this.gammanrkc = anchor.Gammanrkc_seis;
				this.gammavrks = anchor.Gammavrks_seis;
				this.gammavrkc = anchor.Gammavrkc_seis;
				this.gammavrkcp = anchor.Gammavrkcp_seis;
				this.gammacrsp = anchor.Gammacrspc_seis;
				this.gamma2_seis = anchor.Gamma2_seis;
				this.gamma2drywet_seis = anchor.Gamma2drywet_seis;
				this.gamma2flooded_seis = anchor.Gamma2flooded_seis;
				this.undercatSeis = anchor.Undercut_seis;
				this.anchorSeisC1 = anchor.Seis_C1;
				this.anchorSeisC2 = anchor.Seis_C2;
				this.anchorSeisMethodB = anchor.MethodB_seis;
				this.anchorSeisApproved = (fam.Seis_Approval && anchor.Seis_Approved);
				this.k3 = anchor.K_seis;
				// alphagap is 1.0 when the holes are filled and 0.5 otherwise.
				if (!this.localTornevanProject.Seismic.AnchorHolesFilled)
				{
					this.alphagap = 0.5;
				}
				else
				{
					this.alphagap = 1.0;
				}
				// gamma2 is assigned only for capacity design "b". With Diviation 29 it depends on
				// whether the holes are filled; otherwise the general seismic gamma2 is used.
				if (this.localTornevanProject.Seismic.CapacityDesign == "b")
				{
					if (this.Diviation == 29.0)
					{
						if (this.localTornevanProject.Seismic.AnchorHolesFilled)
						{
							this.gamma2 = this.gamma2flooded_seis;
						}
						else
						{
							this.gamma2 = this.gamma2drywet_seis;
						}
					}
					else
					{
						this.gamma2 = this.gamma2_seis;
					}
				}
				// Category c1 takes C1 values, or C2 values when the anchor is qualified only for
				// C2. Category c2 accepts only C2. With no matching qualification the three
				// resistances are not assigned here, and ValidateAnchor reports the mismatch for a
				// seismically approved anchor.
				if (this.localTornevanProject.Seismic.Category == "c1")
				{
					if (this.anchorSeisC1)
					{
						this.nrks = (double)anchor.Nrks_seis_C1;
						this.ncrkp = (double)anchor.Nrkp_seis_C1;
						this.vrks = (double)anchor.Vrks_seis_C1;
					}
					else if (this.anchorSeisC2)
					{
						this.nrks = (double)anchor.Nrks_seis_C2;
						this.ncrkp = (double)anchor.Nrkp_seis_C2;
						this.vrks = (double)anchor.Vrks_seis_C2;
					}
				}
				else if (this.localTornevanProject.Seismic.Category == "c2" && this.anchorSeisC2)
				{
					this.nrks = (double)anchor.Nrks_seis_C2;
					this.ncrkp = (double)anchor.Nrkp_seis_C2;
					this.vrks = (double)anchor.Vrks_seis_C2;
				}
			}
			else
			{
				this.gammanrks = (double)anchor.Gammanrks;
				this.gammanrkp = (double)anchor.Gammanrkp;
				this.gammanrkc = (double)anchor.Gammanrkc;
				this.gammavrks = (double)anchor.Gammavrks;
				this.gammavrkc = (double)anchor.Gammavrkc;
				this.gammavrkcp = (double)anchor.Gammavrkcp;
				this.gammacrsp = (double)anchor.Gammacrsp;
				this.nrks = (double)anchor.Nrks;
				this.ncrkp = (double)anchor.Ncrkp;
				this.k3 = (double)anchor.K;
				this.vrks = (double)anchor.Vrks;
			}
			// These fields are read the same way in every load situation. The fire branch further
			// down can still replace m0rks, nrkp, ccmin, scmin, ccr, scr and gammam0rks.
			this.n0rkc1 = (double)anchor.N0rkc1;
			this.gammam0rks = (double)anchor.Gammam0rks;
			this.m0rks = (double)anchor.M0rks;
			this.nrkp = (double)anchor.Nrkp;
			this.heff = (double)anchor.Heff;
			this.cccr = (double)anchor.Cccr;
			this.ccmin = (double)anchor.Ccmin;
			this.scmin = (double)anchor.Scmin;
			this.ccr = (double)anchor.Ccr;
			this.scr = (double)anchor.Scr;
			this.sccr = (double)anchor.Sccr;
			this.cmin = (double)anchor.Cmin;
			this.smin = (double)anchor.Smin;
			this.scrn = (double)anchor.Scrn;
			this.ccrn = (double)anchor.Ccrn;
			this.gammafrk = (double)anchor.Gammafrk;
			this.frk = (double)anchor.Frk;
			this.fcrk = (double)anchor.Fcrk;
			this.nutheight = (double)anchor.NutHeight;
			this.hmin = (double)anchor.Hmin;
			this.scrsp = (double)anchor.Scrsp;
			this.ccrsp = (double)anchor.Ccrsp;
			this.dnom = (double)anchor.Dnom;
			// Installation types 1 and 3 set a3 to half the nominal diameter, so dnom 12 gives 6.
			// Every other type uses 0.
			if (this.localTornevanProject.Leverarm.Installation == 1 || this.localTornevanProject.Leverarm.Installation == 3)
			{
				this.a3 = 0.5 * this.dnom;
			}
			else
			{
				this.a3 = 0.0;
			}
			this.d = (double)anchor.D;
			this.df = (double)anchor.Df;
			this.lf = (double)anchor.If;
			this.psic3037 = (double)anchor.Psic3037;
			this.psic4050 = (double)anchor.Psic4050;
			this.psic5060 = (double)anchor.Psic5060;
			this.psic3037c = (double)anchor.Psic3037c;
			this.psic4050c = (double)anchor.Psic4050c;
			this.psic5060c = (double)anchor.Psic5060c;
			this.psic3037seis = anchor.Psic3037_seis;
			this.psic4050seis = anchor.Psic4050_seis;
			this.psic5060seis = anchor.Psic5060_seis;
			this.tfix = (double)anchor.Assortment.Tfix;
			this.tfixmin = (double)anchor.Assortment.Tfixmin;
			this.tfixmax = (double)anchor.Assortment.Tfixmax;
			this.anchorId = anchor.ID;
			this.anchorDim = anchor.Dim;
			// Prefixing "0" makes a null value parse as 0 and leaves a number such as "12.5"
			// unchanged ("012.5" parses to 12.5). A parsed 0 is then replaced by 999.
			this.n0rksp_div3 = double.Parse("0" + anchor.N0rksp_div3, CultureInfo.InvariantCulture);
			if (this.n0rksp_div3 == 0.0)
			{
				this.n0rksp_div3 = 999.0;
			}
			// With Diviation 29, tRk comes from the selected cracked-temperature entry: C1 or C2
			// seismic values under seismic design, the plain value otherwise. If the entry is
			// null, or no seismic qualification matches, tRk keeps its previous value.
			if (this.Diviation == 29.0)
			{
				if (this.localTornevanProject.Seismic.Enabled && anchor.SelectedCrackedTemperature != null)
				{
					if (this.localTornevanProject.Seismic.Category == "c1")
					{
						if (this.anchorSeisC1)
						{
							this.tRk = anchor.SelectedCrackedTemperature.Nmm2_seism_C1;
						}
						else if (this.anchorSeisC2)
						{
							this.tRk = anchor.SelectedCrackedTemperature.Nmm2_seism_C2;
						}
					}
					else if (this.localTornevanProject.Seismic.Category == "c2" && this.anchorSeisC2)
					{
						this.tRk = anchor.SelectedCrackedTemperature.Nmm2_seism_C2;
					}
				}
				else if (anchor.SelectedCrackedTemperature != null)
				{
					this.tRk = anchor.SelectedCrackedTemperature.Nmm2;
				}
			}
			this.arm.af = (double)anchor.As;
			this.hefcalc = anchor.hefcalc;
			if (anchor.SelectedTemperature != null)
			{
				this.tRkucr = anchor.SelectedTemperature.Nmm2;
			}
			// Eurocode values are loaded only when the project enables Eurocode and the family
			// carries Eurocode approval. Otherwise suitableForEurocode is false, and
			// ValidateAnchor adds code 614 if Eurocode is on.
			if (this.localTornevanProject.Eurocode.enabled && fam.Euro_Approval)
			{
				this.suitableForEurocode = true;
				this.kucrN = anchor.kucrn;
				this.kcrN = anchor.kcrn;
				// A single anchor position fixes k51 at 1.0; any other count takes the anchor's
				// k51.
				if (this.localTornevanProject.Layout.anchorPositions.Count == 1)
				{
					this.k51 = 1.0;
				}
				else
				{
					this.k51 = anchor.k51;
				}
				// Same "0"-prefix parse and 0-to-999 replacement as n0rksp_div3.
				this.n0rksp_euro = double.Parse("0" + anchor.N0rksp_euro, CultureInfo.InvariantCulture);
				if (this.n0rksp_euro == 0.0)
				{
					this.n0rksp_euro = 999.0;
				}
				if (this.Diviation == 29.0)
				{
					// Temperature keys 1 to 5 pick the matching psi0sus value; any other key gives
					// 0.
					switch (anchor.SelectedTempKey)
					{
					case 1:
						this.psi0sus = anchor.psi0sus1;
						break;
					case 2:
						this.psi0sus = anchor.psi0sus2;
						break;
					case 3:
						this.psi0sus = anchor.psi0sus3;
						break;
					case 4:
						this.psi0sus = anchor.psi0sus4;
						break;
					case 5:
						this.psi0sus = anchor.psi0sus5;
						break;
					default:
						this.psi0sus = 0.0;
						break;
					}
				}
			}
			else
			{
				this.suitableForEurocode = false;
			}
			this.suitableForETAG = fam.Etag_Approval;
			// Fire data is loaded only when the project enables fire and both the family and the
			// anchor are fire approved. This runs after the base values, so the fire values take
			// precedence.
			if (this.localTornevanProject.Fire.enabled && fam.Fire_Approval && anchor.Fire_Approved)
			{
				this.suitableForFire = true;
				this.GetDataFromAnchorWithFire(anchor);
			}
			else
			{
				this.suitableForFire = false;
			}
			// A non-zero project embedded depth replaces both heff and hefcalc when Diviation is
			// 29. Because this comes after the fire block, a fire ccmin of 2·heff is based on the
			// anchor's own heff.
			if (this.Diviation == 29.0 && this.localTornevanProject.Bonded.EmbeddedDepth != 0)
			{
				double num = (double)this.localTornevanProject.Bonded.EmbeddedDepth;
				this.heff = num;
				this.hefcalc = num;
			}
			// GetPsic reads bfck, so GetConcrete has to run before this method. GetPsic also sets
			// fck and fckcube.
			this.psic = this.GetPsic();
			this.clamped = fam.Clamped;
			this.clampedInCompr = fam.ClampedInCompr;
			this.noClampedInCompr = fam.NoClampedInCompr;
		}

		/// <summary>
		/// Overwrites the edge, spacing, resistance and partial-factor fields with fire values for
		/// the project's fire duration.
		/// </summary>
		private void GetDataFromAnchorWithFire(Anchor Anchor)
		{
			// With one exposed side, ccmin is twice heff (heff 80 gives 160). Any other side count
			// uses 300.
			if (this.localTornevanProject.Fire.nSideExposed == 1)
			{
				this.ccmin = 2.0 * this.heff;
			}
			else
			{
				this.ccmin = 300.0;
			}
			this.scmin = Anchor.Fire_Smin;
			this.ccr = Anchor.Fire_Ccrfi;
			this.scr = Anchor.Fire_Scrfi;
			this.gammaMfi = Anchor.Fire_GamaMfi;
			this.gammainst = Anchor.Fire_Gammainst;
			// Values exist for durations 30, 60, 90 and 120. Any other duration leaves the fire
			// fields with whatever they held before.
			if (this.localTornevanProject.Fire.duration == 30.0)
			{
				this.frkfi = Anchor.Fire_FRkfiR30;
				this.m0rksfi = Anchor.Fire_M0rksfiR30;
				this.nrksfi = Anchor.Fire_NrksfiR30;
				this.nrkpfi = Anchor.Fire_NrkpfiR30;
				this.tRkfi = Anchor.Fire_tRkR30;
				this.vrksfi = Anchor.Fire_VrksfiR30;
			}
			else if (this.localTornevanProject.Fire.duration == 60.0)
			{
				this.frkfi = Anchor.Fire_FRkfiR60;
				this.m0rksfi = Anchor.Fire_M0rksfiR60;
				this.nrksfi = Anchor.Fire_NrksfiR60;
				this.nrkpfi = Anchor.Fire_NrkpfiR60;
				this.tRkfi = Anchor.Fire_tRkR60;
				this.vrksfi = Anchor.Fire_VrksfiR60;
			}
			if (this.localTornevanProject.Fire.duration == 90.0)
			{
				this.frkfi = Anchor.Fire_FRkfiR90;
				this.m0rksfi = Anchor.Fire_M0rksfiR90;
				this.nrksfi = Anchor.Fire_NrksfiR90;
				this.nrkpfi = Anchor.Fire_NrkpfiR90;
				this.tRkfi = Anchor.Fire_tRkR90;
				this.vrksfi = Anchor.Fire_VrksfiR90;
			}
			if (this.localTornevanProject.Fire.duration == 120.0)
			{
				this.frkfi = Anchor.Fire_FRkfiR120;
				this.m0rksfi = Anchor.Fire_M0rksfiR120;
				this.nrksfi = Anchor.Fire_NrksfiR120;
				this.nrkpfi = Anchor.Fire_NrkpfiR120;
				this.tRkfi = Anchor.Fire_tRkR120;
				this.vrksfi = Anchor.Fire_VrksfiR120;
			}
			// The chosen fire values replace the general resistances; ncrkp and nrkp both take the
			// same value. nrks, vrks and m0rks are then factored by gammaMfi alone, and the nrkp,
			// nrkc, vrkcp and vrkc factors by gammaMfi times gammainst. For example, 1.0 and 1.2
			// give 1.2.
			this.m0rks = this.m0rksfi;
			this.nrks = this.nrksfi;
			this.nrkp = this.nrkpfi;
			this.ncrkp = this.nrkpfi;
			this.tRk = this.tRkfi;
			this.vrks = this.vrksfi;
			this.gammanrks = this.gammaMfi;
			this.gammanrkp = this.gammaMfi * this.gammainst;
			this.gammanrkc = this.gammaMfi * this.gammainst;
			this.gammavrks = this.gammaMfi;
			this.gammam0rks = this.gammaMfi;
			this.gammavrkcp = this.gammaMfi * this.gammainst;
			this.gammavrkc = this.gammaMfi * this.gammainst;
		}

		/// <summary>
		/// Maps the concrete quality label to bfck and bfckcube, the two numbers in the label:
		/// "C30/37" gives 30 and 37. An unlisted label sets both to 0, which makes GetPsic return 0
		/// and SetEstEcm use 8 as its base.
		/// </summary>
		private void GetConcrete()
		{
			switch (this.localTornevanProject.Concrete.Quality)
			{
			case "C20/25":
				this.bfck = 20.0;
				this.bfckcube = 25.0;
				return;
			case "C25/30":
				this.bfck = 25.0;
				this.bfckcube = 30.0;
				return;
			case "C30/37":
				this.bfck = 30.0;
				this.bfckcube = 37.0;
				return;
			case "C35/45":
				this.bfck = 35.0;
				this.bfckcube = 45.0;
				return;
			case "C40/50":
				this.bfck = 40.0;
				this.bfckcube = 50.0;
				return;
			case "C45/55":
				this.bfck = 45.0;
				this.bfckcube = 55.0;
				return;
			case "C50/60":
				this.bfck = 50.0;
				this.bfckcube = 60.0;
				return;
			default:
				this.bfck = 0.0;
				this.bfckcube = 0.0;
				return;
			}
		}

		private double GetPsic()
		{
			// Even options 2 to 12 fix the strength at 20 and 25 and return a factor of 1.0,
			// whatever the project concrete.
			if (this.groupoption == 2 || this.groupoption == 4 || this.groupoption == 6 || this.groupoption == 8 || this.groupoption == 10 || this.groupoption == 12)
			{
				this.fck = 20.0;
				this.fckcube = 25.0;
				return 1.0;
			}
			this.fck = this.bfck;
			this.fckcube = this.bfckcube;
			// The three tables have the same shape, and seismic design takes priority over cracked
			// concrete. Strength 20 gives 1.0; 30, 40 and 50 give the anchor's factor for that
			// class; 25, 35 and 45 average the two neighbours. Example for uncracked concrete with
			// psic3037 = 1.12: fck 25 gives (1.0 + 1.12) / 2 = 1.06.
			if (this.localTornevanProject.Seismic.Enabled)
			{
				switch ((int)this.fck)
				{
				case 20:
					return 1.0;
				case 25:
					return (1.0 + this.psic3037seis) / 2.0;
				case 30:
					return this.psic3037seis;
				case 35:
					return (this.psic3037seis + this.psic4050seis) / 2.0;
				case 40:
					return this.psic4050seis;
				case 45:
					return (this.psic4050seis + this.psic5060seis) / 2.0;
				case 50:
					return this.psic5060seis;
				}
			}
			else if (this.localTornevanProject.Concrete.Cracked)
			{
				switch ((int)this.fck)
				{
				case 20:
					return 1.0;
				case 25:
					return (1.0 + this.psic3037c) / 2.0;
				case 30:
					return this.psic3037c;
				case 35:
					return (this.psic3037c + this.psic4050c) / 2.0;
				case 40:
					return this.psic4050c;
				case 45:
					return (this.psic4050c + this.psic5060c) / 2.0;
				case 50:
					return this.psic5060c;
				}
			}
			else
			{
				switch ((int)this.fck)
				{
				case 20:
					return 1.0;
				case 25:
					return (1.0 + this.psic3037) / 2.0;
				case 30:
					return this.psic3037;
				case 35:
					return (this.psic3037 + this.psic4050) / 2.0;
				case 40:
					return this.psic4050;
				case 45:
					return (this.psic4050 + this.psic5060) / 2.0;
				case 50:
					return this.psic5060;
				}
			}
			// Reached when the integer strength matches no case, for example 0 from an unknown
			// concrete quality.
			return 0.0;
		}

		/// <summary>
		/// Scales the loads by 1000 for forces and 1,000,000 for moments and moves the moments to
		/// the point (centerX, centerY).
		/// </summary>
		private void UnitsChange(decimal centerX, decimal centerY)
		{
			this.vsd1d = (double)this.localTornevanProject.DesignLoads.Vsd1 * 1000.0;
			this.vsd2d = (double)this.localTornevanProject.DesignLoads.Vsd2 * 1000.0;
			// The axial force and the first moment are sign-flipped. A Nsd of 10 gives nsdd =
			// -10000.
			this.nsdd = (double)(-(double)this.localTornevanProject.DesignLoads.Nsd) * 1000.0;
			// Each moment gains nsdd times the offset on the other axis. With nsdd -10000 and
			// centerY 50, msd1d gains -500000.
			this.msd1d = (double)(-(double)this.localTornevanProject.DesignLoads.Msd1) * 1000000.0 + this.nsdd * (double)centerY;
			this.msd2d = (double)this.localTornevanProject.DesignLoads.Msd2 * 1000000.0 + this.nsdd * (double)centerX;
			// Torsion gains vsd2·centerX minus vsd1·centerY. Example: vsd2 2000, centerX 30, vsd1
			// 1000, centerY 50 add 60000 - 50000 = 10000.
			this.mtsdd = (double)this.localTornevanProject.DesignLoads.Mtsd * 1000000.0 + this.vsd2d * (double)centerX - this.vsd1d * (double)centerY;
			// The flag depends only on the axial force and the two bending moments; shear and
			// torsion do not affect it.
			if (this.nsdd == 0.0 && this.msd1d == 0.0 && this.msd2d == 0.0)
			{
				this.noTensionInProject = true;
			}
			else
			{
				this.noTensionInProject = false;
			}
			// Sustained loads go through the same conversion without shear or torsion, and set
			// their own no-tension flag.
			this.nsddsus = (double)(-(double)this.localTornevanProject.SustainedLoads.Nsd) * 1000.0;
			this.msd1dsus = (double)(-(double)this.localTornevanProject.SustainedLoads.Msd1) * 1000000.0 + this.nsddsus * (double)centerY;
			this.msd2dsus = (double)this.localTornevanProject.SustainedLoads.Msd2 * 1000000.0 + this.nsddsus * (double)centerX;
			if (this.nsddsus == 0.0 && this.msd1dsus == 0.0 && this.msd2dsus == 0.0)
			{
				this.noTensionInProjectsus = true;
				return;
			}
			this.noTensionInProjectsus = false;
		}

		/// <summary>
		/// Copies the values from UnitsChange into sollec and sollecsus, so it has to run after
		/// UnitsChange.
		/// </summary>
		private void SetSollec()
		{
			this.sollec.n = this.nsdd;
			this.sollec.mx = this.msd1d;
			this.sollec.my = this.msd2d;
			this.sollecsus.n = this.nsddsus;
			this.sollecsus.mx = this.msd1dsus;
			this.sollecsus.my = this.msd2dsus;
		}

		private void SetEstEcm()
		{
			double value = 210000.0;
			// The exponent is a single-precision 1/3 widened to double. Example: bfck 30 gives
			// 38^(1/3) ≈ 3.362, 9500 × 3.362 ≈ 31939, and 210000 / 31939 ≈ 6.57. The calculation
			// uses bfck, not the fck that GetPsic may fix at 20.
			double num = 9500.0 * Math.Pow(this.bfck + 8.0, 0.3333333432674408);
			double num2 = value / num;
			this.arm.omogarm = num2;
		}

		/// <summary>
		/// Collects numeric unsuitability codes in finalData.unsuitableReasonList and returns true
		/// only when none were added. A code can be added more than once, for example 620 or 622;
		/// only the count matters for the result. An unclamped anchor with installation 1 or 2
		/// returns false early, adds no code and skips the checks that follow.
		/// </summary>
		public bool ValidateAnchor()
		{
			if (this.localTornevanProject.Fire.enabled && !this.suitableForFire)
			{
				this.finalData.unsuitableReasonList.Add(613);
			}
			if (this.localTornevanProject.Eurocode.enabled && !this.suitableForEurocode)
			{
				this.finalData.unsuitableReasonList.Add(614);
			}
			if (!this.localTornevanProject.Eurocode.enabled && !this.suitableForETAG)
			{
				this.finalData.unsuitableReasonList.Add(1202);
			}
			// This writes into the project's plate data. Groups B and D set S2 to 6000, and groups
			// A and W set both spacings to 6000, before the spacing minima are taken.
			if (this.localTornevanProject.Anchorgroup == "B" || this.localTornevanProject.Anchorgroup == "D")
			{
				this.localTornevanProject.Anchorplate.S2 = 6000m;
			}
			else if (this.localTornevanProject.Anchorgroup == "A" || this.localTornevanProject.Anchorgroup == "W")
			{
				this.localTornevanProject.Anchorplate.S1 = 6000m;
				this.localTornevanProject.Anchorplate.S2 = 6000m;
			}
			double value = this.Sets12min();
			double value2 = this.Setc12min();
			double num = 0.0;
			double num2 = 0.0;
			if (this.localTornevanProject.Anchorgroup == "H" || this.localTornevanProject.Anchorgroup == "I")
			{
				num = (double)this.localTornevanProject.Anchorplate.anchorLayoutR;
				num2 = (double)this.localTornevanProject.Anchorplate.anchorLayoutR;
			}
			else if (this.localTornevanProject.Anchorgroup == "L")
			{
				num = (double)this.localTornevanProject.Anchorplate.li;
				num2 = (double)this.localTornevanProject.Anchorplate.li;
			}
			else if (this.localTornevanProject.Anchorgroup == "Z" || this.localTornevanProject.PlateOptimization.Active)
			{
				num = (num2 = this.FindMinAnchorDistance());
			}
			else
			{
				num = value;
				num2 = Math.Min((double)this.localTornevanProject.Anchorplate.S1, (double)this.localTornevanProject.Anchorplate.S2);
			}
			// Codes 616 to 619 are checked only for a seismically approved anchor. An unapproved
			// one gets 615 alone.
			if (this.localTornevanProject.Seismic.Enabled)
			{
				if (!this.anchorSeisApproved)
				{
					this.finalData.unsuitableReasonList.Add(615);
				}
				else
				{
					if (this.localTornevanProject.Seismic.Category == "c1" && !this.anchorSeisC1 && !this.anchorSeisC2)
					{
						this.finalData.unsuitableReasonList.Add(616);
					}
					if (this.localTornevanProject.Seismic.Category == "c2" && !this.anchorSeisC2)
					{
						this.finalData.unsuitableReasonList.Add(617);
					}
					if (this.localTornevanProject.Seismic.CapacityDesign == "b")
					{
						if (!this.anchorSeisMethodB)
						{
							this.finalData.unsuitableReasonList.Add(618);
						}
						else if ((double)this.localTornevanProject.Seismic.strLenght < 8.0 * this.d)
						{
							this.finalData.unsuitableReasonList.Add(619);
						}
					}
				}
			}
			if (this.localTornevanProject.Concrete.Cracked && this.groupoption >= 7)
			{
				this.finalData.unsuitableReasonList.Add(620);
			}
			// The characteristic spacing depends on the concrete state. With methodC, the
			// reference spacing num must be at least this large.
			double value3;
			if (this.localTornevanProject.Concrete.Cracked)
			{
				value3 = this.sccr;
			}
			else
			{
				value3 = this.scr;
			}
			if (this.methodB || this.methodC)
			{
				if (!this.stdGeometry)
				{
					this.finalData.unsuitableReasonList.Add(657);
				}
			}
			if (this.methodC && value3 > num)
			{
				this.finalData.unsuitableReasonList.Add(622);
			}
			// Layout W skips the minimum-spacing check. Otherwise num is compared with scmin for
			// cracked concrete or smin for uncracked.
			if (this.localTornevanProject.Anchorgroup != "W")
			{
				if (this.localTornevanProject.Concrete.Cracked && this.scmin > num)
				{
					this.finalData.unsuitableReasonList.Add(622);
				}
				if (!this.localTornevanProject.Concrete.Cracked && this.smin > num)
				{
					this.finalData.unsuitableReasonList.Add(622);
				}
			}
			// For cracked concrete, the required edge distance falls linearly from cccr at spacing
			// scmin to ccmin at spacing sccr. Example: cccr 100, ccmin 50, scmin 50, sccr 150 give
			// slope -0.5 and intercept 125, so spacing 100 needs an edge of 75, and an edge of 60
			// adds 623.
			if (this.localTornevanProject.Concrete.Cracked)
			{
				if (this.ccmin > value2)
				{
					this.finalData.unsuitableReasonList.Add(623);
				}
				else if (this.cccr > this.ccmin && this.sccr > this.scmin)
				{
					double num3 = (this.cccr - this.ccmin) / (this.scmin - this.sccr);
					double num4 = this.cccr - num3 * this.scmin;
					if (value2 < num3 * num2 + num4)
					{
						this.finalData.unsuitableReasonList.Add(623);
					}
				}
			}
			// Uncracked concrete uses the same line through (smin, ccr) and (scr, cmin). The line
			// is skipped when fire is enabled, leaving only the cmin check.
			if (!this.localTornevanProject.Concrete.Cracked)
			{
				if (this.cmin > value2)
				{
					this.finalData.unsuitableReasonList.Add(623);
				}
				else if (!this.localTornevanProject.Fire.enabled && this.ccr > this.cmin && this.scr > this.smin)
				{
					double num5 = (this.ccr - this.cmin) / (this.smin - this.scr);
					double num6 = this.ccr - num5 * this.smin;
					if (value2 < num5 * num2 + num6)
					{
						this.finalData.unsuitableReasonList.Add(623);
					}
				}
			}
			if (this.localTornevanProject.Anchorgroup != "W")
			{
				// The required clearance is 1.2·df rounded to two decimals: df 14 gives 16.80.
				// 1.2000000476837158 is the single-precision 1.2 widened to double.
				decimal d = (decimal)Math.Round(this.df * 1.2000000476837158, 2, MidpointRounding.AwayFromZero);
				bool flag = false;
				// For groups D to G, S1 may not exceed half of bfix1 minus two clearances. With
				// bfix1 200 and clearance 16.8, the limit is 83.2.
				if ((this.localTornevanProject.Anchorgroup == "D" || this.localTornevanProject.Anchorgroup == "E" || this.localTornevanProject.Anchorgroup == "F" || this.localTornevanProject.Anchorgroup == "G") && this.localTornevanProject.Anchorplate.S1 > (this.localTornevanProject.Anchorplate.bfix1 - d * 2m) / 2m)
				{
					flag = true;
				}
				if ((this.localTornevanProject.Anchorgroup == "F" || this.localTornevanProject.Anchorgroup == "G") && this.localTornevanProject.Anchorplate.S2 > (this.localTornevanProject.Anchorplate.bfix2 - d * 2m) / 2m)
				{
					flag = true;
				}
				if (this.localTornevanProject.Anchorgroup == "H" || this.localTornevanProject.Anchorgroup == "I")
				{
					if (2m * this.localTornevanProject.Anchorplate.basePlateR < d * 2m + 2m * this.localTornevanProject.Anchorplate.anchorLayoutR)
					{
						flag = true;
					}
				}
				else if (this.localTornevanProject.Anchorgroup == "L")
				{
					if (this.localTornevanProject.Anchorplate.le < d * 2m + this.localTornevanProject.Anchorplate.li)
					{
						flag = true;
					}
				}
				else if (this.localTornevanProject.Anchorgroup == "A")
				{
					if (this.localTornevanProject.Anchorplate.bfix1 != decimal.Zero && this.localTornevanProject.Anchorplate.bfix1 < d * 2m)
					{
						flag = true;
					}
					if (this.localTornevanProject.Anchorplate.bfix2 != decimal.Zero && this.localTornevanProject.Anchorplate.bfix2 < d * 2m)
					{
						flag = true;
					}
				}
				else if (this.localTornevanProject.Anchorgroup == "B")
				{
					if (this.localTornevanProject.Anchorplate.bfix1 != decimal.Zero && this.localTornevanProject.Anchorplate.bfix1 < d * 2m + this.localTornevanProject.Anchorplate.S1)
					{
						flag = true;
					}
					if (this.localTornevanProject.Anchorplate.bfix2 != decimal.Zero && this.localTornevanProject.Anchorplate.bfix2 < d * 2m)
					{
						flag = true;
					}
				}
				else if (this.localTornevanProject.Anchorgroup == "D")
				{
					if (this.localTornevanProject.Anchorplate.bfix2 != decimal.Zero && this.localTornevanProject.Anchorplate.bfix2 < d * 2m)
					{
						flag = true;
					}
				}
				else if (this.localTornevanProject.Anchorgroup == "Z")
				{
					// Every anchor is checked against every plate edge from vertex j to j+1,
					// wrapping to vertex 0. Any pair for which CheckAnchorDistanceFromPlate
					// returns false sets the flag.
					for (int i = 0; i < this.arm.x.Count; i++)
					{
						for (int j = 0; j < this.poli.numv; j++)
						{
							if (!this.CheckAnchorDistanceFromPlate(this.arm.x[i], this.arm.y[i], this.poli.x[j], this.poli.y[j], this.poli.x[(j + 1) % this.poli.numv], this.poli.y[(j + 1) % this.poli.numv], d))
							{
								flag = true;
							}
						}
					}
				}
				else
				{
					if (this.localTornevanProject.Anchorplate.bfix1 != decimal.Zero && this.localTornevanProject.Anchorplate.bfix1 < d * 2m + this.localTornevanProject.Anchorplate.S1)
					{
						flag = true;
					}
					if (this.localTornevanProject.Anchorplate.bfix2 != decimal.Zero && this.localTornevanProject.Anchorplate.bfix2 < d * 2m + this.localTornevanProject.Anchorplate.S2)
					{
						flag = true;
					}
				}
				if (flag)
				{
					this.finalData.unsuitableReasonList.Add(624);
				}
			}
			// H is compared with the anchor's hmin.
			if (this.H < this.hmin)
			{
				this.finalData.unsuitableReasonList.Add(625);
			}
			if (this.localTornevanProject.Leverarm.Installation == 1 || this.localTornevanProject.Leverarm.Installation == 2)
			{
				if (!this.clamped)
				{
					return false;
				}
			}
			// Lever arm distance plus plate thickness must lie between tfixmin and tfixmax. e1
			// must reach one nut height plus half the plate thickness for installation 1, or two
			// nut heights for installation 2. Example: nut 10 and tfix 20 need 20 or 30.
			if (this.localTornevanProject.Anchorgroup != "W")
			{
				if (this.localTornevanProject.Leverarm.Distance + (double)this.localTornevanProject.Anchorplate.tfix < this.tfixmin)
				{
					this.finalData.unsuitableReasonList.Add(626);
				}
				if (this.localTornevanProject.Leverarm.Distance + (double)this.localTornevanProject.Anchorplate.tfix > this.tfixmax)
				{
					this.finalData.unsuitableReasonList.Add(627);
				}
				if (this.localTornevanProject.Leverarm.Installation == 1)
				{
					double num7 = 1.0 * this.nutheight + 0.5 * (double)this.localTornevanProject.Anchorplate.tfix;
					if (this.e1 < num7)
					{
						this.finalData.unsuitableReasonList.Add(628);
					}
				}
				else if (this.localTornevanProject.Leverarm.Installation == 2)
				{
					double num8 = 2.0 * this.nutheight + 0.5 * (double)this.localTornevanProject.Anchorplate.tfix;
					if (this.e1 < num8)
					{
						this.finalData.unsuitableReasonList.Add(628);
					}
				}
			}
			// For Diviation 29, a tRk below 0.02 adds 620 in cracked concrete and 629 otherwise. A
			// tRk left unassigned above is also tested here.
			if (this.Diviation == 29.0 && this.tRk < 0.02)
			{
				if (this.localTornevanProject.Concrete.Cracked)
				{
					this.finalData.unsuitableReasonList.Add(620);
				}
				else
				{
					this.finalData.unsuitableReasonList.Add(629);
				}
			}
			// The compression check runs last, so its code is counted in the return value.
			this.CheckIfAnchorIsSuitableForCompressionLoads();
			return this.finalData.unsuitableReasonList.Count == 0;
		}

		/// <summary>
		/// Does nothing without compression. Otherwise code 658 is added when InstallationUtility
		/// classes the installation as stand-off without clamping and the family lacks
		/// NoClampedInCompr, or as stand-off with clamping and it lacks ClampedInCompr.
		/// </summary>
		private void CheckIfAnchorIsSuitableForCompressionLoads()
		{
			if (!this.finalData.hasCompression)
			{
				return;
			}
			if ((InstallationUtility.IsStandOffWithoutClamping(this.localTornevanProject.Leverarm.Installation) && !this.noClampedInCompr) || (InstallationUtility.IsStandOffWithClamping(this.localTornevanProject.Leverarm.Installation) && !this.clampedInCompr))
			{
				this.finalData.unsuitableReasonList.Add(658);
			}
		}

		/// <summary>
		/// Returns the smallest of the four edge distances C1p, C1n, C2n and C2p. Example: 100, 80,
		/// 120 and 90 give 80.
		/// </summary>
		private double Setc12min()
		{
			double num = 0.0;
			if (this.localTornevanProject.Edge.C1p > this.localTornevanProject.Edge.C1n)
			{
				num = (double)this.localTornevanProject.Edge.C1n;
			}
			else
			{
				num = (double)this.localTornevanProject.Edge.C1p;
			}
			if (num > (double)this.localTornevanProject.Edge.C2n)
			{
				num = (double)this.localTornevanProject.Edge.C2n;
			}
			if (num > (double)this.localTornevanProject.Edge.C2p)
			{
				num = (double)this.localTornevanProject.Edge.C2p;
			}
			return num;
		}

		/// <summary>
		/// Takes the smaller of S1 and S2, then compares it with each one's fourth power. For
		/// spacings of 1 or more the fourth power is never smaller, so S1 80 and S2 120 give 80.
		/// </summary>
		private double Sets12min()
		{
			double num = 0.0;
			if (this.localTornevanProject.Anchorplate.S1 < this.localTornevanProject.Anchorplate.S2)
			{
				num = (double)this.localTornevanProject.Anchorplate.S1;
			}
			else
			{
				num = (double)this.localTornevanProject.Anchorplate.S2;
			}
			if (num > Math.Pow((double)this.localTornevanProject.Anchorplate.S1, 4.0))
			{
				num = Math.Pow((double)this.localTornevanProject.Anchorplate.S1, 4.0);
			}
			if (num > Math.Pow((double)this.localTornevanProject.Anchorplate.S2, 4.0))
			{
				num = Math.Pow((double)this.localTornevanProject.Anchorplate.S2, 4.0);
			}
			return num;
		}

		/// <summary>
		/// Smallest Euclidean distance over all pairs among the first numarm anchors. It starts at
		/// 6000, so zero or one anchor returns 6000. Example: (0,0), (30,40) and (100,0) give the
		/// distances 50, 100 and about 80.6, so the result is 50.
		/// </summary>
		private double FindMinAnchorDistance()
		{
			double num = 0.0;
			double num2 = 6000.0;
			if (this.arm.numarm > 1)
			{
				for (int i = 0; i < this.arm.numarm - 1; i++)
				{
					for (int j = i + 1; j < this.arm.numarm; j++)
					{
						num = Math.Sqrt(Math.Pow(this.arm.x[j] - this.arm.x[i], 2.0) + Math.Pow(this.arm.y[j] - this.arm.y[i], 2.0));
						if (num < num2)
						{
							num2 = num;
						}
					}
				}
			}
			return num2;
		}
	}
}
