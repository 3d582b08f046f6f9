/*
 * Prepares calculation results for the report by copying a CalcData into a PdfResultData and then
 * rounding its utilisation (beta) values for display. The constructor clones the input and takes
 * the load, failure-mode, edge-case, combined, and method B and C results from the clone. Only
 * then does it call setBetaValues, which relies on all of those members being set. roundBetaValue
 * is the single rule applied to every beta: a value a little above 1 is rounded up to three
 * decimals, and everything else is left as it is.
 */
using TORNEVAN.Data;
using System;
using System.Linq;

namespace TORNEVAN.Pdf
{
    /// <summary>
    /// Derives from CalcData so it can be passed wherever a CalcData is read, while carrying the
    /// rounded values.
    /// </summary>
    public class PdfResultData : CalcData
    {
        public PdfResultData()
        {
        }

        /// <summary>
        /// The constructor works on a clone instead of on inputData, so setBetaValues replaces
        /// lists on the clone's objects. Whether inputData's own failure objects are also affected
        /// depends on how deep CalcData.Clone copies.
        /// </summary>
        public PdfResultData(CalcData inputData)
        {
                CalcData cloneData = (CalcData)inputData.Clone();
                // Only the members listed here are taken from the clone. Any other CalcData member
                // keeps whatever value construction gives it.
                this.loadOnPoliVertex = cloneData.loadOnPoliVertex;
                this.tensionLoadOnAnchor = cloneData.tensionLoadOnAnchor;
                this.tensionLoadOnAnchorsus = cloneData.tensionLoadOnAnchorsus;
                this.tensionForceOnAnchor = cloneData.tensionForceOnAnchor;
                this.ShearLoadX = cloneData.ShearLoadX;
                this.ShearLoadY = cloneData.ShearLoadY;
                this.ShearOnAnchor = cloneData.ShearOnAnchor;
                this.ShearAngleOnAnchor = cloneData.ShearAngleOnAnchor;
                this.combinedLoadOnAnchor = cloneData.combinedLoadOnAnchor;
                this.ngsdtot = cloneData.ngsdtot;
                this.ngsdsustot = cloneData.ngsdsustot;
                this.ngsd2tot = cloneData.ngsd2tot;
                this.vgsdtot = cloneData.vgsdtot;
                this.winningAnchorIndex = cloneData.winningAnchorIndex;
                this.unsuitableReasonList = cloneData.unsuitableReasonList;
                this.tensionConcreteConeFailure = cloneData.tensionConcreteConeFailure;
                this.dev5ConcreteConeFailure = cloneData.dev5ConcreteConeFailure;
                this.tensionsplittingFailure = cloneData.tensionsplittingFailure;
                this.tensionCombinedFailure = cloneData.tensionCombinedFailure;
                this.tensionSteelFailure = cloneData.tensionSteelFailure;
                this.tensionPulloutFailure = cloneData.tensionPulloutFailure;
                this.shearConcreteConeFailure = cloneData.shearConcreteConeFailure;
                this.shearCombinedFailure = cloneData.shearCombinedFailure;
                this.shearPryoutFailure = cloneData.shearPryoutFailure;
                this.edgeCaseList = cloneData.edgeCaseList;
                this.shearSteelFailure = cloneData.shearSteelFailure;
                this.shearLeverSteelFailure = cloneData.shearLeverSteelFailure;
                this.totalCombined = cloneData.totalCombined;
                this.methodBVerifications = cloneData.methodBVerifications;
                this.methodCVerifications = cloneData.methodCVerifications;
                this.alphasusCalc = cloneData.alphasusCalc;

                // This call must come after the copies above, because it reads and rewrites every
                // failure object and list just assigned. A null object or list among them makes it
                // throw.
                setBetaValues();
        }

        /// <summary>
        /// Rounds every beta shown in the report. Plain lists of doubles are rebuilt with rounded
        /// values. For lists of groups, each element's beta field is updated and the element is
        /// returned, so the rebuilt list holds the updated elements in the same order. An empty
        /// list stays empty.
        /// </summary>
        private void setBetaValues()
        {
            tensionConcreteConeFailure.betaf = tensionConcreteConeFailure.betaf.Select(beta => roundBetaValue(beta)).ToList();
            tensionConcreteConeFailure.concreteConeFailureGroup = tensionConcreteConeFailure.concreteConeFailureGroup.Select(group => { group.betanccone = roundBetaValue(group.betanccone); return group; }).ToList();
            dev5ConcreteConeFailure.betaf = dev5ConcreteConeFailure.betaf.Select(beta => roundBetaValue(beta)).ToList();
            dev5ConcreteConeFailure.concreteConeFailureGroup = dev5ConcreteConeFailure.concreteConeFailureGroup.Select(group => { group.betanccone = roundBetaValue(group.betanccone); return group; }).ToList();
            tensionsplittingFailure.splittingFailureGroup = tensionsplittingFailure.splittingFailureGroup.Select(group => { group.betansplit = roundBetaValue(group.betansplit); return group; }).ToList();
            tensionCombinedFailure.combinedFailureGroup = tensionCombinedFailure.combinedFailureGroup.Select(group => { group.betancombined = roundBetaValue(group.betancombined); return group; }).ToList();
            tensionSteelFailure.betanSteel = tensionSteelFailure.betanSteel.Select(beta => roundBetaValue(beta)).ToList();
            tensionPulloutFailure.betanPullout = tensionPulloutFailure.betanPullout.Select(beta => roundBetaValue(beta)).ToList();
            shearConcreteConeFailure.betaf = shearConcreteConeFailure.betaf.Select(beta => roundBetaValue(beta)).ToList();
            shearConcreteConeFailure.concreteConeFailureGroup = shearConcreteConeFailure.concreteConeFailureGroup.Select(group => { group.betanccone = roundBetaValue(group.betanccone); return group; }).ToList();
            shearCombinedFailure.combinedFailureGroup = shearCombinedFailure.combinedFailureGroup.Select(group => { group.betancombined = roundBetaValue(group.betancombined); return group; }).ToList();
            shearPryoutFailure.betasPryout = shearPryoutFailure.betasPryout.Select(beta => roundBetaValue(beta)).ToList();
            // Edge cases are rounded one level deeper: each edge case keeps its place and gets a
            // rebuilt shearFailBodyList in which each body's betasedge is rounded.
            edgeCaseList = edgeCaseList.Select(edgeCase => { edgeCase.shearFailBodyList = edgeCase.shearFailBodyList.Select(failureBody => { failureBody.betasedge = roundBetaValue(failureBody.betasedge); return failureBody; }).ToList(); return edgeCase; }).ToList();
            shearSteelFailure.betasSteel = shearSteelFailure.betasSteel.Select(beta => roundBetaValue(beta)).ToList();
            shearLeverSteelFailure.betasSfla = shearLeverSteelFailure.betasSfla.Select(beta => roundBetaValue(beta)).ToList();

            // The single summary values on totalCombined are rounded by the same rule as the list
            // entries.
            totalCombined.betaCombinedPDF = roundBetaValue(totalCombined.betaCombinedPDF);
            totalCombined.betaTensionSteelMaxPDF = roundBetaValue(totalCombined.betaTensionSteelMaxPDF);
            totalCombined.betaShearSteelMaxPDF = roundBetaValue(totalCombined.betaShearSteelMaxPDF);
            totalCombined.betaCombinedSteelPDF = roundBetaValue(totalCombined.betaCombinedSteelPDF);
            totalCombined.betaTensionMaxPDF = roundBetaValue(totalCombined.betaTensionMaxPDF);
            totalCombined.betaShearMaxPDF = roundBetaValue(totalCombined.betaShearMaxPDF);
            totalCombined.betaCombinedMaxPDF = roundBetaValue(totalCombined.betaCombinedMaxPDF);
            totalCombined.betaTotal = roundBetaValue(totalCombined.betaTotal);
            // The per-anchor lists are rounded separately for each failure mode. Each list keeps
            // its length and order, so positions still line up with the unrounded data.
            totalCombined.betasOnSingleAnchors.betansteel = totalCombined.betasOnSingleAnchors.betansteel.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betasOnSingleAnchors.betanpullout = totalCombined.betasOnSingleAnchors.betanpullout.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betasOnSingleAnchors.betancombined = totalCombined.betasOnSingleAnchors.betancombined.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betasOnSingleAnchors.betanccone = totalCombined.betasOnSingleAnchors.betanccone.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betasOnSingleAnchors.betansplit = totalCombined.betasOnSingleAnchors.betansplit.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betasOnSingleAnchors.betassteel = totalCombined.betasOnSingleAnchors.betassteel.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betasOnSingleAnchors.betassfla = totalCombined.betasOnSingleAnchors.betassfla.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betasOnSingleAnchors.betaspryout = totalCombined.betasOnSingleAnchors.betaspryout.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betasOnSingleAnchors.betasedge = totalCombined.betasOnSingleAnchors.betasedge.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betaTensionSteelMax = totalCombined.betaTensionSteelMax.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betaShearSteelMax = totalCombined.betaShearSteelMax.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betaCombinedSteel = totalCombined.betaCombinedSteel.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betaTensionMax = totalCombined.betaTensionMax.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betaShearMax = totalCombined.betaShearMax.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betaCombined = totalCombined.betaCombined.Select(beta => roundBetaValue(beta)).ToList();
            totalCombined.betaCombinedMax = totalCombined.betaCombinedMax.Select(beta => roundBetaValue(beta)).ToList();

            // Method B has both its betaf list and its concrete cone groups rounded, while method
            // C has only its betaf list rounded.
            methodBVerifications.betaf = methodBVerifications.betaf.Select(beta => roundBetaValue(beta)).ToList();
            methodBVerifications.concreteConeFailureGroup = methodBVerifications.concreteConeFailureGroup.Select(group => { group.betanccone = roundBetaValue(group.betanccone); return group; }).ToList();
            methodCVerifications.betaf = methodCVerifications.betaf.Select(beta => roundBetaValue(beta)).ToList();
        }

        /// <summary>
        /// Rounds a beta that lies strictly between 1 and the float literal 1.1f up to three
        /// decimals, rounding upward rather than to the nearest value. For example, 1.0004 gives
        /// 1000.4, whose ceiling is 1001, so the result is 1.001, where rounding to nearest would
        /// give 1.000. Values of 1 or less, values from 1.1f up, and NaN (which fails both
        /// comparisons) come back unchanged.
        /// </summary>
        private double roundBetaValue(double beta)
        {
            return (beta > 1 && beta < 1.1f) ? Math.Ceiling(beta * 1000) / 1000 : beta;
        }
    }
}
