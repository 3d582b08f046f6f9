/*
 * For each anchor, appends the governing shear utilization from betasOnSingleAnchors to
 * betaShearMax. CombinedNoSteelUFactor and TotalCombinedUFactor read it by the same index.
 */
namespace TORNEVAN.Calculate
{
    using System;

    public partial class Calculate
    {
        void ShearMaxUFactor()
        {
            var max = 1.0;
            for (int i = 0; i < arm.numarm; i++)
            {
                // Seismic design outside Eurocode takes the largest of steel, sfla, pryout and
                // edge, with max reset to the steel value for each anchor.
                if (localTornevanProject.Seismic.Enabled && !localTornevanProject.Eurocode.enabled)
                {
                    max = finalData.totalCombined.betasOnSingleAnchors.betassteel[i];
                    if (finalData.totalCombined.betasOnSingleAnchors.betassfla[i] > max)
                    {
                        max = finalData.totalCombined.betasOnSingleAnchors.betassfla[i];
                    }
                    if (finalData.totalCombined.betasOnSingleAnchors.betaspryout[i] > max)
                    {
                        max = finalData.totalCombined.betasOnSingleAnchors.betaspryout[i];
                    }
                    if (finalData.totalCombined.betasOnSingleAnchors.betasedge[i] > max)
                    {
                        max = finalData.totalCombined.betasOnSingleAnchors.betasedge[i];
                    }
                    finalData.totalCombined.betaShearMax.Add(max);
                }
                else
                {
                    // Otherwise only pryout and edge are compared, and steel values are not part
                    // of this list.
                    finalData.totalCombined.betaShearMax.Add(Math.Max(finalData.totalCombined.betasOnSingleAnchors.betaspryout[i], finalData.totalCombined.betasOnSingleAnchors.betasedge[i]));
                }
            }
        }
    }
}
