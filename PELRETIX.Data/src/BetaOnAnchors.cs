/*
 * Holds nine lists of double values, one per named beta category, which callers fill and read
 * directly through the public fields.
 */
using System.Collections.Generic;

namespace PELRETIX.Data
{
    public class BetaOnAnchors
    {
        public List<double> betansteel;
        public List<double> betanpullout;
        public List<double> betancombined;
        public List<double> betanccone;
        public List<double> betansplit;
        public List<double> betassteel;
        public List<double> betassfla;
        public List<double> betaspryout;
        public List<double> betasedge;

        /// <summary>
        /// Creates every list empty so callers can Add to any of them without a null check.
        /// </summary>
        public BetaOnAnchors()
        {
            betansteel = new List<double>();
            betanpullout = new List<double>();
            betancombined = new List<double>();
            betanccone = new List<double>();
            betansplit = new List<double>();
            betassteel = new List<double>();
            betassfla = new List<double>();
            betaspryout = new List<double>();
            betasedge = new List<double>();
        }

    }
}
