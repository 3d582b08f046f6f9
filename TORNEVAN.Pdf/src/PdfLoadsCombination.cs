/*
 * Carries one load combination's design and sustained loads, flags and utilisation as plain
 * settable properties for the report. PdfInputData creates one of these per project combination.
 */
using TORNEVAN.Data;

namespace TORNEVAN.Pdf
{
    public class PdfLoadsCombination
    {
        public int id { get; set; }
        public string name { get; set; }
        public double nsd { get; set; }
        public double vsd1 { get; set; }
        public double vsd2 { get; set; }
        public double msd1 { get; set; }
        public double msd2 { get; set; }
        public double mtsd { get; set; }
        public double nsdsus { get; set; }
        public double msd1sus { get; set; }
        public double msd2sus { get; set; }
        public bool isSeismic { get; set; }
        public bool isFire { get; set; }
        public bool isSelected { get; set; }
        public bool isDecisive { get; set; }
        public string seismic { get; set; }
        public string fire { get; set; }
        /// <summary>
        /// Holds the utilisation from the calculation results, or NaN when that combination has no
        /// result.
        /// </summary>
        public double util { get; set; }
        public bool IsAutoCalculatedAlphasus { get; set; }
    }
}
