/*
 * Writes three plain-text debug reports (project input, evaluation data and calculated
 * verification values) and a shorter results summary, all through OutputManager. The public entry
 * points walk the project and calculation objects top-down, and each private helper prints one
 * section. Every section is wrapped in StartParagraph/EndParagraph, and each exit path issues
 * EndParagraph with a count equal to the paragraphs it still has open, so helpers nest inside
 * their caller's section. The evaluation and calculated-data reports read the project's active
 * flags and verification types to decide which sections to print, so both objects must describe
 * the same project. PrintResults instead emits Data-level messages with localised labels from
 * Helper.getWords.
 */
using System;

namespace REB {
	/// <summary>
	/// Stateless: the only state involved is OutputManager's open-paragraph nesting, which every
	/// method leaves as it found it.
	/// </summary>
	public static class Printer {
		/// <summary>
		/// Prints the full project input in a fixed order (type, design method, product, existing
		/// structure, new structure, loads), all nested inside one "PROJECT DATA:" paragraph.
		/// </summary>
		public static void PrintProjectDataTxtDebug(Project.Base projectData) {
			OutputManager.OutputManager.StartParagraph("PROJECT DATA:");
			OutputManager.OutputManager.AddTxtMessage("Application type: " + projectData.applicationType.ToString());
			OutputManager.OutputManager.AddTxtMessage("Design Method: " + projectData.designMethod.ToString());

			PrintSelectedProduct(projectData.selectedProduct);
			PrintExistingStructureProjectData(projectData.existingStructure);
			PrintNewStructureProjectData(projectData.newStructure);
			PrintProjectLoads(projectData.loads);
			OutputManager.OutputManager.EndParagraph(1);
			// Emitted after the outer paragraph is closed, giving a blank separator line before
			// whatever report follows.
			OutputManager.OutputManager.AddTxtMessage(" ");
		}

		private static void PrintSelectedProduct(Project.SelectedProduct selectedProduct) {
			OutputManager.OutputManager.StartParagraph("Selected Product:");
			OutputManager.OutputManager.AddTxtMessage("a1: " + selectedProduct.a1.ToString());
			OutputManager.OutputManager.AddTxtMessage("a2: " + selectedProduct.a2.ToString());
			OutputManager.OutputManager.AddTxtMessage("b1: " + selectedProduct.b1.ToString());
			OutputManager.OutputManager.AddTxtMessage("b2: " + selectedProduct.b2.ToString());
			OutputManager.OutputManager.AddTxtMessage("c1: " + selectedProduct.c1.ToString());
			OutputManager.OutputManager.AddTxtMessage("c2: " + selectedProduct.c2.ToString());
			OutputManager.OutputManager.AddTxtMessage("dinter: " + selectedProduct.dinter.ToString());
			OutputManager.OutputManager.AddTxtMessage("Long term temperature: " + selectedProduct.anchorTempLongTerm.ToString());
			OutputManager.OutputManager.AddTxtMessage("Short term temperature: " + selectedProduct.anchorTempShortTerm.ToString());
			OutputManager.OutputManager.EndParagraph(1);
		}

		private static void PrintExistingStructureProjectData(Project.ExistingStructure structure) {
			OutputManager.OutputManager.StartParagraph("Existing Structure:");
			// Plain string concatenation with no ToString call, so a null strength class prints as
			// empty text instead of throwing.
			OutputManager.OutputManager.AddTxtMessage("Strength class: " + structure.strengthClass);
			OutputManager.OutputManager.AddTxtMessage("Width: " + structure.dimensions.width.ToString());
			OutputManager.OutputManager.AddTxtMessage("Thickness: " + structure.dimensions.thickness.ToString());
			OutputManager.OutputManager.AddTxtMessage("Length: " + structure.dimensions.length.ToString());
			OutputManager.OutputManager.AddTxtMessage("Support Width: " + structure.dimensions.supportWidth.ToString());
			OutputManager.OutputManager.AddTxtMessage("Support Height: " + structure.dimensions.supportHeight.ToString());
			OutputManager.OutputManager.AddTxtMessage("Long term temperature: " + structure.temp.longTerm.ToString());
			OutputManager.OutputManager.AddTxtMessage("Short term temperature: " + structure.temp.shortTerm.ToString());
			OutputManager.OutputManager.AddTxtMessage("Cover to front face: " + structure.coverToFrontFace.ToString());
			OutputManager.OutputManager.AddTxtMessage("Verification required: " + structure.verificationRequired.ToString());

			// The existing-structure rebar block is printed only when at least one layer is active
			// and has at least one active direction. Example: upper inactive and bottom active
			// with only transverse active prints it, while both layers active with no directions
			// active skips it. The layers themselves are printed either way.
			if((structure.bottom.active && (structure.bottom.longitudinal.active || structure.bottom.transverse.active)) || (structure.upper.active && (structure.upper.longitudinal.active || structure.upper.transverse.active))) {
				PrintRebarProjectData(structure.rebarType);
			}
			PrintExistingLayerProjectData(structure.upper, "Upper Layer:");
			PrintExistingLayerProjectData(structure.bottom, "Bottom Layer");
			OutputManager.OutputManager.EndParagraph(1);
		}

		private static void PrintNewStructureProjectData(Project.NewStructure structure) {
			OutputManager.OutputManager.StartParagraph("New Structure:");

			OutputManager.OutputManager.AddTxtMessage("Width: " + structure.dimensions.width.ToString());
			OutputManager.OutputManager.AddTxtMessage("Thickness: " + structure.dimensions.thickness.ToString());
			OutputManager.OutputManager.AddTxtMessage("ey: " + structure.displacement.yDirection.ToString());
			OutputManager.OutputManager.AddTxtMessage("ez: " + structure.displacement.zDirection.ToString());
			OutputManager.OutputManager.AddTxtMessage("Drilling aid: " + structure.drillingMethod.drillingAID.ToString());

			// The strut angle is printed only when shear reinforcement is enabled; otherwise a
			// fixed notice is printed in its place.
			if(structure.shearReinforcement.enabled) {
				OutputManager.OutputManager.AddTxtMessage("Shear reinforcement -> strut angle: " + structure.shearReinforcement.strutAngle.ToString());
			} else {
				OutputManager.OutputManager.AddTxtMessage("Shear reinforcement not abilitated");
			}

			if(structure.envelopeTensile.enabled) {
				OutputManager.OutputManager.AddTxtMessage("Envelope G Tensile: " + structure.envelopeTensile.envelopeGTensile.ToString());
			} else {
				OutputManager.OutputManager.AddTxtMessage("Envelope G Tensile not abilitated");
			}

			// Unlike the existing structure, the new structure's rebar block is printed
			// unconditionally.
			PrintRebarProjectData(structure.rebarType);
			PrintNewLayerProjectData(structure.upper, "Upper Layer:");
			PrintNewLayerProjectData(structure.bottom, "Bottom Layer");
			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// An inactive layer gets a one-line paragraph and an early return; that return still
		/// closes its paragraph so the nesting stays balanced.
		/// </summary>
		private static void PrintExistingLayerProjectData(Project.ExistingLayer layer, string title) {
			OutputManager.OutputManager.StartParagraph(title);
			if(!layer.active) {
				OutputManager.OutputManager.AddTxtMessage("Layer not activated");
				OutputManager.OutputManager.EndParagraph(1);
				return;
			}

			OutputManager.OutputManager.AddTxtMessage("Bond Condition: " + layer.bondCondition.ToString());
			OutputManager.OutputManager.AddTxtMessage("Straight: " + layer.straight.ToString());

			PrintReinforceProjectData(layer.longitudinal, "Longitudinal Reinforce:");
			PrintReinforceProjectData(layer.transverse, "Transversal Reinforce:");
			OutputManager.OutputManager.EndParagraph(1);
		}

		private static void PrintNewLayerProjectData(Project.NewLayer layer, string title) {
			OutputManager.OutputManager.StartParagraph(title);
			if(!layer.active) {
				OutputManager.OutputManager.AddTxtMessage("Layer not activated");
				OutputManager.OutputManager.EndParagraph(1);
				return;
			}

			OutputManager.OutputManager.AddTxtMessage("Bond Condition: " + layer.bondCondition.ToString());
			// A fixed literal here, whereas existing layers print their stored straight flag.
			OutputManager.OutputManager.AddTxtMessage("Straight: true");
			OutputManager.OutputManager.AddTxtMessage("Installation length: " + layer.installationLength.ToString());

			PrintReinforceProjectData(layer.longitudinal, "Longitudinal Reinforce:");
			PrintReinforceProjectData(layer.transverse, "Transversal Reinforce:");
			OutputManager.OutputManager.EndParagraph(1);
		}

		private static void PrintRebarProjectData(Project.Rebar rebar) {
			OutputManager.OutputManager.StartParagraph("Rebar:");
			OutputManager.OutputManager.AddTxtMessage("Name: " + rebar.name);
			OutputManager.OutputManager.AddTxtMessage("euk: " + rebar.euk.ToString());
			OutputManager.OutputManager.AddTxtMessage("ftk: " + rebar.ftk.ToString());
			OutputManager.OutputManager.AddTxtMessage("fyk: " + rebar.fyk.ToString());
			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// Same early-return pattern as the layer printers: an inactive reinforcement prints only a
		/// notice and none of its values.
		/// </summary>
		private static void PrintReinforceProjectData(Project.ReinforcementData reinforcementData, string title) {
			OutputManager.OutputManager.StartParagraph(title);
			if(!reinforcementData.active) {
				OutputManager.OutputManager.AddTxtMessage("Reinforcement not activated");
				OutputManager.OutputManager.EndParagraph(1);
				return;
			}

			OutputManager.OutputManager.AddTxtMessage("Diameter: " + reinforcementData.diameter.ToString());
			OutputManager.OutputManager.AddTxtMessage("N° rebars: " + reinforcementData.n.ToString());
			OutputManager.OutputManager.AddTxtMessage("Spacing between rebars: " + reinforcementData.ss.ToString());
			OutputManager.OutputManager.AddTxtMessage("Top concrete cover: " + reinforcementData.ConcreteCover.ToString());
			OutputManager.OutputManager.AddTxtMessage("Side concrete cover: " + reinforcementData.sideConcreteCover.ToString());
			OutputManager.OutputManager.EndParagraph(1);
		}

		private static void PrintProjectLoads(Project.Loads loads) {
			OutputManager.OutputManager.StartParagraph("Loads:");
			// Each load line carries its symbol after the arrow (nsd, msd, vsd, p) so it can be
			// matched to the calculated values.
			OutputManager.OutputManager.AddTxtMessage("Normal force -> nsd: " + loads.normalForce.ToString());
			OutputManager.OutputManager.AddTxtMessage("Moment -> msd: " + loads.moment.ToString());
			OutputManager.OutputManager.AddTxtMessage("Shear force -> vsd: " + loads.shearForce.ToString());
			OutputManager.OutputManager.AddTxtMessage("Tranverse pressure -> p: " + loads.transversePressure.ToString());
			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// Needs the project data as well as the evaluation data, because active flags and some
		/// printed values come from the project objects. The casts assume the stored structures are
		/// the concrete Calculate types; any other type throws InvalidCastException here.
		/// </summary>
		public static void PrintEvalDataTxtDebug(Calculate.EvaluationData evaluationData, Project.Base projectData) {
			OutputManager.OutputManager.StartParagraph("EVALUATION DATA:");
			OutputManager.OutputManager.AddTxtMessage("Verification type upper: " + evaluationData.verificationTypeUpper.ToString());
			OutputManager.OutputManager.AddTxtMessage("Verification type bottom: " + evaluationData.verificationTypeBottom.ToString());

			PrintExistingStructureEvalData((Calculate.ExistingStructure)evaluationData.existingStructure, projectData.existingStructure);
			PrintNewStructureEvalData((Calculate.NewStructure)evaluationData.newStructure, projectData.newStructure);
			OutputManager.OutputManager.EndParagraph(1);
			OutputManager.OutputManager.AddTxtMessage(" ");
		}

		/// <summary>
		/// Pairs each calculated layer with its project layer so the project's active flag decides
		/// whether the calculated values are read.
		/// </summary>
		private static void PrintExistingStructureEvalData(Calculate.ExistingStructure structure, Project.ExistingStructure es) {
			OutputManager.OutputManager.StartParagraph("Existing structure:");
			PrintEvalVertexData(structure.vertex);
			PrintEvalDataESLayer(structure.upperLayer, "Upper Layer:", es.upper);
			PrintEvalDataESLayer(structure.bottomLayer, "Bottom Layer:", es.bottom);
			OutputManager.OutputManager.EndParagraph(1);
		}

		private static void PrintNewStructureEvalData(Calculate.NewStructure structure, Project.NewStructure ns) {
			OutputManager.OutputManager.StartParagraph("New structure");
			PrintEvalVertexData(structure.vertex);
			PrintEvalDataNSLayer(structure.upperLayer, "Upper Layer:", ns.upper);
			PrintEvalDataNSLayer(structure.bottomLayer, "Bottom Layer:", ns.bottom);
			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// Points are numbered from 1 in array order, so a four-point array prints Point 1 to Point
		/// 4. An empty array leaves an empty Vertex paragraph.
		/// </summary>
		private static void PrintEvalVertexData(Calculate.Point[] point) {
			OutputManager.OutputManager.StartParagraph("Vertex");
			int count = 1;
			foreach(Calculate.Point p in point) {
				OutputManager.OutputManager.AddTxtMessage("Coordinates: (x, y, z): Point " + count.ToString() + ": (" + p.X.ToString() + ", " + p.Y.ToString() + ", " + p.Z.ToString() + ")");
				count += 1;
			}
			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// betas is read from the calculated layer only when the project layer is active; inactive
		/// layers are not touched.
		/// </summary>
		private static void PrintEvalDataESLayer(Calculate.ESLayer esLayer, string title, Project.ExistingLayer es) {
			OutputManager.OutputManager.StartParagraph(title);
			if(!es.active) {
				OutputManager.OutputManager.AddTxtMessage("Layer not active");
				OutputManager.OutputManager.EndParagraph(1);
				return;
			}

			OutputManager.OutputManager.AddTxtMessage("betas: " + esLayer.betas.ToString());
			PrintReinforceEvalData(esLayer.longitudinal, "Longitudinal Reinforce:", es.longitudinal);
			PrintReinforceEvalData(esLayer.transverse, "Transverse Reinforce:", es.transverse);

			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// New-structure layers print only the longitudinal reinforcement; the transverse direction
		/// is not shown in this report.
		/// </summary>
		private static void PrintEvalDataNSLayer(Calculate.NSLayer nsLayer, string title, Project.NewLayer ns) {
			OutputManager.OutputManager.StartParagraph(title);

			if(!ns.active) {
				OutputManager.OutputManager.AddTxtMessage("Layer not active");
				OutputManager.OutputManager.EndParagraph(1);
				return;
			}
			PrintReinforceEvalData(nsLayer.longitudinal, "Longitudinal Reinforce:", ns.longitudinal);
			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// alphalb and fbd come from the project reinforcement data, printed under the labels
		/// alphalbes and fbdes; only the rebar list comes from the calculated object.
		/// </summary>
		private static void PrintReinforceEvalData(Calculate.Reinforcement reinforcement, string title, Project.ReinforcementData projectReinforce) {
			OutputManager.OutputManager.StartParagraph(title);
			if(!projectReinforce.active) {
				OutputManager.OutputManager.AddTxtMessage("Reinforcement not active");
				OutputManager.OutputManager.EndParagraph(1);
				return;
			}
				
			OutputManager.OutputManager.AddTxtMessage("alphalbes: " + projectReinforce.alphalb.ToString());
			OutputManager.OutputManager.AddTxtMessage("fbdes: " + projectReinforce.fbd.ToString());

			PrintRebarEvalData(reinforcement.rebars);
			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// Each rebar gets its own paragraph numbered from 1, with no enclosing paragraph. Force
		/// values get an " N" suffix, and the cover values are printed without a unit.
		/// </summary>
		private static void PrintRebarEvalData(Calculate.Rebar[] rebar) {
			for(int i = 0; i < rebar.Length; i++) {
				OutputManager.OutputManager.StartParagraph("Rebar " + (i + 1).ToString());
				OutputManager.OutputManager.AddTxtMessage("Coordinates: (X, Y, Z): (" + rebar[i].coordinates.X.ToString() + ", " + rebar[i].coordinates.Y.ToString() + ", " + rebar[i].coordinates.Z.ToString() + ")");
				OutputManager.OutputManager.AddTxtMessage("Tensacp: " + rebar[i].tensacp.ToString() + " N");
				OutputManager.OutputManager.AddTxtMessage("Tensvsd: " + rebar[i].tensvsd.ToString() + " N");
				OutputManager.OutputManager.AddTxtMessage("Tenstot: " + rebar[i].tenstot.ToString() + " N");
				OutputManager.OutputManager.AddTxtMessage("Top concrete cover tcces: " + rebar[i].tcces.ToString());
				OutputManager.OutputManager.AddTxtMessage("Side concrete cover scces: " + rebar[i].scces.ToString());
				OutputManager.OutputManager.AddTxtMessage("Effective concrete cover cd: " + rebar[i].cd.ToString());
				OutputManager.OutputManager.EndParagraph(1);
			}
		}

		/// <summary>
		/// For each layer, prints either the anchorage or the splice block, chosen by that layer's
		/// verification type. Beta values follow only if one of the blocks was printed, and any
		/// other type (such as NotVerificated) prints nothing for that layer. The upper layer is
		/// always handled before the bottom one.
		/// </summary>
		public static void PrintCalcDataTxtDebug(Calculate.EvaluationData evaluationData, Project.Base projectData) {
			OutputManager.OutputManager.StartParagraph("Calculated Data");
			Calculate.NewStructure newStructure = (Calculate.NewStructure)evaluationData.newStructure;
			Calculate.ExistingStructure existingStructure = (Calculate.ExistingStructure)evaluationData.existingStructure;

			// One flag is shared by both layers: it records whether the current layer printed a
			// verification block.
			bool print = false;
			if(evaluationData.verificationTypeUpper.Equals(Calculate.VerificationType.Anchorage)) {
				PrintAnchorageVerification(newStructure.upperLayer.anchorageVerification, "Anchorage verification upper");
				print = true;
			} else if(evaluationData.verificationTypeUpper.Equals(Calculate.VerificationType.Splice)) {
				// A splice prints both the new and the existing structure's splice data, whereas
				// an anchorage involves only the new structure's values.
				PrintSpliceVerification(newStructure.upperLayer.spliceVerification, existingStructure.upperLayer.spliceVerification, "Splice verification upper");
				print = true;
			}

			if(print) {
				// Reset before the bottom layer; without it, a verified upper layer would also
				// make the bottom beta values print when the bottom is not verified.
				print = false;
				PrintBetaValues(newStructure.upperLayer.betaValues, existingStructure.upperLayer.betas, "Beta variables upper");
			}

			if(evaluationData.verificationTypeBottom.Equals(Calculate.VerificationType.Anchorage)) {
				PrintAnchorageVerification(newStructure.bottomLayer.anchorageVerification, "Anchorage verification bottom");
				print = true;
			} else if(evaluationData.verificationTypeBottom.Equals(Calculate.VerificationType.Splice)) {
				PrintSpliceVerification(newStructure.bottomLayer.spliceVerification, existingStructure.bottomLayer.spliceVerification, "Splice verification bottom");
				print = true;
			}

			if(print) {
				PrintBetaValues(newStructure.bottomLayer.betaValues, existingStructure.bottomLayer.betas, "Beta variables bottom");
			}

			// Gated only on the calculated object being non-null, unlike PrintResults, which also
			// requires shear reinforcement to be enabled in the project.
			if(newStructure.additionalShearVerification != null) {
				PrintAdditionalShearVerification(newStructure.additionalShearVerification);
			}
			OutputManager.OutputManager.EndParagraph(1);
        }

		private static void PrintAdditionalShearVerification(Calculate.AdditionalShearVerification additionalShearVerification) {
			OutputManager.OutputManager.StartParagraph("Shear Verification:");
			OutputManager.OutputManager.AddTxtMessage("Astot: " + additionalShearVerification.astot.ToString());
			OutputManager.OutputManager.AddTxtMessage("vrd: " + additionalShearVerification.vrd.ToString());
			OutputManager.OutputManager.AddTxtMessage("betavs: " + additionalShearVerification.betavs.ToString());
			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// Opens two paragraphs (the title and "Used coefficients") and closes both at the end with
		/// a count of 2. The "lbdmin" label prints the lbmin field.
		/// </summary>
		private static void PrintAnchorageVerification(Calculate.AnchorageVerification anchorageVerification, string title) {
			OutputManager.OutputManager.StartParagraph(title);
			OutputManager.OutputManager.AddTxtMessage("lbd: " + anchorageVerification.lbd.ToString());
			OutputManager.OutputManager.AddTxtMessage("lbdmin: " + anchorageVerification.lbmin.ToString());
			OutputManager.OutputManager.AddTxtMessage("linst: " + anchorageVerification.linst.ToString());

			OutputManager.OutputManager.StartParagraph("Used coefficients:");
			OutputManager.OutputManager.AddTxtMessage("Alpha1: " + anchorageVerification.alpha1.ToString());
			OutputManager.OutputManager.AddTxtMessage("Alpha2: " + anchorageVerification.alpha2.ToString());
			OutputManager.OutputManager.AddTxtMessage("Alpha3: " + anchorageVerification.alpha3.ToString());
			OutputManager.OutputManager.AddTxtMessage("Alpha4: " + anchorageVerification.alpha4.ToString());
			OutputManager.OutputManager.AddTxtMessage("Alpha5: " + anchorageVerification.alpha5.ToString());
			OutputManager.OutputManager.AddTxtMessage("k: " + anchorageVerification.k.ToString());
			OutputManager.OutputManager.AddTxtMessage("lambda: " + anchorageVerification.lambda.ToString());
			OutputManager.OutputManager.AddTxtMessage("as: " + anchorageVerification._as.ToString());
			OutputManager.OutputManager.AddTxtMessage("ast: " + anchorageVerification.ast.ToString());
			OutputManager.OutputManager.AddTxtMessage("astmin:" + anchorageVerification.astmin.ToString());
			OutputManager.OutputManager.AddTxtMessage("fbdd: " + anchorageVerification.fbdd.ToString());
			OutputManager.OutputManager.AddTxtMessage("sigmasd: " + anchorageVerification.sigmasd.ToString());
			OutputManager.OutputManager.AddTxtMessage("lbrqd: " + anchorageVerification.lbrqd.ToString());
			OutputManager.OutputManager.AddTxtMessage("fyd: " + anchorageVerification.fyd.ToString());
			OutputManager.OutputManager.AddTxtMessage("lbrqdfyd: " + anchorageVerification.lbrqdfyd.ToString());
			OutputManager.OutputManager.EndParagraph(2);
		}

		/// <summary>
		/// Prints the existing structure's splice values first, then the new structure's, both
		/// inside one titled paragraph; each half goes through the single-verification overload
		/// below.
		/// </summary>
		private static void PrintSpliceVerification(Calculate.SpliceVerification nsSpliceVerification, Calculate.SpliceVerification esSpliceVerification, string title) {
			OutputManager.OutputManager.StartParagraph(title);
			PrintSpliceVerification(esSpliceVerification, "Existing Structure");
			PrintSpliceVerification(nsSpliceVerification, "New Structure");
			OutputManager.OutputManager.EndParagraph(1);
		}

		/// <summary>
		/// Same nested two-paragraph layout as the anchorage block. Its coefficients list alpha6
		/// where the anchorage list has alpha4, and the "astmin" label prints the astminb field.
		/// </summary>
		private static void PrintSpliceVerification(Calculate.SpliceVerification spliceVerification, string title) {
			OutputManager.OutputManager.StartParagraph(title);
			OutputManager.OutputManager.AddTxtMessage("l0: " + spliceVerification.l0.ToString());
			OutputManager.OutputManager.AddTxtMessage("l0min: " + spliceVerification.l0min.ToString());
			OutputManager.OutputManager.AddTxtMessage("linst: " + spliceVerification.linst.ToString());
			OutputManager.OutputManager.AddTxtMessage("l0e: " + spliceVerification.l0e.ToString());
			OutputManager.OutputManager.AddTxtMessage("l0final: " + spliceVerification.l0final.ToString());
			OutputManager.OutputManager.AddTxtMessage("mindist: " + spliceVerification.mindist.ToString());

			OutputManager.OutputManager.StartParagraph("Used coefficients:");
			OutputManager.OutputManager.AddTxtMessage("Alpha1: " + spliceVerification.alpha1.ToString());
			OutputManager.OutputManager.AddTxtMessage("Alpha2: " + spliceVerification.alpha2.ToString());
			OutputManager.OutputManager.AddTxtMessage("Alpha3: " + spliceVerification.alpha3.ToString());
			OutputManager.OutputManager.AddTxtMessage("Alpha5: " + spliceVerification.alpha5.ToString());
			OutputManager.OutputManager.AddTxtMessage("Alpha6: " + spliceVerification.alpha6.ToString());
			OutputManager.OutputManager.AddTxtMessage("k: " + spliceVerification.k.ToString());
			OutputManager.OutputManager.AddTxtMessage("lambda: " + spliceVerification.lambda.ToString());
			OutputManager.OutputManager.AddTxtMessage("as: " + spliceVerification._as.ToString());
			OutputManager.OutputManager.AddTxtMessage("ast: " + spliceVerification.ast.ToString());
			OutputManager.OutputManager.AddTxtMessage("astmin:" + spliceVerification.astminb.ToString());
			OutputManager.OutputManager.AddTxtMessage("fbdd: " + spliceVerification.fbdd.ToString());
			OutputManager.OutputManager.AddTxtMessage("sigmasd: " + spliceVerification.sigmasd.ToString());
			OutputManager.OutputManager.AddTxtMessage("lbrqd: " + spliceVerification.lbrqd.ToString());
			OutputManager.OutputManager.AddTxtMessage("fyd: " + spliceVerification.fyd.ToString());
			OutputManager.OutputManager.AddTxtMessage("lbrqdfyd: " + spliceVerification.lbrqdfyd.ToString());
			OutputManager.OutputManager.EndParagraph(2);
		}

		/// <summary>
		/// Values are rounded to two decimals, so 0.456 prints as 0.46. The existing structure's
		/// betas is always printed. The new-structure section stays empty when nsBetaValues is
		/// null, since the calculation may leave that object unset.
		/// </summary>
		private static void PrintBetaValues(Calculate.BetaValues nsBetaValues, double esBetas, string title) {
			try {
				OutputManager.OutputManager.StartParagraph(title);
				OutputManager.OutputManager.StartParagraph("Existing structure:");
				OutputManager.OutputManager.AddTxtMessage("betas: " + Math.Round(esBetas, 2));
				OutputManager.OutputManager.EndParagraph(1);

				OutputManager.OutputManager.StartParagraph("New structure:");
				if(nsBetaValues != null) {
					OutputManager.OutputManager.AddTxtMessage("betas: " + Math.Round(nsBetaValues.betas, 2));
					OutputManager.OutputManager.AddTxtMessage("betalinst: " + Math.Round(nsBetaValues.betalinst, 2));
				}
				OutputManager.OutputManager.EndParagraph(1);
				OutputManager.OutputManager.EndParagraph(1);
			} catch(Exception) {
				OutputManager.OutputManager.EndParagraph(2);
			}
		}

		/// <summary>
		/// Builds the user-facing summary as Data-level messages rather than txt debug paragraphs.
		/// The order is: shear betavs, bottom layer, then upper layer, then one shared label key if
		/// any layer was verified, then the existing structure's betas for splice layers, then
		/// another shared label key if any splice occurred. Each value group is printed before its
		/// label line, not after it.
		/// </summary>
		public static void PrintResults(Calculate.EvaluationData evaluationData, Project.Base projectData) {
			Calculate.NewStructure newStructure = (Calculate.NewStructure)evaluationData.newStructure;
			Calculate.ExistingStructure existingStructure = (Calculate.ExistingStructure)evaluationData.existingStructure;

				// Both checks must pass: a calculated shear result alone is not shown unless shear
				// reinforcement is enabled in the project. The value is rounded to one decimal and
				// printed with a "%" sign but not scaled.
				if(newStructure.additionalShearVerification != null && projectData.newStructure.shearReinforcement.enabled) {
					OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, "\tβᵥₛ : " + Math.Round(newStructure.additionalShearVerification.betavs, 1) + "%");
				}

				// The bottom layer is printed before the upper one, and each is printed only when
				// it has a verification type other than NotVerificated.
				if(!evaluationData.verificationTypeBottom.Equals(Calculate.VerificationType.NotVerificated)) {
					PrintNSLayerData(evaluationData.verificationTypeBottom, newStructure.bottomLayer, projectData.newStructure.bottom.installationLengthActive, Helper.Helper.getWords("983"));
				}

				if(!evaluationData.verificationTypeUpper.Equals(Calculate.VerificationType.NotVerificated)) {
					PrintNSLayerData(evaluationData.verificationTypeUpper, newStructure.upperLayer, projectData.newStructure.upper.installationLengthActive, Helper.Helper.getWords("982"));
				}


				// This label is emitted once when either layer was verified, not once per layer.
				if(!evaluationData.verificationTypeUpper.Equals(Calculate.VerificationType.NotVerificated) || !evaluationData.verificationTypeBottom.Equals(Calculate.VerificationType.NotVerificated)) {
					OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, Helper.Helper.getWords("0928"));
				}

				// Only splice layers show the existing structure's betas; each is followed by the
				// same layer label key used for that layer's new-structure values above.
				if(evaluationData.verificationTypeBottom.Equals(Calculate.VerificationType.Splice)) {
					OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, "\t\tβₐₛ : " + Math.Round(existingStructure.bottomLayer.betas, 1) + "%");
					OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, "\t" + Helper.Helper.getWords("983"));
                }

				if(evaluationData.verificationTypeUpper.Equals(Calculate.VerificationType.Splice)) {
					OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, "\t\tβₐₛ : " + Math.Round(existingStructure.upperLayer.betas, 1) + "%");
					OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, "\t" + Helper.Helper.getWords("982"));
                }


				// Emitted once when at least one layer used a splice.
				if(evaluationData.verificationTypeUpper.Equals(Calculate.VerificationType.Splice) || evaluationData.verificationTypeBottom.Equals(Calculate.VerificationType.Splice)) {
					OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, Helper.Helper.getWords("0927"));
				}
		}

		/// <summary>
		/// Callers must not pass NotVerificated, because any type other than Splice is read as an
		/// anchorage and dereferences anchorageVerification. PrintResults filters that type out
		/// before calling.
		/// </summary>
		private static void PrintNSLayerData(Calculate.VerificationType verificationType, Calculate.NSLayer nsLayer, bool userLinst, string title) {
			double linst = verificationType.Equals(Calculate.VerificationType.Splice) ? nsLayer.spliceVerification.linst : nsLayer.anchorageVerification.linst;
			// Math.Round with 0 digits rounds half to even, so 1234.5 prints as 1234 mm and 1235.5
			// as 1236 mm.
			OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, "\t\tLᵢₙₛₜ : " + Math.Round(linst, 0) + " mm");
			if(nsLayer.betaValues != null) {
				OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, "\t\tβₐₛ : " + Math.Round(nsLayer.betaValues.betas, 1) + "%");
            }
			// betalinst is shown only when the project flags a user-set installation length for
			// this layer and the calculation produced beta values.
			if(userLinst && nsLayer.betaValues != null) {
				OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, "\t\tβₗᵢₙₛₜ : " + Math.Round(nsLayer.betaValues.betalinst, 1) + "%");
            }
			// The layer label comes last, after the values it refers to, matching the order used
			// elsewhere in PrintResults.
			OutputManager.OutputManager.AddMessage(OutputManager.Level.Data, "\t" + title);
		}
	}
}
