/*
 * Builds each anchor's combined tension and shear utilization from betaTensionMax and
 * betaShearMax. Those lists must already hold one entry per anchor. The value is appended to
 * betaCombined and a formula code to AllCombinedUsedFormula, at the same index.
 */
namespace TORNEVAN.Calculate
{
    using System;

    public partial class Calculate
    {
        void CombinedNoSteelUFactor()
        {
            for (int i = 0; i < arm.numarm; i++)
            {
                if (localTornevanProject.Seismic.Enabled && localTornevanProject.Eurocode.enabled)
                {
                    // Seismic Eurocode design uses the plain linear sum and records formula code
                    // 2.
                    finalData.totalCombined.betaCombined.Add(finalData.totalCombined.betaTensionMax[i] + finalData.totalCombined.betaShearMax[i]);
                    finalData.totalCombined.AllCombinedUsedFormula.Add(2);
                }
                else
                {
                    // Otherwise the smaller of the power-1.5 sum and the linear sum divided by 1.2
                    // is kept. With both ratios at 0.6 the power sum is about 0.93 and the linear
                    // form 1.0, so code 0 is stored. With 1.0 and 0 the power sum is 1.0 against
                    // 0.83, so code 1 is stored.
                    if ((Math.Pow(finalData.totalCombined.betaTensionMax[i], 1.5) + Math.Pow(finalData.totalCombined.betaShearMax[i], 1.5)) > ((finalData.totalCombined.betaTensionMax[i] + finalData.totalCombined.betaShearMax[i]) / 1.2f))
                    {
                        finalData.totalCombined.betaCombined.Add((finalData.totalCombined.betaTensionMax[i] + finalData.totalCombined.betaShearMax[i]) / 1.2f);
                        finalData.totalCombined.AllCombinedUsedFormula.Add(1);
                    }
                    else
                    {
                        finalData.totalCombined.betaCombined.Add(Math.Pow(finalData.totalCombined.betaTensionMax[i], 1.5) + Math.Pow(finalData.totalCombined.betaShearMax[i], 1.5));
                        finalData.totalCombined.AllCombinedUsedFormula.Add(0);
                    }
                }
            }
        }
    }
}
