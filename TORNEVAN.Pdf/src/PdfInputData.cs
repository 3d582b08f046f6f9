/*
 * Flattens a project's design and sustained loads, reinforcement and lever-arm settings into
 * properties the report reads. When the loads configurator is on, it also builds one
 * PdfLoadsCombination per project combination. Each entry is tagged with its utilisation from
 * allResults and with flags saying whether it is the one chosen for the report or the decisive
 * one. The names of those two combinations are kept separately. decisiveCombo and the combination
 * IDs are compared directly with each other and with the keys of allResults, so all three must use
 * the same numbering.
 */
using TORNEVAN.Project;
using System.Collections.Generic;
using System.Linq;

namespace TORNEVAN.Pdf
{
    public class PdfInputData
    {
        public PdfInputData() { }

        /// <summary>
        /// allResults maps a combination ID to its utilisation, and it is only read when the
        /// configurator is enabled.
        /// </summary>
        public PdfInputData(Base input, Dictionary<int, double> allResults, int decisiveCombo)
        {
            Nsd = (double)input.DesignLoads.Nsd;
            Vsd1 = (double)input.DesignLoads.Vsd1;
            Vsd2 = (double)input.DesignLoads.Vsd2;
            Msd1 = (double)input.DesignLoads.Msd1;
            Msd2 = (double)input.DesignLoads.Msd2;
            Mtsd = (double)input.DesignLoads.Mtsd;

            Nsdsus = (double)input.SustainedLoads.Nsd;
            Msd1sus = (double)input.SustainedLoads.Msd1;
            Msd2sus = (double)input.SustainedLoads.Msd2;

            Diameter = input.Reinforcement.Diameter;
            DistanceRebars = input.Reinforcement.DistanceRebars;
            DistanceStirrups = input.Reinforcement.DistanceStirrups;
            EdgeReinforcement = input.Reinforcement.EdgeReinforcement;
            CrackReinforcement = input.Reinforcement.CrackReinforcement;

            // LeverArm is true only for an Installation value above zero; zero or a negative value
            // counts as no lever arm.
            LeverArm = input.Leverarm.Installation > 0;
            rotational = input.Leverarm.Alpham;
            leverarmDistance = input.Leverarm.Distance;

            isLoadsCombination = input.LoadsConfiguratorEnabled;

            // alphasus is set only when Eurocode is enabled; otherwise it stays 0.
            if(input.Eurocode.enabled)
            {
                alphasus = (double)input.Eurocode.alphasus;
            }

            // With the configurator off, loadsCombinations stays null and both combination names
            // stay null.
            if (input.LoadsConfiguratorEnabled)
            {
                loadsCombinations = new List<PdfLoadsCombination>();

                foreach (LoadsCombination inputCombination in input.Combinations)
                {
                    PdfLoadsCombination singleCombinationForPDF = new PdfLoadsCombination();

                    singleCombinationForPDF.id = inputCombination.ID;
                    singleCombinationForPDF.name = inputCombination.name;
                    singleCombinationForPDF.nsd = (double)inputCombination.loads.Nsd;
                    singleCombinationForPDF.vsd1 = (double)inputCombination.loads.Vsd1;
                    singleCombinationForPDF.vsd2 = (double)inputCombination.loads.Vsd2;
                    singleCombinationForPDF.msd1 = (double)inputCombination.loads.Msd1;
                    singleCombinationForPDF.msd2 = (double)inputCombination.loads.Msd2;
                    singleCombinationForPDF.mtsd = (double)inputCombination.loads.Mtsd;
                    singleCombinationForPDF.nsdsus = (double)inputCombination.sustainedLoads.Nsd;
                    singleCombinationForPDF.msd1sus = (double)inputCombination.sustainedLoads.Msd1;
                    singleCombinationForPDF.msd2sus = (double)inputCombination.sustainedLoads.Msd2;
                    singleCombinationForPDF.isSeismic = inputCombination.seismic.Enabled;
                    singleCombinationForPDF.isFire = inputCombination.fire.enabled;
                    // An entry is selected when its ID equals SelectedCombinationForPDF, and
                    // decisive when its ID equals decisiveCombo. One combination may be both.
                    singleCombinationForPDF.isSelected = input.SelectedCombinationForPDF == inputCombination.ID;
                    singleCombinationForPDF.isDecisive = decisiveCombo == inputCombination.ID;
                    // The alphasus flag is project-wide, so every entry gets the same value.
                    singleCombinationForPDF.IsAutoCalculatedAlphasus = input.Eurocode.autoCalculatedAlphasus;

                    // A combination with no entry in allResults gets NaN as its utilisation,
                    // rather than the dictionary indexer throwing on the missing key.
                    if (allResults.Any(x => x.Key == inputCombination.ID))
                    {
                        singleCombinationForPDF.util = allResults[inputCombination.ID];
                    }
                    else
                    {
                        singleCombinationForPDF.util = double.NaN;
                    }
                    loadsCombinations.Add(singleCombinationForPDF);

                    // If several entries share the decisive or selected ID, the last one in the
                    // list sets the name.
                    if (singleCombinationForPDF.isDecisive)
                    {
                        decisive_combination_name = singleCombinationForPDF.name;
                    }

                    if (singleCombinationForPDF.isSelected)
                    {
                        pdf_combination_name = singleCombinationForPDF.name;
                    }
                }

                // A value of -1 means no combination was picked for the report, so the decisive
                // name is used. This check must run after the loop, because
                // decisive_combination_name is set inside it.
                if (input.SelectedCombinationForPDF == -1)
                {
                    pdf_combination_name = decisive_combination_name;
                }
            }
        }

        public List<PdfLoadsCombination> loadsCombinations;

        public double Nsd { get; set; }
        public double Vsd1 { get; set; }
        public double Vsd2 { get; set; }
        public double Msd1 { get; set; }
        public double Msd2 { get; set; }
        public double Mtsd { get; set; }

        public double Nsdsus { get; set; }
        public double Msd1sus { get; set; }
        public double Msd2sus { get; set; }

        public bool isLoadsCombination { get; set; }
        public string pdf_combination_name { get; set; }
        public string decisive_combination_name { get; set; }

        public int Diameter { get; set; }
        public int DistanceRebars { get; set; }
        public int DistanceStirrups { get; set; }
        public bool EdgeReinforcement { get; set; }
        public bool CrackReinforcement { get; set; }
        public bool LeverArm { get; set; }

        public double rotational { get; set; }
        public double leverarmDistance { get; set; }

        public double alphasus { get; set; }

    }
}
