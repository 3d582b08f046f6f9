/*
 * Holds the intermediate and result values of one calculation as public fields with no methods, so
 * the code that fills it and the code that reads it share these fields directly.
 */
using System.Collections.Generic;

namespace TORNEVAN.Data
{
    public class MellemRegning
    {
        public double option;
        public double bfck;
        public double fckcube;
        public double psic;
        
        public double ngsd, vgsd, alpha1, nrks, gammanrks, ncrkp,
            atsf, nrkp, a0cn, nrkc, atccf, atsfh, vrks, vrds, gammavrks,
            gammam0rks, k, gammavrkcp, ascpf, atpof, heff, e1, m0rks,
            ascef2n, gammavrkc, utension, ushear, ucombined;

        public double
            nsd1, nsd2 , nsd3 , nsd4 , nsd5 , nsd6 , nsd7 , nsd8 , nsd9 , mtsd ,

            vsda1, vsda2, vsda3 , vsda4 , vsda5 , vsda6 , vsda7 , vsda8 , vsda9 ,

            alphaa1 , alphaa2 , alphaa3 , alphaa4 , alphaa5 , alphaa6 , alphaa7 , alphaa8 , alphaa9 ,

            vsdda1 , vsdda2 ,

            alphada1 , alphada2 ;



        public double gammacrsp, alpham, vgsdd, fhsd, frk, fcrk, a0c, ac, psis, psire,

            psiucr, frd, uv, fsd1, fsd2, uv11, alpham11, alpham22 , fsd3 , fsd4 , uv22 ,

            uv33, alpham33, gammanrkc, gammanrkp, bfckcube, spl, n0rksp, uf, atccf29,

            psignp, basePlateR, anchorLayoutR, le, li, Util ;



        /// <summary>
        /// Null until assigned, unlike gcefv, which is created with the object.
        /// </summary>
        public SplittingFailureValues gsfv;

        public ConcreteConeFailureValues gccfv , gccfvx ;

        public ConcreteEdgeFailureValue gcefv = new ConcreteEdgeFailureValue ( );

        /// <summary>
        /// Decimal, unlike the double fields around it, so arithmetic that mixes them needs
        /// explicit casts.
        /// </summary>
        public decimal maxTsp, maxTconcrcf, maxTcombcf;

        public int tspWordId ;

        public double maxVrkcp ;

        public double maxScpf ;

        public ushort maxScpfid ;

        /// <summary>
        /// Starts empty, while maxScpfAnchorid, nsdX, vsdaX, alphaaX, the AnchorId lists and
        /// unsuitableReasons start null and must be created before items are added.
        /// </summary>
        public List < int > tempCCFanchorList = new List < int > ( ) ;



        /// <summary>
        /// All four factors start at 1.0, so multiplying by one that was never set leaves a value
        /// unchanged.
        /// </summary>
        public double alphagap = 1.0 , alphaseis_max_pryout = 1.0 , alphaseis_pullout = 1.0 , alphaseis_steelfailure = 1.0 ;



        public List < int > maxScpfAnchorid ;



        public double betaTensionSteelMax, betaShearSteelMax;

        public double betaCombinedSteel, betaTensionMax;

        public double betaShearMax, betaCombined, betaCombinedMax;

        public int betaCombinedFormula;

        public List < double > nsdX, vsdaX, alphaaX;

        public List < int > gccfvAnchorId , gsfvAnchorId , gccfvxAnchorId , gcefvAnchorId ;

        public double maxScef ;

        /// <summary>
        /// Starts at -1 instead of the int default 0, so an unset value can be told apart from 0.
        /// </summary>
        public int winningAnchor = -1 ;



        public double utensionsf , utensionpof;

        public double ushearsfla, ushearsf, ucombined1, ucombined2;



        public bool approved ;

        public List < int > unsuitableReasons ;
    }
}
