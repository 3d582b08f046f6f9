/*
 * Appends each anchor's overall combined utilization to betaCombinedMax, which
 * SetSingleMaxValueForPDF scans. The tension, shear and combined lists must already be filled.
 */
namespace TORNEVAN.Calculate
{
    using System;

    public partial class Calculate
    {
        void TotalCombinedUFactor()
        {
            for (int i = 0; i < arm.numarm; i++)
            {
                // Seismic design takes the linear tension-plus-shear sum; otherwise the larger of
                // the steel and non-steel combined values is used.
                if (localTornevanProject.Seismic.Enabled)
                {
                    finalData.totalCombined.betaCombinedMax.Add(finalData.totalCombined.betaTensionMax[i] + finalData.totalCombined.betaShearMax[i]);
                }
                else
                {
                    finalData.totalCombined.betaCombinedMax.Add(Math.Max(finalData.totalCombined.betaCombinedSteel[i], finalData.totalCombined.betaCombined[i]));
                }
            }
        }
    }
}
