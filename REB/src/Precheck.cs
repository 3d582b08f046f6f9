/*
 * Validates the project input before and after evaluation, posting each problem to OutputManager
 * as a localized message instead of throwing. StartSoftPrecheck only adds info messages.
 * StartGeometryPrechecks runs the geometry, spacing, bar count, cover and temperature checks in a
 * fixed order, and StartEvaluationPrechecks compares bar heights produced by the evaluation. Both
 * entry points report success only when OutputManager returns no error-level messages, so the
 * private checks just add errors and leave the decision to the caller. Most checks look only at
 * layers and bar groups flagged active.
 */
using OutputManager;
using REB.Calculate;
using REB.Project;
using System;
using System.Linq;

namespace REB
{
    /// <summary>
    /// This class execute all prechecks related to the input data
    /// </summary>
    public static class Precheck
    {
        #region Evaluation prechecks

        /// <summary>
        /// Needs evaluationData already filled by the evaluation step, since it reads bar
        /// coordinates and verification types from it. The result is true only when the list of
        /// error-level messages returned by OutputManager is empty.
        /// </summary>
        public static bool StartEvaluationPrechecks(REB.Project.Base projectData, Calculate.EvaluationData evaluationData)
        {
            OutputManager.OutputManager.AddMessage(OutputManager.Level.debug, "Starting evaluation prechecks...");

            CheckVerticalDistanceBetweenOverlappingBars(projectData, evaluationData);

            OutputManager.OutputManager.AddMessage(OutputManager.Level.debug, "Evaluation precheck finished ");

            return OutputManager.OutputManager.GetAllOfLevel(OutputManager.Level.error, false).Count == 0;

        }

        /// <summary>
        /// Runs the layer-level check for the upper and bottom sides independently, and only for a
        /// side whose verification type is ARTICOLOSETTE. Bar heights come from the evaluated
        /// structures, while diameters come from the project input.
        /// </summary>
        private static void CheckVerticalDistanceBetweenOverlappingBars(Base projectData, EvaluationData evaluationData)
        {
            // Both casts assume the evaluation stored these concrete structure types in
            // evaluationData.
            REB.Calculate.NewStructure newStruct = (REB.Calculate.NewStructure)evaluationData.newStructure;
            REB.Calculate.ExistingStructure existingStruct = (REB.Calculate.ExistingStructure)evaluationData.existingStructure;

            if (evaluationData.verificationTypeUpper.Equals(Calculate.VerificationType.ARTICOLOSETTE))
            {
                CheckVerticalDistanceBetweenOverlappingBars(
                    newStruct.upperLayer,
                    existingStruct.upperLayer,
                    projectData.newStructure.upper.longitudinal.diameter,
                    projectData.existingStructure.upper.longitudinal.diameter);
            }
            if (evaluationData.verificationTypeBottom.Equals(Calculate.VerificationType.ARTICOLOSETTE))
            {
                CheckVerticalDistanceBetweenOverlappingBars(
                    newStruct.bottomLayer,
                    existingStruct.bottomLayer,
                    projectData.newStructure.bottom.longitudinal.diameter,
                    projectData.existingStructure.bottom.longitudinal.diameter);
            }
        }

        /// <summary>
        /// Compares only the first bar of each layer, so both layers must hold at least one bar.
        /// The vertical distance from the new bar up to the existing bar, less half of each
        /// diameter, must not exceed five times the sum of the diameters. Example: d1 = 16 and d2 =
        /// 20 give del = 180; with new Z 100 and existing Z 300 the gap is 300 - 100 - 8 - 10 = 182
        /// &gt; 180, so an error is posted.
        /// </summary>
        private static void CheckVerticalDistanceBetweenOverlappingBars(NSLayer nsLayer, ESLayer esLayer, double d1, double d2)
        {
            var n = nsLayer.longitudinal.rebars.Select(i => i.coordinates.Z).ToArray();
            var n2 = esLayer.longitudinal.rebars.Select(i => i.coordinates.Z).ToArray();

            double del = 5 * (d1 + d2);

            // The difference is signed, so an existing bar lying below the new one gives a
            // negative gap and never raises the error.
            if (n2[0] - n[0] - (d1 / 2) - (d2 / 2) > del)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1041"));
                return;
            }
        }

        #endregion Evaluation prechecks

        #region Geometry prechecks

        /// <summary>
        /// Do soft checks
        /// </summary>
        /// <param name="projectData"></param>
        public static void StartSoftPrecheck(REB.Project.Base projectData)
        {

            // Soft checks add only info-level messages, so they do not change the outcome of the
            // later prechecks, which count errors.
            if (!projectData.existingStructure.verificationRequired)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.info, Helper.Helper.getWords("1042"));
            }
            // Any nonzero shear force, positive or negative, triggers the notice.
            if (projectData.loads.shearForce != 0)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.info, Helper.Helper.getWords("1043"));
            }
        }

        /// <summary>
        /// Start all the geometry prechecks
        /// </summary>
        /// <param name="projectData"></param>
        /// <returns>True if no errors</returns>
        public static bool StartGeometryPrechecks(REB.Project.Base projectData)
        {
            // Checks do not stop at the first error, except inside TopConcreteCover, so a single
            // run can report several geometry problems at once.
            OutputManager.OutputManager.AddMessage(OutputManager.Level.debug, "Starting geometry prechecks...");

            // A rebar type without a name counts as not selected; the existing and new structures
            // are checked separately.
            if (projectData.existingStructure.rebarType.name == null)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1129"));
            }

            if (projectData.newStructure.rebarType.name == null)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1130"));
            }

            // The new section, shifted by the absolute displacement, must stay inside the existing
            // one on both axes. For INCAMICIATURA and PLATFORMA the existing length bounds the new
            // thickness direction; otherwise the existing thickness does. Example: a new width of
            // 300 with a y displacement of -50 reaches 150 + 50 = 200 from the centre, which
            // exceeds an existing half-width of 190 and raises the error.
            if (projectData.applicationType.Equals(Project.ApplicationType.INCAMICIATURA) || projectData.applicationType.Equals(Project.ApplicationType.PLATFORMA))
            {
                if (projectData.newStructure.dimensions.width / 2 + Math.Abs(projectData.newStructure.displacement.yDirection) > projectData.existingStructure.dimensions.width / 2
                    || projectData.newStructure.dimensions.thickness / 2 + Math.Abs(projectData.newStructure.displacement.zDirection) > projectData.existingStructure.dimensions.length / 2)
                {
                    OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1044"));
                }
            }
            else if (projectData.newStructure.dimensions.width / 2 + Math.Abs(projectData.newStructure.displacement.yDirection) > projectData.existingStructure.dimensions.width / 2
                || projectData.newStructure.dimensions.thickness / 2 + Math.Abs(projectData.newStructure.displacement.zDirection) > projectData.existingStructure.dimensions.thickness / 2)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1044"));
            }

            // For SOLETTA the new width must also fit within the support width, with a separate
            // message for each direction of y displacement. A displacement of zero skips both
            // branches.
            if (projectData.applicationType.Equals(Project.ApplicationType.SOLETTA))
            {
                if (projectData.newStructure.displacement.yDirection < 0 && projectData.newStructure.dimensions.width / 2 + Math.Abs(projectData.newStructure.displacement.yDirection) > projectData.existingStructure.dimensions.supportWidth / 2)
                {
                    OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1045"));
                }
                else if (projectData.newStructure.displacement.yDirection > 0 && projectData.newStructure.dimensions.width / 2 + projectData.newStructure.displacement.yDirection > projectData.existingStructure.dimensions.supportWidth / 2)
                {
                    OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1046"));
                }


            }

            // These helpers only add messages and never stop the flow, so this order only sets the
            // order in which messages appear.
            SpacingPrecheck(projectData);
            RebarsPrecheck(projectData);

            // At least one of the new structure's two layers must be active.
            if (!projectData.newStructure.upper.active && !projectData.newStructure.bottom.active)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1047"));
            }

            MinimumConcreteCoverCheck(projectData);
            TopConcreteCover(projectData);

            // An error is raised if either the short-term or the long-term temperature of the
            // existing structure exceeds the selected product's matching anchor limit.
            if (projectData.existingStructure.temp.shortTerm > projectData.selectedProduct.anchorTempShortTerm ||
                projectData.existingStructure.temp.longTerm > projectData.selectedProduct.anchorTempLongTerm)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1048"));
            }

            OutputManager.OutputManager.AddMessage(OutputManager.Level.debug, "Geometry precheck finished");

            return OutputManager.OutputManager.GetAllOfLevel(OutputManager.Level.error, false).Count == 0;
        }

        /// <summary>
        /// Check rebars spacing
        /// </summary>
        /// <param name="projectData"></param>
        private static void SpacingPrecheck(REB.Project.Base projectData)
        {
            // For each existing layer, the transverse bars are checked only when the longitudinal
            // bars pass. One layer therefore yields at most one spacing message.
            REB.Project.ExistingStructure existing = projectData.existingStructure;
            // Only active layers and bar groups are checked: spacing below 20 or below twice the
            // diameter is an error.
            if (existing.upper.active && existing.upper.longitudinal.active && (existing.upper.longitudinal.ss < 20
                || existing.upper.longitudinal.ss < existing.upper.longitudinal.diameter * 2))
            {
                // The message joins a word specific to the bar group with a shared suffix.
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1050") + " " + Helper.Helper.getWords("1049"));
            }
            else if (existing.upper.active && existing.upper.transverse.active && (existing.upper.transverse.ss < 20
                || existing.upper.transverse.ss < existing.upper.transverse.diameter * 2))
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1051") + " " + Helper.Helper.getWords("1049"));
            }
            // The bottom layer follows the same rule, independently of the result for the upper
            // one.
            if (existing.bottom.active && existing.bottom.longitudinal.active && (existing.bottom.longitudinal.ss < 20
                || existing.bottom.longitudinal.ss < existing.bottom.longitudinal.diameter * 2))
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1052") + " " + Helper.Helper.getWords("1049"));
            }
            else if (existing.bottom.active && existing.bottom.transverse.active && (existing.bottom.transverse.ss < 20
                || existing.bottom.transverse.ss < existing.bottom.transverse.diameter * 2))
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1053") + " " + Helper.Helper.getWords("1049"));
            }

            // When both existing longitudinal layers are active, the depth left between the two
            // covers must be at least twice the larger diameter. Example: a thickness of 200 with
            // covers of 30 each leaves 140, which is enough for diameters up to 70.
            if (existing.bottom.active && existing.bottom.longitudinal.active && existing.upper.active && existing.upper.longitudinal.active)
            {
                double diam = Math.Max(existing.upper.longitudinal.diameter, existing.bottom.longitudinal.diameter);
                // Uses the same axis choice as the geometry check: length for INCAMICIATURA and
                // PLATFORMA, thickness otherwise.
                double depth = projectData.applicationType.Equals(Project.ApplicationType.INCAMICIATURA) || projectData.applicationType.Equals(Project.ApplicationType.PLATFORMA)
                    ? projectData.existingStructure.dimensions.length
                    : projectData.existingStructure.dimensions.thickness;
                if (depth - existing.upper.longitudinal.ConcreteCover - existing.bottom.longitudinal.ConcreteCover < 2 * diam)
                {
                    OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1139") + " " + Helper.Helper.getWords("1140"));
                }
            }

            REB.Project.NewStructure nw = projectData.newStructure;
            // Minimum clear gap for new bars: twice the diameter with drillingAID, four times
            // without, capped at 40. Example: a diameter of 12 without aid gives min(40, 48) = 40,
            // so a spacing of 50 leaves a gap of 38 and fails.
            double space = Math.Min(40, (nw.drillingMethod.drillingAID ? 2 : 4) * nw.upper.longitudinal.diameter);
            // Unlike the existing structure, the new bars are tested on the clear gap, spacing
            // minus diameter, while still keeping the floor of 20 on the spacing itself.
            if (nw.upper.active && nw.upper.longitudinal.active && (nw.upper.longitudinal.ss < 20
                || nw.upper.longitudinal.ss - nw.upper.longitudinal.diameter < space))
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1054") + " " + Helper.Helper.getWords("1049"));
            }

            // Recomputed from the bottom diameter, because the same variable is reused for each
            // check.
            space = Math.Min(40, (nw.drillingMethod.drillingAID ? 2 : 4) * nw.bottom.longitudinal.diameter);
            if (nw.bottom.active && nw.bottom.longitudinal.active && (nw.bottom.longitudinal.ss < 20
                || nw.bottom.longitudinal.ss - nw.bottom.longitudinal.diameter < space))
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1055") + " " + Helper.Helper.getWords("1049"));
            }

            // With both new longitudinal layers active, the thickness left after both covers and
            // the larger diameter must reach the same drilling-based gap.
            if (nw.bottom.active && nw.bottom.longitudinal.active && nw.upper.active && nw.upper.longitudinal.active)
            {
                double DIAM = Math.Max(nw.upper.longitudinal.diameter, nw.bottom.longitudinal.diameter);

                space = Math.Min(40, (nw.drillingMethod.drillingAID ? 2 : 4) * DIAM);
                // Example: thickness 150, covers of 40 and 40, and diameters of 12 and 16 give 150
                // - 80 - 16 = 54 against min(40, 64) = 40 without aid, so the check passes.
                if (projectData.newStructure.dimensions.thickness - nw.upper.longitudinal.ConcreteCover - nw.bottom.longitudinal.ConcreteCover - DIAM < space)
                {
                    OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1138") + " " + Helper.Helper.getWords("1140"));
                }
            }
        }

        /// <summary>
        /// Check rebars number
        /// </summary>
        /// <param name="projectData"></param>
        private static void RebarsPrecheck(REB.Project.Base projectData)
        {
            // Every active bar group needs at least two bars. For the existing structure, a
            // layer's transverse group is checked only when its longitudinal group passes. For the
            // new structure, only longitudinal groups are checked.
            REB.Project.ExistingStructure existing = projectData.existingStructure;
            if (existing.upper.active && existing.upper.longitudinal.active && existing.upper.longitudinal.n < 2)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1056"));
            }
            else if (existing.upper.active && existing.upper.transverse.active && existing.upper.transverse.n < 2)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1057"));
            }
            if (existing.bottom.active && existing.bottom.longitudinal.active && existing.bottom.longitudinal.n < 2)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1058"));
            }
            else if (existing.bottom.active && existing.bottom.transverse.active && existing.bottom.transverse.n < 2)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1059"));
            }

            REB.Project.NewStructure nw = projectData.newStructure;
            if (nw.upper.active && nw.upper.longitudinal.active && nw.upper.longitudinal.n < 2)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1060"));
            }
            if (nw.bottom.active && nw.bottom.longitudinal.active && nw.bottom.longitudinal.n < 2)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1061"));
            }
        }

        /// <summary>
        /// Minimum concrete cover = 10 mm or bar diameter
        /// </summary>
        /// <param name="projectData"></param>
        private static void MinimumConcreteCoverCheck(REB.Project.Base projectData)
        {
            #region existing

            // Walks the four bar groups of each structure, skipping inactive layers and groups.
            // The flags passed in only select the words used in the error message.
            REB.Project.ExistingStructure existing = projectData.existingStructure;
            if (existing.upper.active)
            {
                if (existing.upper.longitudinal.active)
                {
                    CheckReinforcementConcreteCover(existing.upper.longitudinal, true, true, true);
                }
                if (existing.upper.transverse.active)
                {
                    CheckReinforcementConcreteCover(existing.upper.transverse, true, true, false);
                }
            }
            if (existing.bottom.active)
            {
                if (existing.bottom.longitudinal.active)
                {
                    CheckReinforcementConcreteCover(existing.bottom.longitudinal, true, false, true);
                }
                if (existing.bottom.transverse.active)
                {
                    CheckReinforcementConcreteCover(existing.bottom.transverse, true, false, false);
                }
            }

            #endregion existing

            #region new structure

            REB.Project.NewStructure nw = projectData.newStructure;
            if (nw.upper.active)
            {
                if (nw.upper.longitudinal.active)
                {
                    CheckReinforcementConcreteCover(nw.upper.longitudinal, false, true, true);
                }
                if (nw.upper.transverse.active)
                {
                    CheckReinforcementConcreteCover(nw.upper.transverse, false, true, false);
                }
            }
            if (nw.bottom.active)
            {
                if (nw.bottom.longitudinal.active)
                {
                    CheckReinforcementConcreteCover(nw.bottom.longitudinal, false, false, true);
                }
                if (nw.bottom.transverse.active)
                {
                    CheckReinforcementConcreteCover(nw.bottom.transverse, false, false, false);
                }
            }

            #endregion new structure
        }

        /// <summary>
        /// Minimum concrete cover = 10 mm or bar diameter
        /// </summary>
        /// <param name="reinforcementData"></param>
        /// <param name="isExisting"></param>
        /// <param name="isUpper"></param>
        /// <param name="isLongitudinal"></param>
        private static void CheckReinforcementConcreteCover(REB.Project.ReinforcementData reinforcementData, bool isExisting, bool isUpper, bool isLongitudinal)
        {

            // The smaller of the side cover and the main cover must reach the bar diameter, with a
            // threshold never below 10. Example: diameter 8, main cover 25 and side cover 9 give
            // cc = 9 against a threshold of 10, so the error is raised.
            double cc = Math.Min(reinforcementData.sideConcreteCover, reinforcementData.ConcreteCover);

            double diam = Math.Max(reinforcementData.diameter, 10);
            if (cc < diam)
            {
                // The three flags pick localized words for structure, side and bar direction,
                // which are joined in front of the shared message.
                string _existing = isExisting ? Helper.Helper.getWords("0927") : Helper.Helper.getWords("0928");
                string _loc = isUpper ? Helper.Helper.getWords("982") : Helper.Helper.getWords("983");
                string _type = isLongitudinal ? Helper.Helper.getWords("939") : Helper.Helper.getWords("985");
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, _existing + " - " + _loc + " " + _type + ": " + Helper.Helper.getWords("1062"));
            }
        }


        /// <summary>
        /// Check the existing structure concrete cover
        /// </summary>
        /// <param name="projectData"></param>
        private static void TopConcreteCover(REB.Project.Base projectData)
        {
            // Each active longitudinal layer's cover must not exceed half the section depth minus
            // its diameter. The method returns after the first failure, so it posts at most one
            // message, and it checks the new structure before the existing one.
            REB.Project.NewStructure nw = projectData.newStructure;
            if (nw.upper.active && nw.upper.longitudinal.active && nw.upper.longitudinal.ConcreteCover > nw.dimensions.thickness / 2 - nw.upper.longitudinal.diameter)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1063"));
                return;
            }
            // Example: a new thickness of 200 and a bottom diameter of 16 allow a cover of up to
            // 100 - 16 = 84.
            if (nw.bottom.active && nw.bottom.longitudinal.active && nw.bottom.longitudinal.ConcreteCover > nw.dimensions.thickness / 2 - nw.bottom.longitudinal.diameter)
            {
                OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1063"));
                return;
            }

            REB.Project.ExistingStructure existing = projectData.existingStructure;
            // For jacketing and platforms the existing section's length takes the place of its
            // thickness, matching the geometry check above.
            if (!(projectData.applicationType.Equals(Project.ApplicationType.INCAMICIATURA) || projectData.applicationType.Equals(Project.ApplicationType.PLATFORMA)))
            {
                if (existing.upper.active && existing.upper.longitudinal.active && existing.upper.longitudinal.ConcreteCover > existing.dimensions.thickness / 2 - existing.upper.longitudinal.diameter)
                {
                    OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1063"));
                    return;
                }
                if (existing.bottom.active && existing.bottom.longitudinal.active && existing.bottom.longitudinal.ConcreteCover > existing.dimensions.thickness / 2 - existing.bottom.longitudinal.diameter)
                {
                    OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1063"));
                    return;
                }
            }
            else
            {
                if (existing.upper.active && existing.upper.longitudinal.active && existing.upper.longitudinal.ConcreteCover > existing.dimensions.length / 2 - existing.upper.longitudinal.diameter)
                {
                    OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1063"));
                    return;
                }
                if (existing.bottom.active && existing.bottom.longitudinal.active && existing.bottom.longitudinal.ConcreteCover > existing.dimensions.length / 2 - existing.bottom.longitudinal.diameter)
                {
                    OutputManager.OutputManager.AddMessage(OutputManager.Level.error, Helper.Helper.getWords("1063"));
                    return;
                }
            }
        }
        #endregion Geometry prechecks
    }
}
