/*
 * Keeps every input, intermediate and result value of the calculation as a public field of one
 * Base object, so its methods pass data through that shared state rather than through parameters
 * and return values. ShearLoadDistribution picks a sequence of steps from the group string. For
 * groups e, f, g, h, i and l the sequence is a torsion-moment step, then a per-group initialiser,
 * then ShearLoadDistributionAnchorsSingleResultant, then an evaluation step. The group E and F
 * initialisers split the shear components vsd1d and vsd2d evenly over six or eight anchor
 * positions and add a per-position share from the mtvsd fields for some positions. Each step reads
 * fields written by the one before, so group, vsd1d, vsd2d and mtsdd must be set before
 * ShearLoadDistribution runs, and the order of calls inside each case matters.
 */
using System;

namespace TORNEVAN.Calculate
{
    [System.Runtime.InteropServices.Guid("63115A18-D1DB-4FE1-802D-9D976690EF98")]
    public partial class Base
    {
        /// <summary>
        /// None of the fields in this listing has an initialiser, so each one starts at 0, 0.0,
        /// false or null until a caller or a method of the class assigns it.
        /// </summary>
        public bool isDebug;
        public bool isFlood;
        public double  umax;
        public double  nsd;
        public double  maxration;
        public double  minration;
        public double  epsilon112;
        public double  epsilon134;
        public double  epsilon213;
        public double  epsilon224;
        public double  g12vsd1a1;
        public double  g12vsd1a2;
        public double  g12vsd2a1;
        public double  g12vsd2a2;
        public double  g24vsd1a4;
        public double  g24vsd1a2;
        public double  g24vsd2a4;
        public double  g24vsd2a2;
        public double  g34vsd1a3;
        public double  g34vsd1a4;
        public double  g34vsd2a3;
        public double  g34vsd2a4;
        public double  g13vsd1a3;
        public double  g13vsd1a1;
        public double  g13vsd2a3;
        public double  g13vsd2a1;
        public double  msd2;
        public double  msd1;
        public int     s1;
        public int     s2;
        public int     H;
        public double  vsd1;
        public double  vsd2;
        public double  mtsd;
        public int     c1p;
        public int     c2p;
        public int     c1n;
        public int     c2n;

        public double  e1;
        public double  bfix1;
        public double  bfix2;
        public double  tfix;
        public double  le;
        public double  li;
        public double  aest;
        public double  aint;
        public double  distre;
        public double  dre;
        public double  distst;
       
        public int     inSteelChoice;
        /// <summary>
        /// ShearLoadDistribution switches on this string. The comparison is ordinal and
        /// case-sensitive, so "B" or " b" matches no case. A null or unlisted value runs no shear
        /// step and leaves the fields unchanged.
        /// </summary>
        public string group;
        public double s12min;
        public double c12min;
        public double psignp;
        public int groupoption;

        public double n0rkc1;
        public double gammanrks;
        public double gammanrkp;
        public double gammanrkc;
        public double gammacrsp;
        public double gammavrks;
        public double gammam0rks;
        public double gammavrkc;
        public double gammavrkcp;
        public double gammafrk;
        public double m0rks;
        public double nrks;
        public double nrkp;
        public double ncrkp;

        public double cccr;
        public double ccmin;
        public double scmin;
        public double sccr;
        public double  cmin;       
        public double  smin;
        public double ccr;

        public double  scr;
        public double  scrn;
        public double ccrn;
        public double heff;
        public double ind;
        public double inds;
        public double frk;
        public double fcrk;
        public bool clamped;
        public double nutheight;
        public double hmin;
        public double df;
        public double  scrsp;
        public double ccrsp;
        public double vrks;
        public double k;

        public double dnom;
        public double  hnom;
        public double h1;
        public double d;

        public double  tinst;
        public double  tfixdb;
        public double  ds;
        public double  lf;

        public double as0;
        public double psic3037;
        public double psic4050;
        public double psic5060;
        public double psic3037c;
        public double psic4050c;
        public double psic5060c;
        public double tfixmin;
        public double tfixmax;
        public double Diviation;
        public string vcText1,vcText2;
        public string vcSecondary1, vcSecondary2, vcSecondary3, vcSecondary4;
        public string vcInstallationImg;
        public string vcPrimaryText;
        public int id;
        public string ThisAnchorID;
        public string vcAnchorName;
        public string vcAnchorDim;
        public string vcAnchor;
        public string vcProdData;
        public string vcArtCode;
        public string vcType;
        public string vcImg;
        public string vcpdf;

        public string vcCECC;
        public string vcApproval;


        public double n0rksp;
        public int Steel;
        public int Sort;
        public int isTechApproved;
        public double sw;
        public double anchorLayoutR;
        public double basePlateR;
        public double ap;
        public TORNEVAN.Data.AnchorTemperature seltemp;
        
        #region GlobalVars
        /// <summary>
        /// vsd2a2 and vsd2a3 belong with vsd2a1 and vsd2a4 to vsd2a9, which are declared further
        /// down. The group E and F initialisers write them all together.
        /// </summary>
        public double vsd2a2, vsd2a3, psiucrn, aucr, bucr, fck, fckcube, psic, ecm, vgsd, alpha1;
        public double ucombined, ucombined1, ucombined2,solve;
        public double atsf, atpof;
        public double cd1p, cd1n, cd2p, cd2n, sd1, sd2, en1, en2, ev, d1p, cmax1p, zz, q1, n, q2, a3, cmax1n, cmax2p, cmax2n;
        public double dc;
        public double hdeff, cmax, sdcrn, cdcrn, a0cn, arm1, arm2, armratio, acn, acn1p, acn1n, acn2p, acn2n, minc, psisn;
        public double minx, nrkc;
        public double cen1c, cen2c;
        public double lfix1, lfix2;
        public double d1n, d2p, d2n;
        public double psiren, atccf;
        public double nrksp;
        public double atsfh;
        public double assf, assfla;
        public double eq;
        public double ascpf;
        public double C, cr, cl, alphav, dpsihsp, psihsp, psishp, gamma0rks, n0rkc, psiecn, psiecn1, psiecn2, spl, cd, v0rkc;
        public double a0cv, acv, cdr, cdl, hd, psisv, psidhv, sd, cdr1, psihv, psialphav, psialpha, psidecv, psiecv, psiucrv, psirev, DefaultLast, minedge;
        public double uf, vrkc;
        public double ascef1p, alpha2, ascef2p, ascef1n, ascef2n, utension,  ushear, addfla, edgere;
       
        public double nsdd;
        public double msd1d;
        public double msd2d, nsdd1, nsdd2;
        public double nsd1d, nsd2d;
        public double ast, nd,md,dmn,bfix, lfix, epsilonl, epsilonc, ngsd, est,ae,amn,emn,cmn,a2mn, a1mn, a0mn,e0, sigmac, sigmas, i2, alpha, at, x, yg, epsilons;
        public string MellemReg;
        public string SQL2;
        public string ErrMes;
        public string vcAnchorType;
        public bool LeverarmClamp;
        public double utensionsf, utensionpof;
        public double tug;
        public double bfck, bfckcube;
        public double icount;
        public double fhsd, vsda1, vsda2, alpham11, alpham22, alpham33, alpham44, epsilona, yratio;
        public double yv1, x2, x1;
        public double as1, as2, as3, as4, d1, d2, d3, d4, imn;
        /// <summary>
        /// vsd1d and vsd2d are the two shear components. ShearLoadDistribution tests them for zero
        /// in group b, and the group E and F initialisers divide them among the anchor positions.
        /// </summary>
        public double no, vhsd, nhsd, vsd1d, vsd2d, nsd1, nsd2, nsd3, nsd4, nsd5, nsd6, nsd7, nsd8, nsd9;
        public double vsda3, vsda4, vsda5, vsda6, vsda7, vsda8, vsda9;
        public double alphaa1, alphaa2, alphaa3, alphaa4, alphaa5, alphaa6, alphaa7, alphaa8, alphaa9;
        public double vsdda1, vsdda2, vsdda3, vsdda4, vsdda5, vsdda6, nrkc6, nrkc8, alphada1, alphada2, tccf1;
        public double tccf2, btccfg12, tsf1, tsf2, btsfg12, ssf1, ssf2, scpf1, scpf2;
        public double bscpfg, bscefa12p, bscefa11n, bscefa12n, bscefa22p, bscefa21p, bscefa22n, bscefg2p, bscefg2n;
        public double alpham, nrkc1, nrkc2, vgsdd, vrkcp, ev1, tsfa2, tsfa4, tpof2, tccf3, tccf4;
        public double tccf5, tccf7, tccf9, ctccfg12, ctccfg24, ctccfg34, ctccfg13, ctccfg1234;
        public double tsf3, tsf4, tsf5, tsf7, tsf9, ctsfg12, ctsfg24, ctsfg34, ctsfg13, ctsfg1234, cscefg131n;
        public double ssf3, ssfla1, ssfla2, ssfla3, ssfla4, ssfla5, scpf3, cscpfg12, cscpfg24, cscpfg34, cscpfg13, cscpfg1234, cscef1, cscef2, cscef3, cscef4, cscefg12, cscefg24, cscefg34, cscefg13, cscefg1234;
        /// <summary>
        /// mtsdd is the third value in the group b zero test, next to vsd1d and vsd2d.
        /// </summary>
        public double nrkc3, nrkc4, nrkc5, nrkc7, nrkc9, mtsdd;
        public double g12vsda1, g12vsda2, g24vsda2, g24vsda4, g34vsda3, g34vsda4, g13vsda1, g13vsda3, g12alphaa1, g12alphaa2, g24alphaa2, g24alphaa4, g34alphaa3, g34alphaa4, g13alphaa1, g13alphaa3;
        public double cscefa12p, cscefa11n, cscefa22p, cscefa21p, cscefa31n, cscefa32n, cscefa42n, cscefa41p, cscefg122p, cscefg241p, cscefg342n;
        public double dscefa12p, dscefa11n, dscefa12n, dscefa22p, dscefa22n, dscefa31p, dscefa32n, dscefa32p, escefa12p, escefa11n, escefa22p, escefa31p, escefa32p, escefa41n, escefa42n, escefa52n, escefa62n, escefa61p, fscefa12p, fscefa11n, fscefa22p, fscefa31p, fscefa32p, fscefa41n, fscefa51p, fscefa61n, fscefa62n, fscefa72n, fscefa82n, fscefa81p, gscefa12p, gscefa11n, gscefa22p, gscefa31p, gscefa32p, gscefa41n, gscefa61p, gscefa71n, gscefa72n, gscefa82n, gscefa92n, gscefa91p;
        public double dscefg122p, dscefg232p, dscefg122n, dscefg232n, escefg122p, escefg232p, escefg141n, escefg452n, escefg562n, escefg361p, fscefg122p, fscefg232p, fscefg141n, fscefg461n, fscefg351p, fscefg581p, fscefg672n, fscefg782n, gscefg122p, gscefg232p, gscefg141n, gscefg471n, gscefg361p, gscefg691p, gscefg782n, gscefg892n;
        public double nsdg12, nsdg24, nsdg34, nsdg13, nsdg1234, tsfa1, tsfa5, tsfa6, tsfa7, tsfa8, tsfa9, tpof1, tpof3, tpof4, tpof5, tpof6, tpof7, tpof8, tpof9;
        public double etccfg12, etccfg23, etccfg36,  etccfg56, etccfg45, etccfg14, etccfg123,  etccfg456, etccfg1245, etccfg2356, etccfgall;
        public double etsfg12, etsfg23, etsfg36, etsfg56, etsfg45, etsfg14, etsfg123, etsfg456, etsfg1245, etsfg2356, etsfgall;
        public double ssf4, ssf5, ssf6, ssf7, ssf8, ssf9, ssfla6, ssfla7, ssfla8, ssfla9, scpf4, scpf5, scpf6, scpf7, scpf8, scpf9;
        public double escpfg12, escpfg23, escpfg36, escpfg56, escpfg45, escpfg14, escpfg123, escpfg456, escpfg1245, escpfg2356, escpfgall;
        public double fscpfg12, fscpfg23, fscpfg35, fscpfg58, fscpfg78, fscpfg67, fscpfg46, fscpfg14, fscpfg146, fscpfg123, fscpfg358, fscpfg678, fscpfg124, fscpfg235, fscpfg578, fscpfg467, fscpfg12467, fscpfg23578, fscpfg12345, fscpfg45678, fscpfgall;
        public double gscpfg12, gscpfg23, gscpfg36, gscpfg69, gscpfg89, gscpfg78, gscpfg47, gscpfg14, gscpfg147, gscpfg123, gscpfg369, gscpfg789, gscpfg124578, gscpfg235689, gscpfg123456, gscpfg456789, gscpfgall;
        public double nsdg23, nsdg123, dscpfg12, dscpfg23, dscpfg123, a0c, ac, psis, psire, psiucr, frd, uv, fsd1, fsd2, uv11, fsd3, fsd4, uv22, uv33, uv44, tsfa3, dtccfg12, dtccfg23, dtccfg123, dtsfg12, dtsfg23, dtsfg123, d0;
        public double nsdg36, nsdg56, nsdg45, nsdg14, nsdg456, nsdg1245, nsdg2356, nsdgall, nsdg35, nsdg58, nsdg78, nsdg67, nsdg46, nsdg358, nsdg678, nsdg146, nsdg124, nsdg235, nsdg578, nsdg467, nsdg12467, nsdg23578, nsdg12345, nsdg45678;
        public double ftccfg12, ftccfg23, ftccfg35, ftccfg58, ftccfg78, ftccfg67, ftccfg46, ftccfg14, ftccfg123, ftccfg358, ftccfg678, ftccfg146, ftccfg124, ftccfg235, ftccfg578, ftccfg467, ftccfg12467, ftccfg23578, ftccfg12345, ftccfg45678, ftccfgall;
        public double ftsfg12, ftsfg23, ftsfg35, ftsfg58, ftsfg78, ftsfg67, ftsfg46, ftsfg14, ftsfg123, ftsfg358, ftsfg678, ftsfg146, ftsfg124, ftsfg235, ftsfg578, ftsfg467, ftsfg12467, ftsfg23578, ftsfg12345, ftsfg45678, ftsfgall;
        public double nsdg69, nsdg89, nsdg47, nsdg369, nsdg789, nsdg147, nsdg236, nsdg689, nsdg478, nsdg124578, nsdg235689, nsdg123456, nsdg456789;
        public double gtccfg12, gtccfg23, gtccfg36, gtccfg69, gtccfg89, gtccfg78, gtccfg47, gtccfg14, gtccfg123, gtccfg369, gtccfg789, gtccfg147, gtccfg124, gtccfg236, gtccfg689, gtccfg478, gtccfg124578, gtccfg235689, gtccfg123456, gtccfg456789, gtccfgall;
        public double gtsfg12, gtsfg23, gtsfg36, gtsfg69, gtsfg89, gtsfg78, gtsfg47, gtsfg14, gtsfg123, gtsfg369, gtsfg789, gtsfg147, gtsfg124, gtsfg236, gtsfg689, gtsfg478, gtsfg124578, gtsfg235689, gtsfg123456, gtsfg456789, gtsfgall;
        public double nsdg246, nsdg356, nsdg135, nsdg3456, nsdg1246, nsdg2456, nsdg1356, nsdg1235, nsdg23456, nsdg13456, nsdg12456, nsdg12346;
        public double htccfg12, htccfg24, htccfg46, htccfg56, htccfg35, htccfg13, htccfg124, htccfg246, htccfg456, htccfg356, htccfg135, htccfg123, htccfg1234, htccfg3456, htccfg1246, htccfg2456, htccfg1356, htccfg1235, htccfg23456, htccfg13456, htccfg12346, htccfg12345, htccfg12456, htccfg12356, htccfgall;
        public double htsfg12, htsfg24, htsfg46, htsfg56, htsfg35, htsfg13, htsfg124, htsfg246, htsfg456, htsfg356, htsfg135, htsfg123, htsfg1234, htsfg3456, htsfg1246, htsfg2456, htsfg1356, htsfg1235, htsfg23456, htsfg13456, htsfg12346, htsfg12345, htsfg12456, htsfg12356, htsfgall;
        public double hscpfg12, hscpfg24, hscpfg46, hscpfg56, hscpfg35, hscpfg13, hscpfg124, hscpfg246, hscpfg456, hscpfg356, hscpfg135, hscpfg123, hscpfg1234, hscpfg3456, hscpfg1246, hscpfg2456, hscpfg1356, hscpfg1235, hscpfg23456, hscpfg13456, hscpfg12346, hscpfg12345, hscpfg12456, hscpfg12356, hscpfgall;
        public double vsdg24, vsdg56, vsdg13, vsdg246, vsdg356, vsdg135, vsdg1234, vsdg3456, vsdg1246, vsdg2456, vsdg1356, vsdg1235, vsdg23456, vsdg13456, vsdg12346, vsdg12456, vsdg12356;
        public double hscefa11n, hscefa12p, hscefa22p, hscefa21p, hscefa31n, hscefa41p, hscefa51n, hscefa52n, hscefa62n, hscefa61p, hscefg122p, hscefg562n, hscefg31n, hscefg41p;
        public double ltccfg12, ltccfg13, ltccfg23, ltccfgall, ltsfg12, ltsfg13, ltsfg23, ltsfgall, lscpfg12, lscpfg13, lscpfg23, lscpfgall, lscefa12p, lscefa22n, lscefa21n, lscefa31p, lscefa32n, lscefg232n, lscefg12p, lscefg21n, lscefg31p;
        public double vsd11, vsd22, vsd33, vsd44, vsd55, vsd66, nsd11, nsd22, nsd33, nsd44, nsd55, nsd66;
        public double n0rkc2, sdd1, sdd2;
        public int MortarLayer;
        #endregion
                public string CalcMethod;
        public double signberegnA;
        public double signberegnB;



        /// <summary>
        /// X1, X2, Yg1 and Yg2 are separate fields from x1, x2 and yg declared above, because C#
        /// names are case-sensitive.
        /// </summary>
        public double X1;
        public double X2;
        public double Yg1;
        public double Yg2;
        public double epsilonc1;
        public double epsilonl1;
        public double epsilonc2;
        public double epsilonl2;
        public double tp1;
        public double epsilonc11;
        public double fr1;
        public double fr2;
        public double tp2;
        public double epsilonc22;
        public double vtp1; 
        /// <summary>
        /// maxratio and minratio are distinct fields from maxration and minration near the top of
        /// the class. Assigning one pair does not change the other.
        /// </summary>
        public double maxratio;
        public double minratio;
        public double nsdmax;
        public double nsdmin;
        public double epsilon11, epsilon21;
        public double fg56;
        /// <summary>
        /// These are per-position additions to the first shear component, applied on top of the
        /// even share. Group E reads positions 1, 3, 4 and 6, and group F reads positions 1, 3, 6
        /// and 8. Any position not read keeps its value without affecting a result.
        /// </summary>
        public double mtvsd1a1;
        public double mtvsd1a2;
        public double mtvsd1a3;
        public double mtvsd1a4;
        public double mtvsd1a6;
        public double mtvsd1a7;
        public double mtvsd1a8;
        public double mtvsd1a9;

        /// <summary>
        /// These are the second-component counterparts of the mtvsd1 fields, read at the same
        /// positions: 1, 3, 4 and 6 in group E, and 1, 3, 6 and 8 in group F.
        /// </summary>
        public double mtvsd2a1;
        public double mtvsd2a2;
        public double mtvsd2a4, mtvsd2a3;
        public double mtvsd2a6;
        public double mtvsd2a7;
        public double mtvsd2a8;
        public double mtvsd2a9;

        public double epsilon12, epsilon22;
       
        public double tccf6;
        public double tccf8;
        public double tsf6;
        public double tsf8;
        public double nsdg12356;
        public double mtvsd1a5;
        public double mtvsd2a5;
        public double vgdg123, vgdg456;
        public double epsilon13, epsilon23,ushearsf,ushearsfla;
        public double vsd2a1;
        public double epsilon1123;
        public double epsilon1456;
        public double epsilon214;
        public double epsilon225;
        public double epsilon236;
        /// <summary>
        /// These are the resulting per-position values of the first shear component. Group E writes
        /// positions 1 to 6 and group F writes positions 1 to 8. Any position a group does not
        /// write keeps whatever value it already held.
        /// </summary>
        public double vsd1a1;
        public double vsd1a2;
        public double vsd1a3;
        public double vsd1a4;
        public double vsd1a5;
        public double vsd1a6;
        public double vsd1a7;
        public double vsd1a8;
        public double vsd1a9;
        /// <summary>
        /// The second-component results follow the same rule: group E writes vsd2a1 to vsd2a6 and
        /// group F writes vsd2a1 to vsd2a8.
        /// </summary>
        public double vsd2a4;
        public double vsd2a5;
        public double vsd2a6;
        public double vsd2a7;
        public double vsd2a8;
        public double vsd2a9;
        public double tRkucr;
        public double hefcalc;
        public double n0rkp;
        public double tRk;
        public double nrkpb;


        /// <summary>
        /// Unlike most fields in the class, these have no access modifier, so they are private and
        /// cannot be read from outside the class.
        /// </summary>
        int sign;
        double local_nrkp1, local_nrkp2, local_nrkp3, local_nrkp4, local_nrkp5, local_nrkp6, local_nrkp7, local_nrkp8, local_nrkp9;
        public double atccf29;
        public double atccf29max;
        /// <summary>
        /// These vsdg fields are private, while the vsdg fields declared with the global variables
        /// are public. The two lists use different names, so no name is declared twice.
        /// </summary>
        double vsdg14, vsdg36, vsdg123, vsdg456, vsdg1245, vsdg2356, vsdgall, vsdg12, vsdg23, vsdg35, vsdg58, vsdg78, vsdg67, vsdg46, vsdg146, vsdg358, vsdg678, vsdg124, vsdg235, vsdg578, vsdg467, vsdg12467, vsdg23578, vsdg12345,
  vsdg45678, vsdg69, vsdg89, vsdg47, vsdg369, vsdg789, vsdg147, vsdg123456, vsdg235689, vsdg456789, vsdg124578;

        double fm;
        public double alphag;
        public TORNEVAN.Data.SplittingFailureValues gsfv;
        public TORNEVAN.Data.ConcreteConeFailureValues gccfv;
        public TORNEVAN.Data.ConcreteConeFailureValues gccfvx;
        public TORNEVAN.Data.ConcreteEdgeFailureValue gcefv;
        public double maxTsp;
        public double maxTccf;
        public double maxVrkcp;
        public double maxScpf;
        /// <summary>
        /// As a ushort, this field holds only whole numbers from 0 to 65535.
        /// </summary>
        public ushort maxScpfid;
        public double maxScef;

        /// <summary>
        /// Runs the shear steps chosen by group in a fixed order. The steps share results through
        /// fields, so swapping calls inside a case would give a step values left over from a
        /// previous run, or still at their defaults. The switch has no default case, so an
        /// unmatched group returns without touching any field.
        /// </summary>
        private void ShearLoadDistribution()
        {
            switch (group)
            {
                // Group a has no shear step here, so its fields keep their previous values.
                case "a":
                    break;
                case "b":
                    // The single & evaluates all three comparisons without short-circuiting. The
                    // result matches && because the comparisons have no side effects. The test is
                    // exact, so a load as small as 1e-12 on any of the three takes the else
                    // branch.
                    if (vsd1d == 0.0 & vsd2d == 0.0 & mtsdd == 0.0)
                    {
                        // When all three loads are exactly zero, the distribution is skipped and
                        // only the group B result fields are reset to 0.0.
                        ShearLoadInitVarsGroupB();
                    }
                    else
                    {
                        // Group b has no initialiser of its own on this path. The torsion step
                        // feeds the shared single-resultant distribution, which is followed by the
                        // group B evaluation.
                        ShearTorsionMomentGroupB();
                        ShearLoadDistributionAnchorsSingleResultant();
                        ShearLoadEvaluationGroupB();
                    }
                    break;
                case "c":
                    // Group c also runs no initialiser between its torsion step and the shared
                    // distribution.
                    ShearTorsionMomentGroupC();
                    ShearLoadDistributionAnchorsSingleResultant();
                    ShearLoadEvaluationGroupC();
                    break;
                case "d":
                    // Group d ends after the shared distribution, because no evaluation call
                    // follows it.
                    ShearTorsionMomentGroupD();
                    ShearLoadDistributionAnchorsSingleResultant();
                    break;
                case "e":
                    // The torsion step runs before ShearLoadInitVarsGroupE, which reads the mtvsd
                    // fields. The values it combines are therefore the ones present after that
                    // call.
                    ShearTorsionMomentGroupE();
                    ShearLoadInitVarsGroupE();
                    ShearLoadDistributionAnchorsSingleResultant();
                    ShearLoadEvaluationGroupE();
                    break;
                case "f":
                    // This follows the same order as group e, with ShearLoadInitVarsGroupF reading
                    // the mtvsd fields after the torsion step.
                    ShearTorsionMomentGroupF();
                    ShearLoadInitVarsGroupF();
                    ShearLoadDistributionAnchorsSingleResultant();
                    ShearLoadEvaluationGroupF();
                    break;
                case "g":
                    // Group g follows the same four-step pattern with its own torsion, initialiser
                    // and evaluation methods.
                    ShearTorsionMomentGroupG();
                    ShearLoadInitVarsGroupG();
                    ShearLoadDistributionAnchorsSingleResultant();
                    ShearLoadEvaluationGroupG();
                    break;
                case "h":
                    // Groups h and i run the same four HI methods, so any change to these calls
                    // must be made in both cases to keep them alike.
                    ShearTorsionMomentGroupHI();
                    ShearLoadInitVarsGroupHI();
                    ShearLoadDistributionAnchorsSingleResultant();
                    ShearLoadEvaluationGroupHI();
                    break;
                case "i":
                    ShearTorsionMomentGroupHI();
                    ShearLoadInitVarsGroupHI();
                    ShearLoadDistributionAnchorsSingleResultant();
                    ShearLoadEvaluationGroupHI();
                    break;
                case "l":
                    // Group l follows the four-step pattern with its own methods.
                    ShearTorsionMomentGroupL();
                    ShearLoadInitVarsGroupL();
                    ShearLoadDistributionAnchorsSingleResultant();
                    ShearLoadEvaluationGroupL();
                    break;
            }
        }
        /// <summary>
        /// Sets each group B shear result field to 0.0, so later readers see zeros rather than
        /// values from an earlier calculation. It does not touch the per-position vsd1a and vsd2a
        /// fields or any other group's fields.
        /// </summary>
        public void ShearLoadInitVarsGroupB()
        {
            ssf1 = 0.0;
            ssf2 = 0.0;
            ssfla1 = 0.0;
            ssfla2 = 0.0;
            scpf1 = 0.0;
            scpf2 = 0.0;
            bscpfg = 0.0;
            bscefg2p = 0.0;
            bscefg2n = 0.0;
            bscefa12p = 0.0;
            bscefa11n = 0.0;
            bscefa12n = 0.0;
            bscefa21p = 0.0;
            bscefa22p = 0.0;
            bscefa22n = 0.0;
        }
        /// <summary>
        /// Gives each of six positions one sixth of each shear component, and adds the matching
        /// mtvsd value at positions 1, 3, 4 and 6. Positions 2 and 5 get only the even share, and
        /// positions 7 to 9 are not written. For example, vsd1d = 12 and mtvsd1a1 = 3 give vsd1a1 =
        /// 12 / 6 + 3 = 5 and vsd1a2 = 2. With vsd1d = 0, every position equals its mtvsd term or
        /// 0.
        /// </summary>
        public void ShearLoadInitVarsGroupE()
        {
            vsd1a1 = mtvsd1a1 + vsd1d / 6.0;
            vsd1a2 = vsd1d / 6.0;
            vsd1a3 = mtvsd1a3 + vsd1d / 6.0;
            vsd1a4 = mtvsd1a4 + vsd1d / 6.0;
            // Position 5 has no mtvsd term, so its value depends only on vsd1d.
            vsd1a5 = vsd1d / 6.0;
            vsd1a6 = mtvsd1a6 + vsd1d / 6.0;
            // The second component repeats the pattern with vsd2d and the mtvsd2 fields at the
            // same positions.
            vsd2a1 = mtvsd2a1 + vsd2d / 6.0;
            vsd2a2 = vsd2d / 6.0;
            vsd2a3 = mtvsd2a3 + vsd2d / 6.0;
            vsd2a4 = mtvsd2a4 + vsd2d / 6.0;
            vsd2a5 = vsd2d / 6.0;
            vsd2a6 = mtvsd2a6 + vsd2d / 6.0;
        }
        /// <summary>
        /// Gives each of eight positions one eighth of each shear component, and adds the matching
        /// mtvsd value at positions 1, 3, 6 and 8. Positions 2, 4, 5 and 7 get only the even share,
        /// and position 9 is not written. For example, vsd2d = 16 and mtvsd2a8 = -1 give vsd2a8 =
        /// 16 / 8 - 1 = 1 and vsd2a4 = 2.
        /// </summary>
        public void ShearLoadInitVarsGroupF()
        {
            vsd1a1 = mtvsd1a1 + vsd1d / 8.0;
            vsd1a2 = vsd1d / 8.0;
            vsd1a3 = mtvsd1a3 + vsd1d / 8.0;
            // Positions 4 and 5 both take only the even share, as do 2 and 7.
            vsd1a4 = vsd1d / 8.0;
            vsd1a5 = vsd1d / 8.0;
            vsd1a6 = mtvsd1a6 + vsd1d / 8.0;
            vsd1a7 = vsd1d / 8.0;
            vsd1a8 = mtvsd1a8 + vsd1d / 8.0;
            // The second component uses vsd2d and the mtvsd2 fields at positions 1, 3, 6 and 8,
            // matching the first.
            vsd2a1 = mtvsd2a1 + vsd2d / 8.0;
            vsd2a2 = vsd2d / 8.0;
            vsd2a3 = mtvsd2a3 + vsd2d / 8.0;
            vsd2a4 = vsd2d / 8.0;
            vsd2a5 = vsd2d / 8.0;
            vsd2a6 = mtvsd2a6 + vsd2d / 8.0;
            vsd2a7 = vsd2d / 8.0;
            vsd2a8 = mtvsd2a8 + vsd2d / 8.0;
        }
    }
}
