/*
 * Prepares everything a PDF report needs about an anchor calculation, and draws sketches of the
 * edge cases. The full constructor wraps the family, anchor, project, layout and calculation
 * inputs into PdfAnchor, PdfCalcVariables, PdfResultData, PdfProjectData and PdfInputData, and
 * derives a minimum stud length. It then calls PolishData, which rounds coordinates, divides
 * forces by 1000, caps utilisation values at 999 and makes anchor ids one-based, and it picks
 * condition-dependent texts through Helper.Helper.getWords. SetTranslationsInPdf fills the fixed
 * labels and CreateImages writes one JPEG per edge case. Both are public and run only when a
 * caller invokes them after construction. The drawing helpers share bounds, maxEdge, pen and size
 * fields, so they must run in the order DrawEdge uses.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using TORNEVAN.Calculate;
using TORNEVAN.Data;
using TORNEVAN.Project;
using Helper;

#endregion

namespace TORNEVAN.Pdf
{

    /// <summary>
    /// Mutable holder whose sections are public fields, and most methods rewrite those sections in
    /// place. The parameterless constructor leaves every section field null, so PolishData,
    /// SetTranslationsInPdf and CreateImages need an instance built with the full constructor or
    /// fields set by the caller. PolishData is public and not idempotent: a second call divides the
    /// forces by 1000 again and shifts the anchor ids again.
    /// </summary>
    public class Pdf
    {
        #region contructor

        // ReSharper disable once MemberCanBePrivate.Global
        public Pdf()
        {

        }

        #endregion contructor

        /// <summary>
        /// Steps run in a fixed order: wrap the inputs, compute the minimum stud length, call
        /// PolishData, then set the conditional texts. decisiveCombo and allResults go only into
        /// PdfInputData. decisiveCombinationResult is used only to choose the approval text.
        /// isDebug is passed on to PdfInfo.
        /// </summary>
        public Pdf(Family inputFamily, Anchor inputAnchor, Base inputProject, Layout inputLayout, TORNEVAN.Calculate.Calculate inputCalcData, bool isDebug, int decisiveCombinationResult, int decisiveCombo, Dictionary<int, double> allResults)
        {
            anchorData = new PdfAnchor(inputFamily,
                inputAnchor,
                inputCalcData);
            calcVariables = new PdfCalcVariables(inputCalcData);
            resultData = new PdfResultData(inputCalcData.finalData);
            projectData = new PdfProjectData(inputProject, inputLayout);
            inputData = new PdfInputData(inputProject, allResults, decisiveCombo);
            // The value comes from the result section, so the project section can print it next to
            // the other project data.
            projectData.alphasus = resultData.alphasusCalc;

            // Adds hefcalc, the fixture thickness tfix, the nut height and 3, working in decimal
            // and converting back to double. Example: hefcalc 80, tfix 15 and nut height 8 give
            // 106 before the lever-arm and rounding steps below.
            projectData.minimumStudLenght = (double)((decimal)inputFamily.Anchor.hefcalc + inputProject.Anchorplate.tfix + inputAnchor.NutHeight + 3);
            
            // The lever-arm distance adds to the length only when the input data reports a lever
            // arm.
            if (inputData.LeverArm)
            {
                projectData.minimumStudLenght += inputProject.Leverarm.Distance;
            }

            // Rounds up to the next multiple of 5. 106 / 5 = 21.2, the ceiling is 22, and 22 * 5 =
            // 110. A value that is already a multiple, such as 110, stays unchanged.
            projectData.minimumStudLenght = Math.Ceiling(projectData.minimumStudLenght / 5) * 5;

            // Starts with no text in any label. The conditional step below fills some of them, and
            // the fixed labels are filled only by SetTranslationsInPdf.
            pdfWords = new PdfTranslations();
            pdfInfo = new PdfInfo(inputProject, isDebug);


            // PolishData works on the whole edge-case list, including cases without shear failure
            // bodies. Those cases are dropped only inside the next call.
            PolishData();
            SetConditionalTranslationsInPdf(inputFamily.Divation, inputProject, inputCalcData, decisiveCombinationResult);
        }

        /// <summary>
        /// Moves a case that has shear failure bodies to the front when the first case has none.
        /// The loop swaps once, with the first such case it finds, and then stops. Example: [empty,
        /// empty, A, B] becomes [A, empty, empty, B]. When the first case is already non-empty, or
        /// every case is empty, nothing moves.
        /// </summary>
        private void OrderEdgeCaseList()
        {
            if (resultData.edgeCaseList.Count > 0)
            {
                for (int i = 0; i < resultData.edgeCaseList.Count; i++)
                {
                    if (resultData.edgeCaseList[0].shearFailBodyList.Count == 0 && resultData.edgeCaseList[i].shearFailBodyList.Count != 0)
                    {
                        ConcreteEdgeCase tmpedgeCase = resultData.edgeCaseList[0];
                        resultData.edgeCaseList[0] = resultData.edgeCaseList[i];
                        resultData.edgeCaseList[i] = tmpedgeCase;
                        break;
                    }
                }
            }
        }

        #region data

        /// <summary>
        /// The constructor creates these sections, and later calls change their contents in place:
        /// PolishData rescales values, and SetConditionalTranslationsInPdf replaces the concrete
        /// class string and removes edge cases.
        /// </summary>
        public PdfAnchor anchorData;
        public PdfCalcVariables calcVariables;
        public PdfResultData resultData;
        public PdfProjectData projectData;
        public PdfInputData inputData;
        /// <summary>
        /// Holds every translated label. The constructor's conditional step fills part of it and
        /// SetTranslationsInPdf fills the rest.
        /// </summary>
        public PdfTranslations pdfWords;
        public PdfInfo pdfInfo;

        #endregion data
        #region metods

        /// <summary>
        /// Turns raw calculation values into display values, in place. Coordinates are rounded to
        /// one decimal, forces and resistances are divided by 1000, utilisation (beta) values above
        /// 999 are capped at 999, and zero-based anchor ids become one-based. The method changes
        /// the lists it reads, so calling it twice scales and shifts everything twice.
        /// </summary>
        public void PolishData()
        {
            // k1 is kept to two decimals, for example 1.2345 becomes 1.23.
            calcVariables.k1 = Math.Round(calcVariables.k1, 2);

            // Rounding to one decimal, for example 152.347 becomes 152.3. The drawing methods
            // later read these rounded positions and corners.
            for (int i = 0; i < projectData.anchorPositions.Count; i++)
            {
                projectData.anchorPositions[i].X = Math.Round(projectData.anchorPositions[i].X, 1);
                projectData.anchorPositions[i].Y = Math.Round(projectData.anchorPositions[i].Y, 1);
            }
            for (int i = 0; i < projectData.plateCorners.Count; i++)
            {
                projectData.plateCorners[i].X = Math.Round(projectData.plateCorners[i].X, 1);
                projectData.plateCorners[i].Y = Math.Round(projectData.plateCorners[i].Y, 1);
            }

            // The count of tensionLoadOnAnchor also indexes tensionForceOnAnchor, so that list
            // must be at least as long. Each value is divided by 1000, for example 12500 becomes
            // 12.5.
            for (int i = 0; i < resultData.tensionLoadOnAnchor.Count; i++)
            {
                resultData.tensionLoadOnAnchor[i] = resultData.tensionLoadOnAnchor[i] / 1000;
                resultData.tensionForceOnAnchor[i] = resultData.tensionForceOnAnchor[i] / 1000;
            }
            // Group totals get the same 1/1000 scaling as the per-anchor values, so the totals and
            // the rows match.
            resultData.ngsdtot = resultData.ngsdtot / 1000;
            resultData.ngsd2tot = resultData.ngsd2tot / 1000;

            // Per-anchor shear and its X and Y parts are scaled separately, because each is its
            // own list.
            for (int i = 0; i < resultData.ShearOnAnchor.Count; i++)
            {
                resultData.ShearOnAnchor[i] = resultData.ShearOnAnchor[i] / 1000;
            }
            for (int i = 0; i < resultData.ShearLoadX.Count; i++)
            {
                resultData.ShearLoadX[i] = resultData.ShearLoadX[i] / 1000;
            }
            for (int i = 0; i < resultData.ShearLoadY.Count; i++)
            {
                resultData.ShearLoadY[i] = resultData.ShearLoadY[i] / 1000;
            }
            resultData.vgsdtot = resultData.vgsdtot / 1000;
            // Caps each utilisation value at 999, for example 1250.3 becomes 999. Values of 999 or
            // less, negative values and NaN pass unchanged, because NaN > 999 is false. The loops
            // below repeat this cap for each list of values.
            for (int i = 0; i < resultData.totalCombined.betaCombined.Count; i++)
            {
                if (resultData.totalCombined.betaCombined[i] >999)
                {
                    resultData.totalCombined.betaCombined[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betaCombinedMax.Count; i++)
            {
                if (resultData.totalCombined.betaCombinedMax[i] > 999)
                {
                    resultData.totalCombined.betaCombinedMax[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betaCombinedSteel.Count; i++)
            {
                if (resultData.totalCombined.betaCombinedSteel[i] > 999)
                {
                    resultData.totalCombined.betaCombinedSteel[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betaShearMax.Count; i++)
            {
                if (resultData.totalCombined.betaShearMax[i] > 999)
                {
                    resultData.totalCombined.betaShearMax[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betaShearSteelMax.Count; i++)
            {
                if (resultData.totalCombined.betaShearSteelMax[i] > 999)
                {
                    resultData.totalCombined.betaShearSteelMax[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betaTensionMax.Count; i++)
            {
                if (resultData.totalCombined.betaTensionMax[i] > 999)
                {
                    resultData.totalCombined.betaTensionMax[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betaTensionSteelMax.Count; i++)
            {
                if (resultData.totalCombined.betaTensionSteelMax[i] > 999)
                {
                    resultData.totalCombined.betaTensionSteelMax[i] = 999;
                }
            }
            // The same cap applied to the per-anchor values for each failure mode.
            for (int i = 0; i < resultData.totalCombined.betasOnSingleAnchors.betanccone.Count; i++)
            {
                if (resultData.totalCombined.betasOnSingleAnchors.betanccone[i] > 999)
                {
                    resultData.totalCombined.betasOnSingleAnchors.betanccone[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betasOnSingleAnchors.betancombined.Count; i++)
            {
                if (resultData.totalCombined.betasOnSingleAnchors.betancombined[i] > 999)
                {
                    resultData.totalCombined.betasOnSingleAnchors.betancombined[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betasOnSingleAnchors.betanpullout.Count; i++)
            {
                if (resultData.totalCombined.betasOnSingleAnchors.betanpullout[i] > 999)
                {
                    resultData.totalCombined.betasOnSingleAnchors.betanpullout[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betasOnSingleAnchors.betansplit.Count; i++)
            {
                if (resultData.totalCombined.betasOnSingleAnchors.betansplit[i] > 999)
                {
                    resultData.totalCombined.betasOnSingleAnchors.betansplit[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betasOnSingleAnchors.betansteel.Count; i++)
            {
                if (resultData.totalCombined.betasOnSingleAnchors.betansteel[i] > 999)
                {
                    resultData.totalCombined.betasOnSingleAnchors.betansteel[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betasOnSingleAnchors.betasedge.Count; i++)
            {
                if (resultData.totalCombined.betasOnSingleAnchors.betasedge[i] > 999)
                {
                    resultData.totalCombined.betasOnSingleAnchors.betasedge[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betasOnSingleAnchors.betaspryout.Count; i++)
            {
                if (resultData.totalCombined.betasOnSingleAnchors.betaspryout[i] > 999)
                {
                    resultData.totalCombined.betasOnSingleAnchors.betaspryout[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betasOnSingleAnchors.betassfla.Count; i++)
            {
                if (resultData.totalCombined.betasOnSingleAnchors.betassfla[i] > 999)
                {
                    resultData.totalCombined.betasOnSingleAnchors.betassfla[i] = 999;
                }
            }
            for (int i = 0; i < resultData.totalCombined.betasOnSingleAnchors.betassteel.Count; i++)
            {
                if (resultData.totalCombined.betasOnSingleAnchors.betassteel[i] > 999)
                {
                    resultData.totalCombined.betasOnSingleAnchors.betassteel[i] = 999;
                }
            }
            // Steel failure values are capped in their own result objects, apart from the totals
            // above.
            for (int i = 0; i < resultData.tensionSteelFailure.betanSteel.Count; i++)
            {
                if (resultData.tensionSteelFailure.betanSteel[i] > 999)
                {
                    resultData.tensionSteelFailure.betanSteel[i] = 999;
                }
            }
            for (int i = 0; i < resultData.shearSteelFailure.betasSteel.Count; i++)
            {
                if (resultData.shearSteelFailure.betasSteel[i] > 999)
                {
                    resultData.shearSteelFailure.betasSteel[i] = 999;
                }
            }

            // Adds one to each anchor id so ids count from 1, for example 0 becomes 1. This
            // matches the labels DrawLabel writes as i + 1. In this cone group only the ids
            // change; no force is scaled.
            for (int j = 0; j < resultData.dev5ConcreteConeFailure.concreteConeFailureGroup.Count; j++)
            {
                for (int i = 0; i < resultData.dev5ConcreteConeFailure.concreteConeFailureGroup[j].anchorId.Count; i++)
                {
                    resultData.dev5ConcreteConeFailure.concreteConeFailureGroup[j].anchorId[i]++;
                }
            }

            // For each combined group in the shear results: cap the utilisation, scale the group
            // load and the resistance values by 1/1000, then shift the anchor ids.
            for (int j = 0; j < resultData.shearCombinedFailure.combinedFailureGroup.Count; j++)
            {
                if (resultData.shearCombinedFailure.combinedFailureGroup[j].betancombined > 999)
                {
                    resultData.shearCombinedFailure.combinedFailureGroup[j].betancombined = 999;
                }
                resultData.shearCombinedFailure.combinedFailureGroup[j].nsdg = resultData.shearCombinedFailure.combinedFailureGroup[j].nsdg / 1000;
                resultData.shearCombinedFailure.combinedFailureGroup[j].TensCombFailVal.n0rkc /= 1000;
                resultData.shearCombinedFailure.combinedFailureGroup[j].TensCombFailVal.nrkc /= 1000;
                resultData.shearCombinedFailure.combinedFailureGroup[j].TensCombFailVal.nrdpb /= 1000;
                resultData.shearCombinedFailure.combinedFailureGroup[j].TensCombFailVal.vrkcp /= 1000;
                resultData.shearCombinedFailure.combinedFailureGroup[j].TensCombFailVal.vrdcp /= 1000;
                for (int i = 0; i < resultData.shearCombinedFailure.combinedFailureGroup[j].anchorId.Count; i++)
                {
                    resultData.shearCombinedFailure.combinedFailureGroup[j].anchorId[i]++;
                }
            }
            // The shear cone groups get the same treatment, including the two pry-out values vrkcp
            // and vrdcp.
            for (int j = 0; j < resultData.shearConcreteConeFailure.concreteConeFailureGroup.Count; j++)
            {
                if (resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].betanccone > 999)
                {
                    resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].betanccone = 999;
                }
                resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal.n0rkc /= 1000;
                resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal.nrkc /= 1000;
                resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal.nrdc /= 1000;
                resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal.vrkcp /= 1000;
                resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal.vrdcp /= 1000;
                resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].nsdg = resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].nsdg / 1000;
                for (int i = 0; i < resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].anchorId.Count; i++)
                {
                    resultData.shearConcreteConeFailure.concreteConeFailureGroup[j].anchorId[i]++;
                }
            }
            // The tension combined groups scale both the tension load nsdg and the shear load
            // vsdg, but not the pry-out values that the shear groups carry.
            for (int j = 0; j < resultData.tensionCombinedFailure.combinedFailureGroup.Count; j++)
            {
                if (resultData.tensionCombinedFailure.combinedFailureGroup[j].betancombined > 999)
                {
                    resultData.tensionCombinedFailure.combinedFailureGroup[j].betancombined = 999;
                }
                resultData.tensionCombinedFailure.combinedFailureGroup[j].nsdg = resultData.tensionCombinedFailure.combinedFailureGroup[j].nsdg / 1000;
                resultData.tensionCombinedFailure.combinedFailureGroup[j].vsdg = resultData.tensionCombinedFailure.combinedFailureGroup[j].vsdg / 1000;
                resultData.tensionCombinedFailure.combinedFailureGroup[j].TensCombFailVal.n0rkc /= 1000;
                resultData.tensionCombinedFailure.combinedFailureGroup[j].TensCombFailVal.nrkc /= 1000;
                resultData.tensionCombinedFailure.combinedFailureGroup[j].TensCombFailVal.nrdpb /= 1000;
                for (int i = 0; i < resultData.tensionCombinedFailure.combinedFailureGroup[j].anchorId.Count; i++)
                {
                    resultData.tensionCombinedFailure.combinedFailureGroup[j].anchorId[i]++;
                }
            }

            // The tension cone groups scale the group load and the three cone resistances, cap the
            // utilisation and shift the ids.
            for (int j = 0; j < resultData.tensionConcreteConeFailure.concreteConeFailureGroup.Count; j++)
            {
                if (resultData.tensionConcreteConeFailure.concreteConeFailureGroup[j].betanccone > 999)
                {
                    resultData.tensionConcreteConeFailure.concreteConeFailureGroup[j].betanccone = 999;
                }
                resultData.tensionConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal.nrdc /= 1000;
                resultData.tensionConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal.nrkc /= 1000;
                resultData.tensionConcreteConeFailure.concreteConeFailureGroup[j].TensConFailVal.n0rkc /= 1000;
                resultData.tensionConcreteConeFailure.concreteConeFailureGroup[j].nsdg = resultData.tensionConcreteConeFailure.concreteConeFailureGroup[j].nsdg / 1000;
                for (int i = 0; i < resultData.tensionConcreteConeFailure.concreteConeFailureGroup[j].anchorId.Count; i++)
                {
                    resultData.tensionConcreteConeFailure.concreteConeFailureGroup[j].anchorId[i]++;
                }
            }
            // The splitting groups scale both group loads and the splitting resistances. A group's
            // calculated flag is not touched here; SetConditionalTranslationsInPdf reads it later.
            for (int j = 0; j < resultData.tensionsplittingFailure.splittingFailureGroup.Count; j++)
            {
                if (resultData.tensionsplittingFailure.splittingFailureGroup[j].betansplit > 999)
                {
                    resultData.tensionsplittingFailure.splittingFailureGroup[j].betansplit = 999;
                }
                resultData.tensionsplittingFailure.splittingFailureGroup[j].nsdg = resultData.tensionsplittingFailure.splittingFailureGroup[j].nsdg / 1000;
                resultData.tensionsplittingFailure.splittingFailureGroup[j].vsdg = resultData.tensionsplittingFailure.splittingFailureGroup[j].vsdg / 1000;
                resultData.tensionsplittingFailure.splittingFailureGroup[j].TensSplFailVal.n0rkc /= 1000;
                resultData.tensionsplittingFailure.splittingFailureGroup[j].TensSplFailVal.nrksp /= 1000;
                resultData.tensionsplittingFailure.splittingFailureGroup[j].TensSplFailVal.nrdsp /= 1000;
                for (int i = 0; i < resultData.tensionsplittingFailure.splittingFailureGroup[j].anchorId.Count; i++)
                {
                    resultData.tensionsplittingFailure.splittingFailureGroup[j].anchorId[i]++;
                }
            }

            // Every edge case, including one with no failure body, has its parallel,
            // perpendicular, X, Y and total shear lists scaled by 1/1000.
            for (int j = 0; j < resultData.edgeCaseList.Count; j++)
            {
                for (int i = 0; i < resultData.edgeCaseList[j].Vparall.Count; i++)
                {
                    resultData.edgeCaseList[j].Vparall[i] = resultData.edgeCaseList[j].Vparall[i] / 1000;
                }
                for (int i = 0; i < resultData.edgeCaseList[j].Vperp.Count; i++)
                {
                    resultData.edgeCaseList[j].Vperp[i] = resultData.edgeCaseList[j].Vperp[i] / 1000;
                }
                for (int i = 0; i < resultData.edgeCaseList[j].Qx.Count; i++)
                {
                    resultData.edgeCaseList[j].Qx[i] = resultData.edgeCaseList[j].Qx[i] / 1000;
                }
                for (int i = 0; i < resultData.edgeCaseList[j].Qy.Count; i++)
                {
                    resultData.edgeCaseList[j].Qy[i] = resultData.edgeCaseList[j].Qy[i] / 1000;
                }
                for (int i = 0; i < resultData.edgeCaseList[j].Vtot.Count; i++)
                {
                    resultData.edgeCaseList[j].Vtot[i] = resultData.edgeCaseList[j].Vtot[i] / 1000;
                }
                // Each failure body scales its load and its edge resistances. It also shifts both
                // its own anchor ids and its involved-anchor ids, so the two lists stay comparable
                // to each other.
                for (int i = 0; i < resultData.edgeCaseList[j].shearFailBodyList.Count; i++)
                {
                    resultData.edgeCaseList[j].shearFailBodyList[i].vsdg = resultData.edgeCaseList[j].shearFailBodyList[i].vsdg / 1000;
                    if (resultData.edgeCaseList[j].shearFailBodyList[i].betasedge > 999)
                    {
                        resultData.edgeCaseList[j].shearFailBodyList[i].betasedge = 999;
                    }
                    resultData.edgeCaseList[j].shearFailBodyList[i].shearEdgeFailureVal.vrdc = resultData.edgeCaseList[j].shearFailBodyList[i].shearEdgeFailureVal.vrdc / 1000;
                    resultData.edgeCaseList[j].shearFailBodyList[i].shearEdgeFailureVal.vrkc = resultData.edgeCaseList[j].shearFailBodyList[i].shearEdgeFailureVal.vrkc / 1000;
                    resultData.edgeCaseList[j].shearFailBodyList[i].shearEdgeFailureVal.v0rkc = resultData.edgeCaseList[j].shearFailBodyList[i].shearEdgeFailureVal.v0rkc / 1000;
                    for (int k = 0; k < resultData.edgeCaseList[j].shearFailBodyList[i].anchorId.Count; k++)
                    {
                        resultData.edgeCaseList[j].shearFailBodyList[i].anchorId[k]++;
                    }
                    for (int k = 0; k < resultData.edgeCaseList[j].shearFailBodyList[i].involvedAnchorId.Count; k++)
                    {
                        resultData.edgeCaseList[j].shearFailBodyList[i].involvedAnchorId[k]++;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the fixed labels, one lookup per key, and returns nothing. It reads
        /// projectData.eurocodeEnabled, so projectData must already exist. When a field is assigned
        /// twice, the later assignment is the one that stays.
        /// </summary>
        public void SetTranslationsInPdf()
        {
            pdfWords.anchor = Helper.Helper.getWords("0021");
            pdfWords.anchors = Helper.Helper.getWords("0022");
            pdfWords.Anchor = Helper.Helper.getWords("0576");
            pdfWords.Anchor_plate = Helper.Helper.getWords("0014");
            pdfWords.Anchor_name = Helper.Helper.getWords("0160");
            pdfWords.Approval = Helper.Helper.getWords("0163");
            pdfWords.Article_code = Helper.Helper.getWords("0161");
            pdfWords.Concrete = Helper.Helper.getWords("0011");
            pdfWords.Dimension = Helper.Helper.getWords("0162");
            pdfWords.Steel = Helper.Helper.getWords("0482");
            pdfWords.Tension = Helper.Helper.getWords("0049");
            pdfWords.Shear = Helper.Helper.getWords("0050");
            pdfWords.Reinforcement = Helper.Helper.getWords("0019");
            pdfWords.Bending = Helper.Helper.getWords("0101");
            pdfWords.Torsion = Helper.Helper.getWords("0102");
            pdfWords.Lever_arm = Helper.Helper.getWords("0121");
            pdfWords.Edge_distance = Helper.Helper.getWords("0104");
            pdfWords.Spacing = Helper.Helper.getWords("0105");
            pdfWords.Profile = Helper.Helper.getWords("0467");
            pdfWords.NoProfilehasbeenapplied = Helper.Helper.getWords("0468");
            pdfWords.Noleverarmhasbeenapplied = Helper.Helper.getWords("0106");
            pdfWords.eurocodeSpecialCasehasbeenapplied = Helper.Helper.getWords("1224");
            pdfWords.Cracked = Helper.Helper.getWords("0012");
            pdfWords.Automaticevaluationofalphasusisselected = Helper.Helper.getWords("1248");
            pdfWords.Uncracked = Helper.Helper.getWords("0013");
            pdfWords.concrete_strengthC = Helper.Helper.getWords("0047");
            pdfWords.notensionapplied_text = Helper.Helper.getWords("0085");
            pdfWords.noshearapplied_text = Helper.Helper.getWords("0086");
            pdfWords.calculated_text = Helper.Helper.getWords("0048");
            pdfWords.Diameter = Helper.Helper.getWords("0108");
            pdfWords.Distance_rebars = Helper.Helper.getWords("0109");
            pdfWords.Distance_stirrups = Helper.Helper.getWords("0110");
            pdfWords.Edge_reinforcement = Helper.Helper.getWords("0111");
            pdfWords.Anchor_thread_diameter = Helper.Helper.getWords("0164");
            pdfWords.Outside_diameter_of_anchor = Helper.Helper.getWords("0165");
            pdfWords.Drill_hole_diameter = Helper.Helper.getWords("0166");
            pdfWords.Depth_of_drilled_hole = Helper.Helper.getWords("0167");
            pdfWords.Bonded_setting_depth = Helper.Helper.getWords("0168");
            pdfWords.Effective_anchorage_depth = Helper.Helper.getWords("0169");
            pdfWords.Diameter_of_clearance = Helper.Helper.getWords("0170");
            pdfWords.Thickness_of_fixture = Helper.Helper.getWords("0171");
            pdfWords.Spanner = Helper.Helper.getWords("0172");
            pdfWords.Max_setting_torque = Helper.Helper.getWords("0282");
            pdfWords.Max_long_term_temp = Helper.Helper.getWords("0280");
            pdfWords.Max_short_term_temp = Helper.Helper.getWords("0281");
            pdfWords.Use_category_concrete = Helper.Helper.getWords("0300");
            pdfWords.Project = Helper.Helper.getWords("0037");
            pdfWords.Reference_code = Helper.Helper.getWords("0038");
            pdfWords.Design_office = Helper.Helper.getWords("0039");
            pdfWords.Person_in_charge = Helper.Helper.getWords("0040");
            pdfWords.Construction_office = Helper.Helper.getWords("0041");
            pdfWords.TensionSteelFailure = Helper.Helper.getWords("0056");
            pdfWords.ShearSteelFailureWithoutLeverArm = Helper.Helper.getWords("0070");
            pdfWords.ShearSteelFailureWithLeverArm = Helper.Helper.getWords("0071");
            pdfWords.SteelFailureWithoutLeverArm = Helper.Helper.getWords("0198");
            pdfWords.SteelFailureWithLeverArm = Helper.Helper.getWords("0072");
            pdfWords.SteelFailure = Helper.Helper.getWords("0057");
            pdfWords.Combined_failure = Helper.Helper.getWords("0326");
            // Built from two lookups joined by " - ", with the same key as the Tension label as
            // its first part.
            pdfWords.ConcreteConeFailure = Helper.Helper.getWords("0049") + " - " + Helper.Helper.getWords("0062");
            pdfWords.CombinedConcreteConeFailure = Helper.Helper.getWords("0284");
            pdfWords.TensionConcreteConeFailure = Helper.Helper.getWords("0061");
            pdfWords.TensionCombinedPullOut = Helper.Helper.getWords("0325");
            pdfWords.CalcofUtilTensionloads = Helper.Helper.getWords("0055");
            pdfWords.CalcofUtilShearloads = Helper.Helper.getWords("0067");
            pdfWords.TensionSplittingFailure = Helper.Helper.getWords("0063");
            pdfWords.beta_text = Helper.Helper.getWords("0053");
            pdfWords.group_of_anchors = Helper.Helper.getWords("0094");
            pdfWords.UTILISATIONS_title = Helper.Helper.getWords("0081");
            pdfWords.RESULT_title = Helper.Helper.getWords("0398");
            pdfWords.IMPORTANTNOTICE_title = Helper.Helper.getWords("0395");
            pdfWords.IMPORTANTNOTICE_text = Helper.Helper.getWords("0396");
            pdfWords.REMARKS_title = Helper.Helper.getWords("0587");
            pdfWords.REMARKS_text = Helper.Helper.getWords("0586");
            // This assignment replaces the one on the line above, so REMARKS_text depends only on
            // eurocodeEnabled.
            pdfWords.REMARKS_text = projectData.eurocodeEnabled ? Helper.Helper.getWords("1222") : Helper.Helper.getWords("0586");
            pdfWords.ConcretePryoutFailure = Helper.Helper.getWords("0074");
            pdfWords.ConcreteEdgeFailure = Helper.Helper.getWords("0076");
            pdfWords.Installation = Helper.Helper.getWords("0533");
            pdfWords.Input_data = Helper.Helper.getWords("0007");
            pdfWords.Anchors_Positions = Helper.Helper.getWords("0496");
            pdfWords.Slotted = Helper.Helper.getWords("0493");
            pdfWords.Profile_Rotation = Helper.Helper.getWords("0406");
            pdfWords.Selected_Profile = Helper.Helper.getWords("0405");
            pdfWords.Thickness = Helper.Helper.getWords("0590");
            pdfWords.Plate_shape = Helper.Helper.getWords("0500");
            pdfWords.Side_lenght = Helper.Helper.getWords("0591");
            pdfWords.Short_term_temp = Helper.Helper.getWords("0303");
            pdfWords.Long_term_temp = Helper.Helper.getWords("0304");
            pdfWords.Strenght_class = Helper.Helper.getWords("0594");
            pdfWords.group = Helper.Helper.getWords("0595");
            pdfWords.groups = Helper.Helper.getWords("0596");
            pdfWords.The_anchors_are_divided_into = Helper.Helper.getWords("0597");
            pdfWords.Selected_Products = Helper.Helper.getWords("0473");
            pdfWords.Required_minimum_thickness = Helper.Helper.getWords("0598");
            pdfWords.NoCloseEdge = Helper.Helper.getWords("0077");
            pdfWords.The_identified_most_stressed_anchor = Helper.Helper.getWords("1219");
            pdfWords.NoVerificationForMostStressedAnchorDisclaimer = Helper.Helper.getWords("1220");
            pdfWords.closeEdgeDisclaimer = Helper.Helper.getWords("0361");
            pdfWords.verificationPerformed_text = Helper.Helper.getWords("0599");
            pdfWords.NoCloseEdge = Helper.Helper.getWords("0077");
            pdfWords.Anchor_data = Helper.Helper.getWords("0600");
            pdfWords.Note_title = Helper.Helper.getWords("0601");
            pdfWords.Mirrored = Helper.Helper.getWords("0602");
            pdfWords.Resultant_tension_force = Helper.Helper.getWords("0603");
            pdfWords.Resultant_compression_force = Helper.Helper.getWords("0604");
            pdfWords.Resultant_shear_force = Helper.Helper.getWords("0605");
            pdfWords.Assumed_rigid_plate = Helper.Helper.getWords("0606");
            pdfWords.Thickness_of_the_plate = Helper.Helper.getWords("0607");
            pdfWords.Thickness_of_base_material = Helper.Helper.getWords("0608");
            pdfWords.Base_material = Helper.Helper.getWords("0609");
            pdfWords.Plate_vertex = Helper.Helper.getWords("0495");
            pdfWords.Vertex = Helper.Helper.getWords("0505");
            pdfWords.Case = Helper.Helper.getWords("0610");
            pdfWords.Pryout_failure = Helper.Helper.getWords("0611");
            pdfWords.Minimum_stud_lenght = Helper.Helper.getWords("0612");
            pdfWords.Tension_force = Helper.Helper.getWords("0634");
            pdfWords.Shear_force = Helper.Helper.getWords("0635");
            pdfWords.Group_No = Helper.Helper.getWords("0636");
            pdfWords.Edge = Helper.Helper.getWords("0020");
            pdfWords.Failure_line = Helper.Helper.getWords("0637");
            pdfWords.Combined_tension_and_shear = Helper.Helper.getWords("0638");
            pdfWords.Utilisation = Helper.Helper.getWords("0144");
            pdfWords.Condition = Helper.Helper.getWords("0640");
            pdfWords.Status = Helper.Helper.getWords("0639");
            pdfWords.Without_considerations = Helper.Helper.getWords("0641");
            pdfWords.With_considerations = Helper.Helper.getWords("0642");
            pdfWords.With_considerations_and = Helper.Helper.getWords("0643");
            pdfWords.Eccentricity = Helper.Helper.getWords("0545");
            pdfWords.TensionPullOut = Helper.Helper.getWords("0058");
            pdfWords.Tension_noPullout = Helper.Helper.getWords("0059");
            pdfWords.Size = Helper.Helper.getWords("0654");
            pdfWords.Radius = Helper.Helper.getWords("0513");
            pdfWords.Rotational_restraint = Helper.Helper.getWords("0531");
            pdfWords.EdgeDistances = Helper.Helper.getWords("0010");
            pdfWords.requiredRotation = Helper.Helper.getWords("0557");
            pdfWords.stretchLength = Helper.Helper.getWords("1148");
            pdfWords.designStandard = Helper.Helper.getWords("0575");
            pdfWords.EN1992_4_2018_7_2_23_warning = Helper.Helper.getWords("1228");
            pdfWords.CoatingMaterial = Helper.Helper.getWords("1233");
            pdfWords.lch_headerName = Helper.Helper.getWords("0400");
            pdfWords.lc_headerSeis = Helper.Helper.getWords("0438");
            pdfWords.lc_headerFire = Helper.Helper.getWords("1201");
            pdfWords.lc_headerUtil = Helper.Helper.getWords("0144");
            // Joins the two words with "/". The same keys 0001 and 0002 are the words
            // SetConditionalTranslationsInPdf writes into each load-combination row.
            pdfWords.lc_YesNo = Helper.Helper.getWords("0001") + "/" + Helper.Helper.getWords("0002");
            pdfWords.lc_Yes = Helper.Helper.getWords("0001");
            pdfWords.lc_No = Helper.Helper.getWords("0002");
            pdfWords.lc_selected_info = Helper.Helper.getWords("1205");
            pdfWords.lc_selected_info1 = Helper.Helper.getWords("1207");
            pdfWords.lc_decisive_info = Helper.Helper.getWords("1206");
            // Puts the note title in front of a fixed ": 'NaN' = " and a third lookup, so a table
            // can explain NaN cells.
            pdfWords.lc_NaN_info = Helper.Helper.getWords("0601") + ": 'NaN' = " + Helper.Helper.getWords("0524");
            pdfWords.eq7_35 = Helper.Helper.getWords("1225");
            pdfWords.eq7_36 = Helper.Helper.getWords("1226");
            pdfWords.PO_description = Helper.Helper.getWords("1241");
            pdfWords.PO_option1 = Helper.Helper.getWords("1242");
            pdfWords.PO_option2 = Helper.Helper.getWords("1243");
            pdfWords.PO_title = Helper.Helper.getWords("1307");
            pdfWords.CheckA = Helper.Helper.getWords("1321");
            pdfWords.CheckStdB = Helper.Helper.getWords("1322");
            pdfWords.CheckNostdB = Helper.Helper.getWords("1323");
            // Replaces the CoatingMaterial text set earlier, so key 1263 is the value that stays.
            pdfWords.CoatingMaterial = Helper.Helper.getWords("1263");
            pdfWords.RatioAlphasus = Helper.Helper.getWords("1267");
            pdfWords.compressionapplied_text = Helper.Helper.getWords("0285");
            pdfWords.CheckStdAB = Helper.Helper.getWords("2196");
            pdfWords.CheckNostdAB = Helper.Helper.getWords("2197");
            pdfWords.CrackReinforcement = Helper.Helper.getWords("0286");
        }

        /// <summary>
        /// Picks the texts that depend on project flags and results, and edits resultData and
        /// calcVariables along the way. It removes edge cases that have no failure body and
        /// replaces the concrete class string with its translation. It runs once, from the
        /// constructor, after PolishData.
        /// </summary>
        private void SetConditionalTranslationsInPdf(decimal deviation, Base project, TORNEVAN.Calculate.Calculate calcData, int decisiveCombinationResult)
        {
            // Sets nosplitting_text and nosplitting_reinforcement_text before the approval text.
            SetSplittingFailureVerificationTranslationsInPdf(project, calcData);
            #region approvedProduct_text

            // With the loads configurator, decisiveCombinationResult == 1 selects key 1208
            // whatever approved is. Otherwise approved true gives 1209 plus a line break plus
            // 1210, and approved false gives 0084. Without the configurator only approved true
            // together with decisiveCombinationResult == 1 gives 0175, and every other case gives
            // 0084.
            if (project.LoadsConfiguratorEnabled)
            {
                if (decisiveCombinationResult == 1)
                {//Não foi verificado nenhum dos combinações de carga configurador de cargas ativado
                    pdfWords.approvedproduct_text = Helper.Helper.getWords("1208");
                }
                else
                {
                    if (calcData.finalData.totalCombined.approved == true && decisiveCombinationResult != 1)
                    {//Foi obtida uma combinação de carga que respeita limites de utilização
                        pdfWords.approvedproduct_text = Helper.Helper.getWords("1209") + Environment.NewLine + Helper.Helper.getWords("1210");
                    }
                    else if (calcData.finalData.totalCombined.approved == false && decisiveCombinationResult != 1)
                    {//Possível combinação decisiva, mas não respeita os limites de utilização
                        pdfWords.approvedproduct_text = Helper.Helper.getWords("0084");
                    }
                }
            }
            else
            {
                if (calcData.finalData.totalCombined.approved == false)
                {
                    pdfWords.approvedproduct_text = Helper.Helper.getWords("0084");
                }
                else
                {
                    if (decisiveCombinationResult != 1)
                    {
                        pdfWords.approvedproduct_text = Helper.Helper.getWords("0084");
                    }
                    else
                    {
                        pdfWords.approvedproduct_text = Helper.Helper.getWords("0175");
                    }
                }
            }
            #endregion
            #region "PlateOverhanging"
            // Sets the text only when the plate overhangs. Otherwise the field is left as it was.
            if (calcData.plateOverhanging == true)
            {
                pdfWords.PlateOverhanging = Helper.Helper.getWords("2200");
            }
            #endregion

            #region "SpacingPrecheckWarning"
            // Joins the warnings with newlines. When no warning applies the result is an empty
            // string, which is turned into null further down.
            pdfWords.SpacingPrecheckWarning = GetSpacingPrecheckWarning(calcData);
            #endregion

            #region splittingGroupsOmitted

            // Counts groups whose splitting check was not calculated. The note is kept only when
            // some, but not all, groups are uncalculated. Example: 3 groups with 1 uncalculated
            // keep key 1172; 3 of 3 uncalculated, or no groups at all (0 == 0), give "". No group
            // is removed here.
            int groupsToDelete = 0;
            pdfWords.splittingGroupsOmitted = "";
            for (int i = 0; i < resultData.tensionsplittingFailure.splittingFailureGroup.Count; i++)
            {
                if (resultData.tensionsplittingFailure.splittingFailureGroup[i].TensSplFailVal.calculated == false)
                {
                    groupsToDelete++;
                    pdfWords.splittingGroupsOmitted = Helper.Helper.getWords("1172");
                }
            }
            if (resultData.tensionsplittingFailure.splittingFailureGroup.Count == groupsToDelete)
            {
                pdfWords.splittingGroupsOmitted = "";
            }

            #endregion

            #region edgeCaseLIstRemoveEmpty

            // Walks backward so that RemoveAt does not shift an unvisited entry into the current
            // index. After this the list indices, which CreateImages uses in its file names, count
            // only the cases that have failure bodies.
            for (int i = resultData.edgeCaseList.Count - 1; i >= 0; i--)
            {
                if (resultData.edgeCaseList[i].shearFailBodyList.Count == 0)
                {
                    resultData.edgeCaseList.RemoveAt(i);
                }
            }

            #endregion

            // Turns an empty warning into null, so later code can test for null alone.
            if (string.IsNullOrEmpty(pdfWords.SpacingPrecheckWarning))
            {
                pdfWords.SpacingPrecheckWarning = null;
            }

            // The fire labels are set even when fire design is off. The exposure text is key 0542
            // only when exactly one side is exposed, and 0543 for any other count.
            pdfWords.Fire_Design = Helper.Helper.getWords("0539");
            pdfWords.Fire_duration = Helper.Helper.getWords("0540");
            pdfWords.Fire_exposure = Helper.Helper.getWords("0541");
            if (project.Fire.nSideExposed == 1)
            {
                pdfWords.Fire_exposure_text = Helper.Helper.getWords("0542");
            }
            else
            {
                pdfWords.Fire_exposure_text = Helper.Helper.getWords("0543");
            }

            // The capacity design text has a1, a2 or b in front of a translated description; a1
            // and b vary with AutoInputMode. Any other CapacityDesign value leaves the text unset.
            // The category is upper-cased, so "c2" becomes "C2".
            pdfWords.Seismic_Design = Helper.Helper.getWords("0437");
            if (project.Seismic.Enabled == true)
            {
                if (project.Seismic.CapacityDesign == "a1")
                {
                    if (project.Seismic.AutoInputMode == false)
                    {
                        pdfWords.Seismic_capacity_design_text = "a1 – " + Helper.Helper.getWords("0426");
                    }
                    else
                    {
                        pdfWords.Seismic_capacity_design_text = "a1 – " + Helper.Helper.getWords("0427");
                    }
                }
                else if (project.Seismic.CapacityDesign == "a2")
                {
                    pdfWords.Seismic_capacity_design_text = "a2 – " + Helper.Helper.getWords("0428");
                }
                else if (project.Seismic.CapacityDesign == "b")
                {
                    if (project.Seismic.AutoInputMode == false)
                    {
                        pdfWords.Seismic_capacity_design_text = "b – " + Helper.Helper.getWords("0578");
                    }
                    else
                    {
                        pdfWords.Seismic_capacity_design_text = "b – " + Helper.Helper.getWords("0579");
                    }
                }

                pdfWords.Seismic_performance_category = Helper.Helper.getWords("0465");
                pdfWords.Seismic_design_option = Helper.Helper.getWords("0466");
                pdfWords.Seismic_category_text = project.Seismic.Category.ToUpper();
            }
            // With fire design, cracked or uncracked comes from calcVariables.realConcrete.
            // Without it, it comes from the project's Cracked flag. Both paths use the same two
            // keys as the Cracked and Uncracked labels.
            if (project.Fire.enabled == true)
            {
                if (calcVariables.realConcrete == true)
                {
                    pdfWords.ConcreteType = Helper.Helper.getWords("0012");
                }
                else
                {
                    pdfWords.ConcreteType = Helper.Helper.getWords("0013");
                }
            }
            else
            {
                if (project.Concrete.Cracked == true)
                {
                    pdfWords.ConcreteType = Helper.Helper.getWords("0012");
                }
                else
                {
                    pdfWords.ConcreteType = Helper.Helper.getWords("0013");
                }
            }
            // Replaces the class code with its translated text in place. Any class not listed
            // keeps its original string.
            switch (calcVariables.realConcreteQuality)
            {
                case "C20/25":
                    calcVariables.realConcreteQuality = Helper.Helper.getWords("0132");
                    break;
                case "C25/30":
                    calcVariables.realConcreteQuality = Helper.Helper.getWords("0133");
                    break;
                case "C30/37":
                    calcVariables.realConcreteQuality = Helper.Helper.getWords("0134");
                    break;
                case "C35/45":
                    calcVariables.realConcreteQuality = Helper.Helper.getWords("0135");
                    break;
                case "C40/50":
                    calcVariables.realConcreteQuality = Helper.Helper.getWords("0136");
                    break;
                case "C45/55":
                    calcVariables.realConcreteQuality = Helper.Helper.getWords("0137");
                    break;
                case "C50/60":
                    calcVariables.realConcreteQuality = Helper.Helper.getWords("0138");
                    break;

            }

            // Installation values 0 to 3 each map to one text. Any other value leaves
            // Installation_text unset.
            switch (project.Leverarm.Installation)
            {
                case 0:
                    pdfWords.Installation_text = Helper.Helper.getWords("0526");
                    break;
                case 1:
                    pdfWords.Installation_text = Helper.Helper.getWords("0527");
                    break;
                case 2:
                    pdfWords.Installation_text = Helper.Helper.getWords("0528");
                    break;
                case 3:
                    pdfWords.Installation_text = Helper.Helper.getWords("0529");
                    break;
            }
            if (project.Bonded.FloodedHole == true)
            {
                pdfWords.Flooded_text = Helper.Helper.getWords("0593");
            }
            else
            {
                pdfWords.Flooded_text = Helper.Helper.getWords("0592");
            }

            // Eurocode gives key 0588, and deviation 29 gives 0327. Otherwise key 0052 gets a
            // method letter: B when methodB is set, else C when methodC is set, else A. So methodB
            // wins when both flags are set.
            if (project.Eurocode.enabled == true)
            {
                pdfWords.CalculationofUtilaccordingto = Helper.Helper.getWords("0588");
            }
            else if (deviation == 29)
            {
                pdfWords.CalculationofUtilaccordingto = Helper.Helper.getWords("0327");
            }
            else
            {
                pdfWords.CalculationofUtilaccordingto = Helper.Helper.getWords("0052");
                if (calcData.methodB == true)
                {
                    pdfWords.CalculationofUtilaccordingto = pdfWords.CalculationofUtilaccordingto + "B";
                }
                else if (calcData.methodC == true)
                {
                    pdfWords.CalculationofUtilaccordingto = pdfWords.CalculationofUtilaccordingto + "C";
                }
                else
                {
                    pdfWords.CalculationofUtilaccordingto = pdfWords.CalculationofUtilaccordingto + "A";
                }
            }
            // Seismic, then fire, replace the text chosen above, and seismic takes precedence over
            // fire. Example: without Eurocode, methodC set and fire enabled, the "C" text is
            // replaced by key 0569.
            if (project.Seismic.Enabled == true)
            {
                if (project.Eurocode.enabled == true)
                {
                    pdfWords.CalculationofUtilaccordingto = Helper.Helper.getWords("0588");
                }
                else
                {
                    pdfWords.CalculationofUtilaccordingto = Helper.Helper.getWords("0464");
                }
            }
            else if (project.Fire.enabled == true)
            {
                if (project.Eurocode.enabled == true)
                {
                    pdfWords.CalculationofUtilaccordingto = Helper.Helper.getWords("0570");
                }
                else
                {
                    pdfWords.CalculationofUtilaccordingto = Helper.Helper.getWords("0569");
                }
            }
            // Each load-combination row gets the translated yes or no word for its seismic and
            // fire flags, written onto the row object itself.
            if (inputData.isLoadsCombination)
            {
                foreach (var item in inputData.loadsCombinations)
                {
                    if (item.isSeismic == true)
                    {
                        item.seismic = Helper.Helper.getWords("0001");
                    }
                    else
                    {
                        item.seismic = Helper.Helper.getWords("0002");
                    }
                    if (item.isFire == true)
                    {
                        item.fire = Helper.Helper.getWords("0001");
                    }
                    else
                    {
                        item.fire = Helper.Helper.getWords("0002");
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the no-splitting note from fire, cracking, minimum concrete cover and crack
        /// reinforcement. Fire always gives key 1301. With minimum cover the note is empty, unless
        /// the concrete is cracked and has crack reinforcement. Without minimum cover the standard
        /// note is used, with the reinforcement text added when cracked concrete has crack
        /// reinforcement.
        /// </summary>
        private void SetSplittingFailureVerificationTranslationsInPdf(Base project, TORNEVAN.Calculate.Calculate calcData)
        {
            var isEurocodeEnabled = project.Eurocode.enabled;

            // The reinforcement text is reset first, so it holds text only when a reinforcement
            // branch below sets it.
            pdfWords.nosplitting_reinforcement_text = string.Empty;

            if (project.Fire.enabled)
            {
                pdfWords.nosplitting_text = Helper.Helper.getWords("1301");
            }
            else
            {
                if (project.Concrete.Cracked)
                {
                    if (calcData.EdgeDistanceMinimumConcreteCover)
                    {
                        if (project.Reinforcement.CrackReinforcement)
                        {
                            pdfWords.nosplitting_text = GetReinforcementNoSplittingText(isEurocodeEnabled);
                            pdfWords.nosplitting_reinforcement_text = Helper.Helper.getWords("1300");
                        }
                        else
                        {
                            pdfWords.nosplitting_text = string.Empty;
                        }
                    }
                    else
                    {
                        if (project.Reinforcement.CrackReinforcement)
                        {
                            pdfWords.nosplitting_text = GetStandardNoSplittingText(isEurocodeEnabled);
                            pdfWords.nosplitting_reinforcement_text = Helper.Helper.getWords("1296");
                        }
                        else
                        {
                            pdfWords.nosplitting_text = GetStandardNoSplittingText(isEurocodeEnabled);
                        }
                    }
                }
                else
                {
                    if (calcData.EdgeDistanceMinimumConcreteCover)
                    {
                        pdfWords.nosplitting_text = string.Empty;
                    }
                    else
                    {
                        pdfWords.nosplitting_text = GetStandardNoSplittingText(isEurocodeEnabled);
                    }
                }
            }
        }
        /// <summary>
        /// With Eurocode, the anchor count picks the text: more than one anchor gives key 1221, and
        /// one or zero anchors give 1203. Without Eurocode a single key is used whatever the count.
        /// </summary>
        private string GetStandardNoSplittingText(bool isEurocode)
        {
            if (isEurocode)
            {
                if (projectData.anchorPositions.Count > 1)
                {
                    return Helper.Helper.getWords("1221"); //ETA7.2.5.4.1
                }
                else
                {
                    return Helper.Helper.getWords("1203"); //ETA7.2.5.4.2
                }
            }
            else
            {
                return Helper.Helper.getWords("0066");
            }
        }
        /// <summary>
        /// Same choice as GetStandardNoSplittingText, but with the keys for concrete with crack
        /// reinforcement.
        /// </summary>
        private string GetReinforcementNoSplittingText(bool isEurocode)
        {
            if (isEurocode)
            {
                if (projectData.anchorPositions.Count > 1)
                {
                    return Helper.Helper.getWords("1297"); //ETA7.2.5.4.1
                }
                else
                {
                    return Helper.Helper.getWords("1298"); //ETA7.2.5.4.2
                }
            }
            else
            {
                return Helper.Helper.getWords("1299");
            }
        }

        /// <summary>
        /// Collects the precheck warnings in a fixed order: spacing, distance, overhang inside the
        /// concrete, overhang within the limit. A single message covers both distance flags, and it
        /// is added once even when both are set.
        /// </summary>
        private string GetSpacingPrecheckWarning(TORNEVAN.Calculate.Calculate calcData)
        {
            var warningMessages = new StringBuilder();

            if (calcData.spacingWarning)
            {
                AppendWithNewline(warningMessages, Helper.Helper.getWords("0650"));
            }
            if (calcData.distanceWarning || calcData.distanceRWarning)
            {
                AppendWithNewline(warningMessages, Helper.Helper.getWords("0891"));
            }
            if (calcData.overhangingInsideConcrete)
            {
                AppendWithNewline(warningMessages, Helper.Helper.getWords("2203"));
            }
            if (calcData.overhangingWithinLimit)
            {
                AppendWithNewline(warningMessages, Helper.Helper.getWords("2202"));
            }

            return warningMessages.ToString();
        }
        /// <summary>
        /// Puts a newline only between messages, never before the first one. Appending "a" and then
        /// "b" gives "a\nb".
        /// </summary>
        private void AppendWithNewline(StringBuilder stringBuilder, string message)
        {
            if (stringBuilder.Length > 0)
            {
                stringBuilder.Append("\n");
            }
            stringBuilder.Append(message);
        }

        #endregion metods
        #region externalViewVariables
        /// <summary>
        /// Bounds of the drawn area in plate units. DrawArea writes them and uses them to choose
        /// the scale. DrawAxes reads maxX to size the axes. They are not reset between images.
        /// </summary>
        float minX = 0;
        float minY = 0;
        float maxX = 0;
        float maxY = 0;
        float maxEdge = 0;

        /// <summary>
        /// Shared thin black pen for the plate outline, the anchor outlines and the axis shafts.
        /// </summary>
        Pen pen = new Pen(Brushes.Black, 0.5f);
        /// <summary>
        /// Set by DrawEdge from DirectionControl. It is true when any parallel shear of the case is
        /// nonzero.
        /// </summary>
        bool direction = false;
        /// <summary>
        /// Used in three ways: as the longest force arrow, as the margin DrawArea adds around the
        /// plate corners, and, divided by 5, as the shortest arrow (20).
        /// </summary>
        float offset = 100;
        /// <summary>
        /// Anchor circles are drawn from their top-left corner at the anchor position. Adding
        /// anchorsDiameter / 2 (4) therefore puts the arrow start at the circle centre.
        /// </summary>
        float anchorsDiameter = 8;
        #endregion
        /// <summary>
        /// Writes one image for each edge case with failure bodies, to basePath + "image" + index +
        /// ".jpeg". basePath is joined as plain text, so it needs its own trailing separator:
        /// "out/" with index 0 gives "out/image0.jpeg".
        /// </summary>
        public void CreateImages(string basePath)
        {
            if (resultData.edgeCaseList.Count > 0)//if it is true, we know that there is an edgecase.
            {
                for (int k = 0; k < resultData.edgeCaseList.Count; k++)//cycles through all the edges
                {
                    if (resultData.edgeCaseList[k].shearFailBodyList.Count > 0)//if it is bigger than 0 it means that we are in an edge case so we want to make an image
                    {
                        DrawEdge(k, basePath);//draw de edge
                    }
                }
            }
        }
        #region internalViewMethods
        /// <summary>
        /// Drawing order matters. The origin moves to the image centre first; DrawArea may then
        /// scale everything drawn after it; maxEdge must be set before the force arrows, because
        /// CalcLForza divides by it.
        /// </summary>
        private void DrawEdge(int edgeCase, string basePath)
        {
            direction = DirectionControl(edgeCase);
            // An 800 by 800 canvas. With the origin moved to (400, 400), plate coordinates from
            // -400 to 400 fit before any scaling.
            Bitmap bmp = new Bitmap(800, 800);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.ScaleTransform(1, 1);
                // Puts plate point (0, 0) at pixel (400, 400). The methods negate Y where they map
                // a position or a corner, because image Y grows downward.
                g.TranslateTransform(400, 400);

                DrawArea(g);
                DrawPlate(g);
                DrawAnchors(g);
                DrawAxes(g, edgeCase);
                // The largest absolute shear component of this case. Each arrow length is measured
                // against it.
                maxEdge = calcMaxEdge(edgeCase);
                DrawVperp(g, edgeCase);
                DrawVparall(g, edgeCase);
            }
            // The file name uses the index in the filtered edge-case list, so image numbers match
            // list positions.
            bmp.Save(basePath + @"image" + edgeCase.ToString() + ".jpeg");
            
            
        }

        /// <summary>
        /// For each anchor index j with a nonzero perpendicular shear, draws a red arrow from the
        /// anchor centre toward the close edge. Vperp is indexed in step with anchorPositions, so
        /// entry j belongs to anchor j. The direction comes only from closeEdge, never from the
        /// sign of the value.
        /// </summary>
        private void DrawVperp(Graphics g, int edgeCase)
        {
            PointF pFrom = new PointF();//where the arrow starts
            PointF pTo = new PointF();//where the arrow ends

            for (int j = 0; j < resultData.edgeCaseList[edgeCase].Vperp.Count; j++)//goes trough all points
            {
                if (Math.Abs(resultData.edgeCaseList[edgeCase].Vperp[j]) > 0)//if bigger than 0 means that we have a Vperp
                {
                    float lForza = CalcLForza(maxEdge, (float)Math.Abs(resultData.edgeCaseList[edgeCase].Vperp[j]));//calculates de arrow's length
                    // "xp" points to +X, "xn" to -X, "yp" up in the image (plate +Y) and "yn"
                    // down. Any other closeEdge value draws nothing.
                    switch (resultData.edgeCaseList[edgeCase].closeEdge)
                    {
                        case "xp":


                            pFrom = new PointF((float)projectData.anchorPositions[j].X + anchorsDiameter / 2, (float)-projectData.anchorPositions[j].Y + anchorsDiameter / 2);
                            pTo = new PointF((float)projectData.anchorPositions[j].X + lForza, (float)-projectData.anchorPositions[j].Y + anchorsDiameter / 2);
                            g.DrawLine(new Pen(Brushes.Red, 0.8f), pFrom, pTo);
                            DrawVperpArrow(pTo, edgeCase, g);// draws the arrow's tip
                            break;
                        case "xn":


                            pFrom = new PointF((float)projectData.anchorPositions[j].X + anchorsDiameter / 2, (float)-projectData.anchorPositions[j].Y + anchorsDiameter / 2);
                            pTo = new PointF((float)projectData.anchorPositions[j].X - lForza, (float)-projectData.anchorPositions[j].Y + anchorsDiameter / 2);
                            g.DrawLine(new Pen(Brushes.Red, 0.8f), pFrom, pTo);
                            DrawVperpArrow(pTo, edgeCase, g);// draws the arrow's tip
                            break;
                        case "yp":


                            pFrom = new PointF((float)projectData.anchorPositions[j].X + anchorsDiameter / 2, (float)-projectData.anchorPositions[j].Y + anchorsDiameter / 2);
                            pTo = new PointF((float)projectData.anchorPositions[j].X + anchorsDiameter / 2, (float)-projectData.anchorPositions[j].Y - lForza);
                            g.DrawLine(new Pen(Brushes.Red, 0.8f), pFrom, pTo);
                            DrawVperpArrow(pTo, edgeCase, g);// draws the arrow's tip
                            break;
                        case "yn":


                            pFrom = new PointF((float)projectData.anchorPositions[j].X + anchorsDiameter / 2, (float)-projectData.anchorPositions[j].Y + anchorsDiameter / 2);
                            pTo = new PointF((float)projectData.anchorPositions[j].X + anchorsDiameter / 2, (float)-projectData.anchorPositions[j].Y + lForza);
                            g.DrawLine(new Pen(Brushes.Red, 0.8f), pFrom, pTo);
                            DrawVperpArrow(pTo, edgeCase, g);// draws the arrow's tip
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws the parallel shear arrows, again one per anchor index with a nonzero value. An
        /// edge whose name contains "x" gets a vertical shaft, and any other edge gets a horizontal
        /// one.
        /// </summary>
        private void DrawVparall(Graphics g, int edgeCase)
        {
            PointF pFrom = new PointF();//where the arrow starts
            PointF pTo = new PointF();//where the arrow ends

            for (int j = 0; j < resultData.edgeCaseList[edgeCase].Vparall.Count; j++)//goes trough all points
            {
                if (resultData.edgeCaseList[edgeCase].Vparall[j] != 0)//if it is not 0 means that we have a Vparall
                {
                    float lForza = CalcLForza(maxEdge, (float)Math.Abs(resultData.edgeCaseList[edgeCase].Vparall[j]));//calculates de arrow's length

                    // On an x edge a negative value flips the length, so the shaft points down in
                    // the image instead of up.
                    if (resultData.edgeCaseList[edgeCase].closeEdge.Contains("x") == true)//if the edge is in the "x" axis
                    {
                        if (resultData.edgeCaseList[edgeCase].Vparall[j] < 0)
                        {
                            lForza = -lForza;
                        }
                        pFrom = new PointF((float)projectData.anchorPositions[j].X + anchorsDiameter / 2, (float)-projectData.anchorPositions[j].Y + anchorsDiameter / 2);
                        pTo = new PointF((float)projectData.anchorPositions[j].X + anchorsDiameter / 2, (float)-projectData.anchorPositions[j].Y - lForza);
                        g.DrawLine(new Pen(Brushes.Red, 0.8f), pFrom, pTo);
                        DrawVparallArrow(pTo, edgeCase, g, j);// draws the arrow's tip
                    }
                    else//if the edge is in the "y" axis
                    {
                        pFrom = new PointF((float)projectData.anchorPositions[j].X + anchorsDiameter / 2, (float)-projectData.anchorPositions[j].Y + anchorsDiameter / 2);
                        pTo = new PointF((float)projectData.anchorPositions[j].X + lForza, (float)-projectData.anchorPositions[j].Y + anchorsDiameter / 2);
                        g.DrawLine(new Pen(Brushes.Red, 0.8f), pFrom, pTo);
                        DrawVparallArrow(pTo, edgeCase, g, j);// draws the arrow's tip
                    }
                }
            }
        }

        /// <summary>
        /// Arrow length is offset * value / maxEdge, clamped to between offset / 5 and offset.
        /// Example with maxEdge 12.5: a value of 5 gives 100 * 5 / 12.5 = 40, and a value of 1
        /// gives 8, which rises to 20. maxEdge is positive whenever this runs, because every
        /// nonzero component the callers pass also raises maxEdge.
        /// </summary>
        private float CalcLForza(float maxEdge, float edge)//calculates de arrow's length
        {
            float a = offset;//initial arrow's length     
            float relation = ((a * edge) / maxEdge);
            if (relation < offset / 5)//limits the arrow's minimum length
            {
                relation = offset / 5;
            }
            else if (relation > offset)//limits the arrow's maximum length
            {
                relation = offset;
            }
            return relation;
        }

        /// <summary>
        /// Returns the largest absolute value over both shear lists. The loop runs over Vparall's
        /// count and reads Vperp at the same index, so Vperp must be at least as long. Example:
        /// Vparall [3, -7] and Vperp [5, 2] give 5 at index 0 and then 7 at index 1.
        /// </summary>
        private float calcMaxEdge(int edgeCase)//finds out which edge's(Vs) is bigger
        {
            float max = 0;
            for (int i = 0; i < resultData.edgeCaseList[edgeCase].Vparall.Count; i++)//goes trough all points
            {
                if (Math.Abs((float)resultData.edgeCaseList[edgeCase].Vparall[i]) > Math.Abs(resultData.edgeCaseList[edgeCase].Vperp[i]))//if Vparall is bigger than Vperp for this point
                {
                    if (Math.Abs((float)resultData.edgeCaseList[edgeCase].Vparall[i]) > max)//if Vparall for this point is bigger than the max edge so far
                    {
                        max = (float)Math.Abs(resultData.edgeCaseList[edgeCase].Vparall[i]);
                    }
                }
                else if (Math.Abs(resultData.edgeCaseList[edgeCase].Vperp[i]) > Math.Abs(max))//if Vperp for this point is bigger than the max edge so far
                {
                    max = (float)Math.Abs(resultData.edgeCaseList[edgeCase].Vperp[i]);
                }
            }
            return max;
        }
        /// <summary>
        /// Each axis starts at the origin and has length |maxX| - 20; Y is drawn upward because its
        /// end point is negated. Example: maxX 250 gives axes 230 long. The edgeCase parameter is
        /// not read.
        /// </summary>
        private void DrawAxes(Graphics g, int edgeCase)//draws the (X, Y) axes
        {
            float limits = 0;
            limits = Math.Abs(maxX) - 20;//the axes don't start where the plate starts, they start a little early
  
            g.DrawLine(pen, new PointF(0, 0), new PointF(0, -(limits)));//draws the line
            DrawAxisArrow(new PointF(0, -(limits)), false, g);//draws the arrow's tip

            g.DrawLine(pen, new PointF(0, 0), new PointF(limits, 0));
            DrawAxisArrow(new PointF(limits, 0), true, g);
            
            g.DrawString("Y", new Font("Arial", 20), Brushes.Black, new PointF(10, (-(limits))));//the (X, Y) strings informs the axis direction
            g.DrawString("X", new Font("Arial", 20), Brushes.Black, new PointF(limits, 3));
        }
        /// <summary>
        /// For the X axis both strokes go 10 back to the left of the tip, forming a right-pointing
        /// head. For the Y axis both strokes go 10 down, forming an upward head.
        /// </summary>
        private void DrawAxisArrow(PointF point, bool asseX, Graphics g)//draws the arrows' axis tips
        {
            if (asseX)
            {
                g.DrawLine(new Pen(Brushes.Black, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y - 10));
                g.DrawLine(new Pen(Brushes.Black, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y + 10));
            }
            else
            {
                g.DrawLine(new Pen(Brushes.Black, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y + 10));
                g.DrawLine(new Pen(Brushes.Black, 0.8f), new PointF(point.X, point.Y), new PointF(point.X + 10, point.Y + 10));
            }
        }
        /// <summary>
        /// Tip strokes run back along the shaft. For "yp", for example, both go 10 down because the
        /// arrow points up in the image.
        /// </summary>
        private void DrawVperpArrow(PointF point, int edgeCase, Graphics g)//draws the Vperp arrows' tips
        {
            switch (resultData.edgeCaseList[edgeCase].closeEdge)
            {
                case "xp":
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y - 10));
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y + 10));
                    break;
                case "xn":
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X + 10, point.Y - 10));
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X + 10, point.Y + 10));
                    break;
                case "yp":
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y + 10));
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X + 10, point.Y + 10));
                    break;
                case "yn":
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y - 10));
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X + 10, point.Y - 10));
                    break;
            }
        }

        /// <summary>
        /// On an x edge a positive value gets an upward head and a negative one a downward head. On
        /// another edge a positive value gets a head pointing right and a negative one a head
        /// pointing left.
        /// </summary>
        private void DrawVparallArrow(PointF point, int edgeCase, Graphics g, int i)//draws the Vparal arrows' tips
        {
            if (resultData.edgeCaseList[edgeCase].closeEdge.Contains("x") == true)
            {
                if (resultData.edgeCaseList[edgeCase].Vparall[i] > 0)
                {
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y + 10));
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X + 10, point.Y + 10));
                }
                else
                {
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y - 10));
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X + 10, point.Y - 10));
                }
            }
            else
            {
                if (resultData.edgeCaseList[edgeCase].Vparall[i] > 0)
                {
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y - 10));
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X - 10, point.Y + 10));
                }
                else
                {
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X + 10, point.Y - 10));
                    g.DrawLine(new Pen(Brushes.Red, 0.8f), new PointF(point.X, point.Y), new PointF(point.X + 10, point.Y + 10));
                }
            }
        }
        /// <summary>
        /// Each anchor is an outlined and filled 8-unit circle with its top-left corner at (X, -Y),
        /// followed by its one-based number.
        /// </summary>
        private void DrawAnchors(Graphics g)//draws the anchors
        {
            for (int i = 0; i < projectData.anchorPositions.Count; i++)//goes trough all anchor's points
            {
                g.DrawEllipse(pen, (float)projectData.anchorPositions[i].X, (float)-projectData.anchorPositions[i].Y, anchorsDiameter, anchorsDiameter);
                g.FillEllipse(Brushes.Black, (float)projectData.anchorPositions[i].X, -(float)projectData.anchorPositions[i].Y, anchorsDiameter, anchorsDiameter);
                DrawLabel(new PointF((float)projectData.anchorPositions[i].X, (float)-projectData.anchorPositions[i].Y), g, i);
            }
        }
        /// <summary>
        /// The number is drawn 20 to the left of and 10 below the circle's corner, with index i
        /// shown as i + 1 to match the shifted ids in the results.
        /// </summary>
        private void DrawLabel(PointF point, Graphics g, int i)//draws the anchors' number
        {
            g.DrawString((i+1).ToString(), new Font("Arial", 20), new SolidBrush(Color.Black), new PointF(point.X - 20, point.Y + 10));
        }
        /// <summary>
        /// A single stored corner means a circular plate, drawn as a fixed 300-unit circle, with
        /// its bounding square starting 150 units before that point's X and Y. Otherwise
        /// consecutive corners are joined and the last one is joined back to the first. With no
        /// corners nothing is drawn.
        /// </summary>
        private void DrawPlate(Graphics g)//draws the plate 
        {
            if (projectData.plateCorners.Count == 1)//if the plate is circular
            {
                g.DrawEllipse(pen, new System.Drawing.Rectangle((int)projectData.plateCorners[0].X - 150, (int)projectData.plateCorners[0].Y - 150, 300, 300));//draws the initial around 
            }
            else//if it is any other shape
            {
                for (int i = 0; i < projectData.plateCorners.Count; i++)//goes trough all the plate's points
                {
                    if (i + 1 != projectData.plateCorners.Count)//if this is not the last point
                    {
                        g.DrawLine(pen, new PointF((float)projectData.plateCorners[i].X, (float)-projectData.plateCorners[i].Y), new PointF((float)projectData.plateCorners[i + 1].X, (float)-projectData.plateCorners[i + 1].Y));//draws a line from this point to the next one
                    }
                    else//if this is the last point
                    {
                        g.DrawLine(pen, new PointF((float)projectData.plateCorners[i].X, (float)-projectData.plateCorners[i].Y), new PointF((float)projectData.plateCorners[0].X, (float)-projectData.plateCorners[0].Y));//draws a line from this point to the initial one to close the plate
                    }
                }
            }
        }
        /// <summary>
        /// Finds the plate bounds with a margin, shrinks the drawing when they exceed ±400, then
        /// marks the area with invisible lines. The scale comes after the translation in DrawEdge,
        /// so it shrinks around the image centre and applies to everything drawn after this call.
        /// </summary>
        private void DrawArea(Graphics g)//creates a transparent area to control the plate's size 
        {
            if (projectData.plateCorners.Count == 1)//if the plate is circular
            {
                maxX = (float)projectData.plateCorners[0].X + 400;//centers the circular plate
                maxY = (float)projectData.plateCorners[0].X + 400;
                minX = (float)projectData.plateCorners[0].X - 400;
                minY = (float)projectData.plateCorners[0].X - 400;
            }
            else//if it is of any other shape
            {
                for (int i = 0; i < projectData.plateCorners.Count; i++)//goes trough all the plate's points
                {
                    if ((float)projectData.plateCorners[i].X > maxX)//if the maximum X is this one
                    {
                        maxX = (float)projectData.plateCorners[i].X + offset;
                    }
                    if ((float)projectData.plateCorners[i].Y > maxY)//if the maximum Y is this one
                    {
                        maxY = (float)projectData.plateCorners[i].Y + offset;
                    }
                    if ((float)projectData.plateCorners[i].X < minX )//if the minimum X is this one
                    {
                        minX = (float)projectData.plateCorners[i].X - offset;
                    }
                    if ((float)projectData.plateCorners[i].Y < minY)//if the minimum Y is this one
                    {
                        minY = (float)projectData.plateCorners[i].Y - offset;
                    }
                }
            }
            // Tries divisors from 1 to 19 and uses the first one that brings all four bounds
            // strictly inside ±400. Example: maxX 950 fails at 2 (475) and fits at 3 (316.7). If
            // no divisor up to 19 fits, no scaling is applied.
            if (maxX>400 || maxY>400 || minX<-400 || minY<-400)
            {
                for (int i = 1; i < 20; i++)
                {
                    if (maxX/i< 400 && maxY / i < 400 && minX / i > -400 && minY / i > -400)//finds the correct scale to make the the plate fit the image
                    {
                        g.ScaleTransform(1 / (float)i, 1 / (float)i);//scales the plate to i
                        break;
                    }
                }
            }

            // A transparent pen, so these four lines leave no visible mark on the image.
            Pen P = new Pen(Brushes.Transparent, 0.5f);
            g.DrawLine(P, new PointF(minX, minY), new PointF(maxX, minY));
            g.DrawLine(P, new PointF(maxX, minY), new PointF(maxX, maxY));
            g.DrawLine(P, new PointF(maxX, maxY), new PointF(minX, maxY));
            g.DrawLine(P, new PointF(minX, maxY), new PointF(minX, minY));
        }
        /// <summary>
        /// Adds up the absolute parallel shear values. Any nonzero value returns true; an empty or
        /// all-zero list returns false. Example: [0, -2.5] sums to 2.5 and gives true.
        /// </summary>
        private bool DirectionControl(int edgeCase)// control X plane or Y plane
        {
            double vparalTotal = 0;
            for (int i = 0; i < resultData.edgeCaseList[edgeCase].Vparall.Count; i++)
            {
                vparalTotal = vparalTotal + Math.Abs((float)resultData.edgeCaseList[edgeCase].Vparall[i]);//sums all the points vparall values, cares for the aspolut values
            }
            if (vparalTotal > 0)//if this value is bigger than 0, the edge is on X
            {
                return true;
            }
            else//else the edge is on Y
            {
                return false;
            }
        }
        #endregion
    }
}
