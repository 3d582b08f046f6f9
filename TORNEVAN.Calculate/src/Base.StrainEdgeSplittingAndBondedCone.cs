/*
 * Resets shared fields, finds the depth x of the compressed zone of a section under axial force nd
 * and moment md, and computes three resistance values, each a base value scaled by an area ratio
 * and a product of factors. Strain solves a cubic by Newton's method for a rectangle of width
 * bfix. StrainCircular runs a secant search for a circle of radius basePlateR, calling
 * CalcFactorsCircularStrain before each use of ac, yg and alpha. Both write x, i2, e0, sigmac,
 * epsilonc and epsilonl into class fields. The three failure methods read input fields, keep
 * intermediates in fields, and copy selected ones as decimals into the object they return.
 * SplittingFailure and BondedConeFailure overwrite the same fields (d1p, cmax, acn, psisn and
 * others), so those fields hold whichever ran last.
 */
using System;
using TORNEVAN.Project;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace TORNEVAN.Calculate
{
    public partial class Base
    {
        /// <summary>
        /// Zeroes the intermediate sums and the running maxima, including the int maxScpfid, and
        /// has the four nested value holders reset themselves, so max comparisons in a new run do
        /// not start from an earlier run's values.
        /// </summary>
        private void ResetVars()
        {
            atpof = tpof1 = tpof2 = tpof3 = tpof4 = tpof5 = tpof6 = tpof7 = tpof8 = tpof9 = 0d;
            nsd1 = nsd2 = nsd3 = nsd4 = nsd5 = nsd6 = nsd7 = nsd8 = nsd9 = 0d;
            as1 = as2 = as3 = as4 = 0d;
            d0 = d1 = d2 = d3 = d4 = 0d;
            epsilon21 = epsilon22 = epsilon23 = 0d;
            atsf = atccf = atsfh = 0d;
            nsdg124578 = nsdg235689 = nsdg123456 = nsdg456789 = nsdg246 = nsdg356 = nsdg135 = nsdg3456 = nsdg1246 = nsdg2456 = nsdg1356 = nsdg1235 = nsdg23456 = nsdg13456 = nsdg12456 = nsdg12346 =
            nsdgall = 0d;
            nsdg789 = nsdg147 = nsdg236 = nsdg689 = nsdg478 = 0d;
            ngsd = nsdg12 = nsdg13 = nsdg14 = nsdg123 = nsdg456 = nsdg23 = nsdg24 = nsdg34 = nsdg36 = nsdg56 = nsdg45 = nsdg1234 = nsdg1245 = nsdg2356 = nsdg35 = nsdg58 = nsdg78 = nsdg67 = nsdg46 = nsdg358 = nsdg678 = nsdg146 = nsdg124 = nsdg235 = nsdg578 = nsdg467 = nsdg12467 = nsdg23578 = nsdg12345 = nsdg45678 = nsdg69 = nsdg89 = nsdg47 = nsdg369 = 0d;
            g12vsd1a1 = g12vsd1a2 = g12vsd2a1 = g12vsd2a2 = 0d;
            g24vsd1a4 = g24vsd1a2 = g24vsd2a4 = g24vsd2a2 = 0d;
            g34vsd1a3 = g34vsd1a4 = g34vsd2a3 = g34vsd2a4 = 0d;
            g13vsd1a3 = g13vsd1a1 = g13vsd2a3 = g13vsd2a1 = 0d;
            cd1p = cd1n = cd2p = cd2n = 0d;
            vsdg12 = vsdg23 = vsdg35 = vsdg58 = vsdg78 = vsdg67 = vsdg46 = vsdg146 = vsdg358 = vsdg678 = vsdg124 = vsdg235 = vsdg578 = vsdg467 = vsdg12467 = vsdg23578 = vsdg12345 = vsdg45678 = vsdg69 = vsdg89 = vsdg47 = vsdg369 = vsdg789 = vsdg147 = vsdg24 = vsdg56 = vsdg13 = vsdg123456 = vsdg235689 = vsdg456789 = vsdg246 = vsdg356 = vsdg135 = vsdg1234 = vsdg3456 = vsdg1246 = vsdg2456 = vsdg1356 = vsdg1235 = vsdg23456 = vsdg13456 = vsdg12346 = vsdg12456 = vsdg12356 = vsdg124578 = 0d;
            maxTsp = 0d;
            maxTccf = 0d;
            maxVrkcp = 0d;
            maxScpf = 0d;
            maxScpfid = 0;
            maxScef = 0d;
            gsfv.ResetVars();
            gccfv.ResetVars();
            gccfvx.ResetVars();
            gcefv.ResetVars();
        }

        /// <summary>
        /// Finds x by solving x^3 + a2mn*x^2 + a1mn*x + a0mn = 0, then derives i2 and the edge
        /// stress and strain. Needs ecm, md, nd, lfix, bfix, d1..d3 and as1..as3 set beforehand; nd
        /// may be overwritten.
        /// </summary>
        public void Strain()
        {
            est = 210000; // Modul des Stahls in N/mm2
            // alpha is the ratio of steel to concrete modulus; ae is the alpha-weighted steel area
            // of the three layers.
            alpha = est / ecm;
            ae = alpha * (as1 + as2 + as3);

            // Stellen, bei denen die Kraft durch x = 0 geht, sind numerisch instabil und bleiben aufgrund des Divisionsfehlers unberechenbar. In diesem Fall wird die Kraft exzentrisch sehr nahe der Betonplatte angesetzt.
            if (nd > -1 & nd < 1)
            {
                // Any nd strictly between -1 and 1, zero included, becomes 1, so amn = md / -nd
                // never divides by a near-zero force; amn = -md is exactly what that formula gives
                // for nd = 1.
                nd = 1;
                amn = -md;
            }
            else
            {
                // amn is the lever arm of the force, e.g. md = 50000 and nd = -1000 give amn = 50.
                amn = md / -nd;
            }

            // dmn is the centroid depth of the alpha-weighted steel; imn is that steel's second
            // moment about its own centroid (sum of a*d^2 minus area times centroid squared).
            dmn = alpha * (d1 * as1 + d2 * as2 + d3 * as3) / ae;
            imn = alpha * (Math.Pow(d1, 2) * as1 + Math.Pow(d2, 2) * as2 + Math.Pow(d3, 2) * as3) - ae * Math.Pow(dmn, 2);
            // emn moves the lever arm from the section centre to the edge at lfix/2; a2mn, a1mn
            // and a0mn are the coefficients of the monic cubic in x.
            emn = amn - 0.5 * lfix;
            cmn = emn + dmn;
            a2mn = 3 * emn;
            a1mn = 6 * ae * (cmn / bfix);
            a0mn = -(6 / bfix) * (imn + ae * cmn * dmn);

            double fx = 0;
            double fs = 0;
            double f1x = 0;
            double f1 = 0;
            double f2 = 0;

            double f1w = 0;
            double f2w = 0;

            int kmod = 0;
            bool newton = false;

            // Discriminant of the derivative 3x^2 + 2*a2mn*x + a1mn, i.e. (2*a2mn)^2 - 4*3*a1mn;
            // when positive there are two stationary points, f1w (local maximum) left of f1 (local
            // minimum).
            double discrim = Math.Pow(2 * a2mn, 2) - 12 * a1mn;

            // If discrim <= 0 the cubic function has no extrema, so Newton's method is started at a constant value of x.
            // If not, the extrema of the function are searched for to find a start value for Newton's method.
            if (discrim <= 0)
            {
                // Without turning points the cubic is strictly increasing and has one real root,
                // so a fixed start of 10 is used and the first pass goes straight to Newton.
                x = 10;
                newton = true;
            }
            else
            {
                // Searching for the extrema of the cubic function
                f1w = (-(2 * a2mn) - Math.Pow(discrim, 0.5)) / 6.0;
                f2w = Math.Pow(f1w, 3) + a2mn * Math.Pow(f1w, 2) + a1mn * f1w + a0mn;

                f1 = (-(2 * a2mn) + Math.Pow(Math.Pow(2 * a2mn, 2) - 12 * a1mn, 0.5)) / 6.0;
                f2 = Math.Pow(f1, 3) + a2mn * Math.Pow(f1, 2) + a1mn * f1 + a0mn;

                // Both extreme values above zero: the only real root lies left of the local
                // maximum, so Newton starts 10 to its left.
                if (f2w > 0 && f2 > 0)
                {
                    x = f1w - 10;
                }
                else if (f2w < 0 && f2 < 0)
                {
                    // Both below zero: the only real root lies right of the local minimum, so
                    // Newton starts 10 to its right.
                    x = f1 + 10;
                }
                else // f2w and f2 have different signs
                {
                    // A sign change means three real roots. kmod tracks the candidate: 1 left of
                    // f1w, 2 midway between the extrema, 3 right of f1. A left start with f1w <= 0
                    // can only give a negative root, so newton stays false and the loop below
                    // skips ahead.
                    kmod = 1;
                    x = f1w - 10;
                    if (f1w > 0)
                    {
                        newton = true;
                    }
                }
            }

            // Repeats the search when Newton ends on a negative depth; only the three-root case
            // moves the start to the next candidate between passes.
            bool repeat = true;
            while (repeat)
            {
                repeat = false;

                if (!newton)
                {
                    // The midpoint is kept only if f1 > 0; otherwise the middle root is not
                    // positive either, and the same pass moves on to kmod 3, right of f1.
                    if (kmod == 1)
                    {
                        kmod = 2;
                        x = (f1w + f1) / 2.0;

                        if (f1 > 0)
                            newton = true;
                    }

                    if (kmod == 2 && !newton)
                    {
                        kmod = 3;
                        x = f1 + 10;
                    }
                }

                // Computation of the neutral axis' position x by use of the Newton algorithm.
                newton = true;
                // Newton step x - f(x)/f'(x), repeated until |f(x)| is at most 1; the test is on
                // the residual, not on the step size.
                while (newton)
                {
                    newton = false;

                    // Computation of f(x) at x
                    fx = Math.Pow(x, 3) + a2mn * Math.Pow(x, 2) + a1mn * x + a0mn;
                    fs = 3 * Math.Pow(x, 2) + 2 * a2mn * x + a1mn;

                    // Computation of the new Newton position
                    f1x = x - fx / fs;

                    // Stopping criterion
                    if (Math.Abs(fx) > 1)
                    {
                        x = f1x;
                        newton = true;
                    }
                }

                if (x < 0)
                {
                    // kmod 3 is the last candidate; a negative result there returns with x,
                    // epsilonc and epsilonl at zero, while i2, e0 and sigmac keep their earlier
                    // values.
                    if (kmod == 3) // no valid position of the neutral axis was found
                    {
                        x = 0;
                        epsilonc = 0;
                        epsilonl = 0;
                        return;
                    }

                    repeat = true;
                }
            }

            // Second moment about the neutral axis: compressed rectangle bfix*x^3/3 plus the
            // weighted steel about x, since ae*(x-dmn)^2 + imn equals alpha times the sum of
            // as*(x-d)^2.
            i2 = Math.Pow(x, 3) * bfix / 3 + ae * Math.Pow(x - dmn, 2) + imn;
            e0 = emn + x;
            // Edge stress from force times distance e0 over i2; epsilonl = epsilonc / x is the
            // strain gradient over the compressed depth.
            sigmac = -nd * e0 * (x / i2);
            epsilonc = sigmac / ecm;
            epsilonl = epsilonc / x;
        }

        /// <summary>
        /// Circular counterpart of Strain with four steel layers: finds x by a secant search on the
        /// residual Fp, with one formula for depths up to the diameter and another beyond it.
        /// </summary>
        public void StrainCircular()
        {
            double Fp = 0;
            double Fpx = 0;
            double f1x = 0;
            double f2x = 0;

            est = 210000; // Modul des Stahls in N/mm2
            // Here the modular ratio is n; alpha is read later only inside Sin and Cos, after
            // CalcFactorsCircularStrain.
            n = est / ecm;

            // Stellen, bei denen die Kraft durch x = 0 geht, sind numerisch instabil und bleiben aufgrund des Divisionsfehlers unberechenbar. In diesem Fall wird die Kraft exzentrisch sehr nahe der Betonplatte angesetzt.
            if (nd > -1 & nd < 1)
            {
                // Same replacement as in Strain, so md / -nd never divides by a near-zero force.
                nd = 1;
                amn = -md;
            }
            else
            {
                amn = md / -nd;
            }

            // emn measures the lever arm from the edge, one radius from the centre.
            emn = amn - basePlateR;

            // Sets ac and yg for the full diameter before the correction value below uses them.
            CalcFactorsCircularStrain(2 * basePlateR);

            // Berechnung des Korrekturfaktors für die Ungenauigkeit der Raumlösung am linken Rand
            double maxVrkcForAngularCorrection = -2 * ac * basePlateR - n * 2 *
                basePlateR * (as1 + as2 + as3 + as4) + n * (as1 * d1 + as2 * d2 + as3 * d3 + as4 * d4);
            double yGForAngularCorrection = -2 * ac * yg * basePlateR + 2 * ac * Math.Pow(basePlateR, 2) - n *
                2 * basePlateR * (as1 * (d1 - basePlateR) + as2 * (d2 - basePlateR) + as3 * (d3 - basePlateR) + as4 * (d4 - basePlateR)) + n * (as1 * d1 * (d1 - basePlateR) + as2 * d2 * (d2 - basePlateR) + as3 * d3 * (d3 - basePlateR) + as4 * d4 * (d4 - basePlateR));
            double korrekturfaktorForAngularCorrection = Math.Abs(
                md) * maxVrkcForAngularCorrection / yGForAngularCorrection;

            // The comparison picks the start: beyond the diameter at 3*basePlateR, or inside the
            // circle at 0.75*basePlateR.
            if (nd < korrekturfaktorForAngularCorrection)
                x = 3 * basePlateR;
            else
                x = 0.75 * basePlateR;

            // f1x and f2x hold the previous x and Fp. With no previous point (f1x == 0) a branch
            // probes 5 units away (up inside the circle, down beyond it). The loop ends when Fp
            // rounds to 0 at one decimal or x stops changing at seven decimals.
            while (true)
            {
                if (x > 0 && x <= 2 * basePlateR)
                {
                    CalcFactorsCircularStrain(x);
                    Fp = (ac * (yg + emn) * x + n * (as1 * (emn + d1) + as2 * (emn + d2) + as3 * (emn + d3) + as4 * (emn + d4)) * x -
                    n * (as1 * d1 * (emn + d1) + as2 * d2 * (emn + d2) + as3 * d3 * (emn + d3) + as4 * d4 * (emn + d4)));

                    if (System.Math.Round(Fp, 1) == 0 && x > 0) // dodatkowe & x>0, żeby nie uciekł w -100
                        break;

                    if (f1x != 0)
                    {
                        // Secant update: with a previous x of 100 giving Fp = -20 and x = 105
                        // giving Fp = 10, Fpx = 105 - 5/30*10 = 103.33.
                        Fpx = x - (x - f1x) / (Fp - f2x) * Fp;
                        if (System.Math.Round(x - f1x, 7) == 0)
                            break;
                        f1x = x;
                        // Steps leaving (0, diameter] are clamped to the diameter, which is still
                        // inside this branch.
                        if (Fpx <= 0 || Fpx > 2 * basePlateR)
                            x = 2 * basePlateR;
                        else
                            x = Fpx;
                    }
                    else
                    {
                        f1x = x;
                        x = x + 5;
                    }
                    f2x = Fp;
                }
                else if (x > 2 * basePlateR)
                {
                    CalcFactorsCircularStrain(2 * basePlateR);
                    // Beyond the diameter the whole circle is compressed; (x - 2R)*pi*R^2*(R +
                    // emn) is added to the full-diameter terms from CalcFactorsCircularStrain(2R).
                    Fp = ac * (yg + emn) * 2 * basePlateR + (x - 2 * basePlateR) * System.Math.PI * Math.Pow(basePlateR, 2) * (basePlateR + emn) +
                    n * (as1 * (emn + d1) + as2 * (emn + d2) + as3 * (emn + d3) + as4 * (emn + d4)) * x -
                    n * (as1 * d1 * (emn + d1) + as2 * d2 * (emn + d2) + as3 * d3 * (emn + d3) + as4 * d4 * (emn + d4));
                    if (System.Math.Round(Fp, 1) == 0)
                        break;
                    if (f1x != 0)
                    {
                        Fpx = x - (x - f1x) / (Fp - f2x) * Fp;
                        if (System.Math.Round(x - f1x, 7) == 0)
                            break;
                        f1x = x;
                        // Clamped just above the diameter so the next evaluation stays in this
                        // branch.
                        if (Fpx <= 2 * basePlateR)
                            x = 2 * basePlateR + 0.00001;
                        else
                            x = Fpx;
                    }
                    else
                    {
                        f1x = x;
                        x = x - 5; 
                    }
                    f2x = Fp;
                }
            }
            // Inside the circle i2 uses the segment expression in alpha plus ac*(x - yg)^2; beyond
            // it, pi*D^4/64 plus pi*R^2*(x - R)^2; both add n*as*(x - d)^2 for each of the four
            // layers.
            if (x > 0 && x <= 2 * basePlateR)
            {
                CalcFactorsCircularStrain(x);
                i2 = Math.Pow(basePlateR, 4) / 8 * (alpha - System.Math.Sin(alpha) + 2 * System.Math.Sin(alpha) * Math.Pow(System.Math.Sin(alpha / 2.0), 2)) - ac * Math.Pow(2 * basePlateR * Math.Pow(System.Math.Sin(alpha / 2), 3) / (3 * (alpha / 2.0 - System.Math.Sin(alpha / 2.0) * System.Math.Cos(alpha / 2.0))), 2) + ac * Math.Pow(x - yg, 2) + n * (as1 * Math.Pow(x - d1, 2) + as2 * Math.Pow(x - d2, 2) + as3 * Math.Pow(x - d3, 2) + as4 * Math.Pow(x - d4, 2));
            }
            else if (x > 2 * basePlateR)
            {
                i2 = System.Math.PI * Math.Pow(2 * basePlateR, 4) / 64 + System.Math.PI * Math.Pow(basePlateR, 2) * Math.Pow(x - basePlateR, 2) +
                n * (as1 * Math.Pow(x - d1, 2) + as2 * Math.Pow(x - d2, 2) + as3 * Math.Pow(x - d3, 2) + as4 * Math.Pow(x - d4, 2));
            }

            e0 = emn + x;
            sigmac = -nd * e0 * (x / i2);
            epsilonc = sigmac / ecm;
            epsilonl = epsilonc / x;
        }

        /// <summary>
        /// vrkc = v0rkc * acv / a0cv times five factors; each intermediate is stored in a field and
        /// copied into the returned object.
        /// </summary>
        public TORNEVAN.Data.ConcreteEdgeFailureValue ConcreteEdgeFailure()
        {
            Data.ConcreteEdgeFailureValue vp = new Data.ConcreteEdgeFailureValue();
            //ueberschreitung randparameter pruefen
            if (C > 10 * this.heff && C > 60 * this.d)
            {
                // With C beyond both 10*heff and 60*d, vrkc gets a fixed large value and only
                // vp.vrkc is filled; the rest of vp keeps its defaults.
                this.vrkc = 9999999999;
                vp.vrkc = (decimal)this.vrkc;
                return vp;
            }
            //charakt. randparameter
            if (cr <= 1.5 * C && cl <= 1.5 * C && H <= 1.5 * C)
            {
                // cd replaces C only when cr, cl and H are all within 1.5*C; it is then the
                // largest of the three over 1.5. Example: C = 200, cr = 150, cl = 120, H = 180
                // gives cd = 120. On a tie the cr or cl branch gives the same value.
                if (H > cr && H > cl)
                {
                    cd = H / 1.5;
                }
                else if (cr > cl)
                {
                    cd = cr / 1.5;
                }
                else
                {
                    cd = cl / 1.5;
                }

            }
            else
            {
                cd = C;
            }

            // k is 2.4, or 1.7 for cracked concrete.
            double k = 2.4d;

            if (Input.Concrete.Cracked)
            {
                k = 1.7;
            }
            // Both exponents depend on cd; a0cv = 4.5*cd^2 is the reference area that acv is
            // divided by.
            double texp = 0.1 * Math.Pow((lf / cd), 0.5);
            double dexp = 0.1 * Math.Pow((this.dnom / this.cd), 0.2);
            v0rkc = k * (Math.Pow(dnom, texp)) * (Math.Pow(heff, dexp)) * Math.Pow(fckcube, 0.5) * (Math.Pow(this.cd, 1.5));
            vp.v0rkc = (decimal)this.v0rkc;
            a0cv = 4.5 * Math.Pow(cd, 2);
            vp.a0cv = (decimal)this.a0cv;
            //Randausdehnung des Ausgangskegels auf der sicheren Seite liegend abgeschaetzt
            if (cr < 1.5 * this.cd)
            {
                // cdr, cdl and hd each cap a distance at 1.5*cd, so acv = hd*(cdr + sd + cdl) is
                // at most 1.5*cd*(3*cd + sd).
                this.cdr = cr;
            }
            else
            {
                this.cdr = 1.5 * this.cd;
            }

            if (cl < 1.5 * this.cd)
            {
                this.cdl = cl;
            }
            else
            {
                this.cdl = 1.5 * cd;
            }

            if (H < 1.5 * this.cd)
            {
                this.hd = H;
            }
            else
            {
                this.hd = 1.5 * cd;
            }

            this.acv = this.hd * (this.cdr + this.sd + this.cdl);
            vp.acv = (decimal)this.acv;

            //Einfluss randnaher Befestigungen
            if (this.cr < this.cl)
            {
                // cdr1 is the smaller of cr and cl.
                this.cdr1 = this.cr;
            }
            else this.cdr1 = this.cl;

            this.psisv = 1;
            if (cdr1 < 1.5 * cd)
            {
                // Example: cd = 100 and cdr1 = 75 give 0.7 + 0.3*75/150 = 0.85; at 1.5*cd or more
                // the factor stays 1.
                psisv = 0.7 + 0.3 * cdr1 / (1.5 * cd);
            }
            // psihv = sqrt(1.5*cd/H), never below 1; e.g. cd = 100 and H = 75 give sqrt(2), about
            // 1.414.
            this.psidhv = Math.Pow(1.5 * this.cd / H, 0.5);
            if (psidhv > 1)
            {
                psihv = this.psidhv;
            }
            else
            {
                psihv = 1;
            }
            vp.psihv = (decimal)this.psihv;
            vp.psisv = (decimal)this.psisv;

            //Einfluss der Neigung der Querlast Alpha
            this.psialphav = 2.5d;
            // Above pi/2 the factor stays 2.5; otherwise 1/sqrt(cos^2 + (sin/2.5)^2), which is 1
            // at 0 and reaches 2.5 at pi/2.
            if (alphav <= 0.5 * Math.PI)
            {
                double cosinus = Math.Cos(alphav);
                double sinus = Math.Sin(alphav);
                double denominator = Math.Pow(cosinus, 2) + Math.Pow((sinus / 2.5), 2);
                this.psialphav = Math.Sqrt(1 / denominator);
            }
            vp.psialphav = (decimal)this.psialphav;

            //Einfluss des Randabstandes von Lastvektor
            //flanschbefestigungen
            this.psidecv = 1 / (1 + (2 * this.ev / (3 * this.cd)));
            // Capped at 1, so a negative ev cannot raise it; e.g. ev = 150 and cd = 100 give 1/(1
            // + 1) = 0.5.
            if (psidecv < 1)
            {
                psiecv = psidecv;
            }
            else
            {
                psiecv = 1;
            }
            vp.psiecv = (decimal)this.psiecv;
            //Randbewehrung
            this.psirev = 1;
            // Only cracked concrete with edge reinforcement changes psirev: 1.4 needs distst <=
            // 100 and dre >= 12, and 1.2 needs dre >= 12 alone.
            if (Project.Input.Concrete.Cracked && Project.Input.Reinforcement.EdgeReinforcement)
            {
                if (distst <= 100 && dre >= 12)
                {
                    psirev = 1.4;
                }
                else if (dre >= 12)
                {
                    psirev = 1.2;

                }
            }
            vp.psirev = (decimal)this.psirev;
            vrkc = v0rkc * acv * psisv * psihv * psialphav * psiecv * psirev / a0cv;
            vp.vrkc = (decimal)this.vrkc;
            return vp;
        }

        /// <summary>
        /// nrksp = n0rkc * acn / a0cn times six factors, with scrsp as reference spacing and half
        /// of it as reference edge distance. Returns early with a fixed large value when the
        /// spacing is too wide, or with zero when all edges and the thickness are large enough.
        /// </summary>
        public TORNEVAN.Data.SplittingFailureValues SplittingFailure()
        {
            Data.SplittingFailureValues vr = new Data.SplittingFailureValues();
            ccrsp = 0.5 * scrsp;
            //PRUEFUNG DER EINZELNEN RAENDER
            d1p = 0;
            cmax1p = 0;
            // An edge at or within ccrsp sets its flag and records its distance; other edges
            // record 0, so they do not affect cmax.
            if (cd1p <= ccrsp)
            {
                d1p = 1;
                cmax1p = cd1p;
            }
            d1n = 0;
            cmax1n = 0;
            if (cd1n <= ccrsp)
            {
                d1n = 1;
                cmax1n = cd1n;
            }
            d2p = 0;
            cmax2p = 0;
            if (cd2p <= ccrsp)
            {
                d2p = 1;
                cmax2p = cd2p;
            }
            d2n = 0;
            cmax2n = 0;
            if (cd2n <= ccrsp)
            {
                d2n = 1;
                cmax2n = cd2n;
            }
            dc = d1p + d1n + d2p + d2n;
            cmax = Calculate.Double.SetMax(new double[] { cmax1n, cmax2n, cmax2p, cmax1p });
            //PRUEFUNG AUF KRITISCHE RANDEINFLUESSE DER PLATTENSTAERKE
            double hdeffsp = heff;
            double sdcrsp = scrsp;
            double cdcrsp = ccrsp;
            // With three or four near edges the depth and both reference distances shrink by
            // cmax/ccrsp. Example: heff = 100, scrsp = 300, cmax = 120 give hdeffsp = 80, sdcrsp =
            // 240, cdcrsp = 120.
            if (dc > 2)
            {
                hdeffsp = cmax * heff / ccrsp;
                sdcrsp = hdeffsp / heff * scrsp;
                cdcrsp = 0.5 * sdcrsp;
            }

            double k1 = 10.1;
            if (Input.Concrete.Cracked)
            {
                k1 = 7.2;
            }
            n0rkc = k1 * Math.Pow(fckcube, 0.5) * Math.Pow(hdeffsp, 1.5);
            vr.n0rkc = (decimal)this.n0rkc;
            // Diviation 5, 2 and 3 each replace n0rkc: 5 and 3 scale n0rkc1 or n0rksp by psic and
            // 1000, and 2 recomputes with a fixed 25 in place of fckcube.
            if (Diviation == 5)
            {
                n0rkc = n0rkc1 * 1000 * psic;
                vr.n0rkc = (decimal)this.n0rkc;
            }
            if (Diviation == 2)
            {
                n0rkc = k1 * Math.Pow(25, 0.5) * Math.Pow(hdeffsp, 1.5) * psic;
                vr.n0rkc = (decimal)this.n0rkc;
            }
            if (Diviation == 3)
            {
                n0rkc = n0rksp * psic * 1000;
                vr.n0rkc = (decimal)this.n0rkc;
            }

            // sd1 and sd2 capped at s1 and s2; if either still exceeds sdcrsp, only vr.nrksp is
            // filled, with a fixed large value.
            sdd1 = sd1;
            sdd2 = sd2;
            if (sd1 > this.s1)
                sdd1 = this.s1;
            if (sd2 > this.s2)
                sdd2 = this.s2;
            if (sdd1 > sdcrsp | sdd2 > sdcrsp)
            {
                nrksp = 10000000f;
                vr.nrksp = (decimal)this.nrksp;
                return vr;
            }

            // Each side of acn reaches beyond the spacing by half of sdcrsp or the actual edge
            // distance if smaller; e.g. sdcrsp = 240, cd1n = 50, sd1 = 100, cd1p = 200 give a
            // width of 50 + 100 + 120 = 270.
            a0cn = Math.Pow(sdcrsp, 2);
            vr.a0cn = (decimal)this.a0cn;
            acn1p = 0.5 * sdcrsp; acn1n = 0.5 * sdcrsp; acn2p = 0.5 * sdcrsp; acn2n = 0.5 * sdcrsp;
            if (cd1p < 0.5 * sdcrsp)
            {
                acn1p = cd1p;
            }
            if (cd1n < 0.5 * sdcrsp)
            {
                acn1n = cd1n;
            }
            if (cd2p < 0.5 * sdcrsp)
            {
                acn2p = cd2p;
            }
            if (cd2n < 0.5 * sdcrsp)
            {
                acn2n = cd2n;
            }
            acn = (acn1n + sd1 + acn1p) * (acn2n + sd2 + acn2p);
            if (group == "h" || group == "i" || group == "l")
            {
                acn = acn * alphag;
            }
            vr.acn = (decimal)this.acn;

            // minc is the least of c1p, c1n, c2p and c2n, not the cd values used for acn. With
            // minc >= 1.2*cdcrsp and H > 2*hdeffsp, the method sets spl to 1 and nrksp to 0 and
            // returns.
            minc = c1p;
            if (minc > c1n)
                minc = c1n;
            if (minc > c2p)
                minc = c2p;
            if (minc > c2n)
                minc = c2n;
            if (minc >= 1.2 * cdcrsp && this.H > 2 * hdeffsp)
            {
                this.spl = 1;
                this.nrksp = 0;
                vr.nrksp = (decimal)this.nrksp;
                return vr;
            }

            //Einfluss der randnahen befestigungen
            psisn = 1;
            if (minc < cdcrsp)
            {
                psisn = 0.7 + 0.3 * minc / cdcrsp;
            }
            // psiren drops below 1 only when neither spacing condition holds and hdeffsp is under
            // 100; e.g. 80 gives 0.9.
            if (distre >= 150 || (dre <= 10 && distre >= 100))
            {
                psiren = 1;
            }
            else if (hdeffsp < 100)
            {
                psiren = 0.5 + hdeffsp / 200;
            }
            else
            {
                psiren = 1;
            }
            vr.psisn = (decimal)this.psisn;
            vr.psiren = (decimal)this.psiren;
            //Zusaetzlicher Einfluss der randnaeheren Befestigung
            psiecn1 = 1 / (1 + 2 * (en1 / sdcrsp));
            // Each direction's factor is 1/(1 + 2e/sdcrsp); e.g. en1 = 60 and sdcrsp = 240 give
            // about 0.667.
            psiecn2 = 1 / (1 + 2 * (en2 / sdcrsp));
            psiecn = psiecn1 * psiecn2;
            vr.psiecn = (decimal)this.psiecn;
            psiucrn = 1;
            // For Diviation 29, psihsp is dpsihsp raised to 1 if below 1, then lowered to hpsihsp
            // if dpsihsp exceeds it. Otherwise dpsihsp is only capped at 1.5, with no lower bound.
            // Diviation 5 then sets psihsp to 1.
            double hpsihsp = Math.Pow((2 * hdeffsp / hmin), (2.0 / 3));
            dpsihsp = Math.Pow((H / hmin), (2.0 / 3));

            if (Diviation == 29)
            {
                psihsp = dpsihsp;
                if (dpsihsp < 1)
                {
                    psihsp = 1;
                }
                if (dpsihsp > hpsihsp)
                {
                    psihsp = hpsihsp;
                }
            }
            else
            {
                if (dpsihsp < 1.5d)
                {
                    psihsp = dpsihsp;
                }
                else psihsp = 1.5;
            }

            if (Diviation == 5)
            {
                psiucrn = 1;
                psihsp = 1;
            }

            //Erhoehung fuer geriss. Beton unberuecksichtigt

            if (Diviation == 3)
            {
                psiucrn = 1;

            }

            vr.psiucrn = (decimal)this.psiucrn;
            vr.psihsp = (decimal)this.psihsp;
            nrksp = n0rkc * acn * psisn * psiren * psiecn * psiucrn * psihsp / a0cn;
            vr.nrksp = (decimal)this.nrksp;
            return vr;
        }


        /// <summary>
        /// Computes two candidates and keeps the smaller as nrkc. bonded1 uses n0rkc1*psic*1000
        /// with reference distances scrn and ccrn; bonded2 uses an 11.625*sqrt(fckcube)*h^1.5 base
        /// with reference distances 3*heff and 1.5*heff. Afterwards n0rkc, acn, psisn, psiecn and
        /// a0cn hold the chosen candidate's values.
        /// </summary>
        public TORNEVAN.Data.ConcreteConeFailureValues BondedConeFailure()
        {
            Data.ConcreteConeFailureValues vr = new Data.ConcreteConeFailureValues();
            d1p = 0;
            d2p = 0;
            d1n = 0;
            d2n = 0;

            cmax1p = 0;
            cmax1n = 0;
            cmax2p = 0;
            cmax2n = 0;
            // Same near-edge count as in SplittingFailure, measured against ccrn.
            if (cd1p <= ccrn)
            {
                d1p = 1;
                cmax1p = cd1p;
            }
            if (cd1n <= ccrn)
            {
                d1n = 1;
                cmax1n = cd1n;
            }
            if (cd2p <= ccrn)
            {
                d2p = 1;
                cmax2p = cd2p;
            }
            if (cd2n <= ccrn)
            {
                d2n = 1;
                cmax2n = cd2n;
            }
            dc = d1p + d1n + d2p + d2n;
            cmax = Calculate.Double.SetMax(new double[] { cmax1p, cmax1n, cmax2p, cmax2n });
            hdeff = heff;
            sdcrn = scrn;
            cdcrn = ccrn;
            if (dc > 2)
            {
                hdeff = cmax * heff / ccrn;
                sdcrn = hdeff / heff * scrn;
                cdcrn = 0.5 * sdcrn;
            }
            sdd1 = sd1;
            sdd2 = sd2;
            if (sd1 > s1)
                sdd1 = s1;
            if (sd2 > s2)
                sdd2 = s2;
            // Early return with nrkc and n0rkc at a fixed large value; other fields of vr keep
            // their defaults.
            if (sdd1 > sdcrn || sdd2 > sdcrn)
            {
                nrkc = 10000000f;
                n0rkc = 10000000f;
                vr.nrkc = (decimal)this.nrkc;
                vr.n0rkc = (decimal)this.n0rkc;
                return vr;
            }
            a0cn = Math.Pow(sdcrn, 2);
            acn1p = 0.5 * sdcrn; acn1n = 0.5 * sdcrn; acn2p = 0.5 * sdcrn; acn2n = 0.5 * sdcrn;
            if (cd1p < 0.5 * sdcrn)
            {
                acn1p = cd1p;
            }
            if (cd1n < 0.5 * sdcrn)
            {
                acn1n = cd1n;
            }
            if (cd2p < 0.5 * sdcrn)
            {
                acn2p = cd2p;
            }
            if (cd2n < 0.5 * sdcrn)
            {
                acn2n = cd2n;
            }
            acn = (acn1n + sd1 + acn1p) * (acn2n + sd2 + acn2p);
            if (group == "h" || group == "i" || group == "l")
            {
                acn = acn * alphag;
            }
            minc = Calculate.Double.SetMin(new double[] { cd1p, cd1n, cd2p, cd2n });
            psisn = 1;
            if (minc < cdcrn)
            {
                psisn = 0.7 + 0.3 * minc / cdcrn;
            }
            // psiren uses heff rather than the reduced hdeff and is shared by both candidates.
            if (distre >= 150 || (dre <= 10 && distre >= 100))
            {
                psiren = 1;
            }
            else if (heff < 100)
            {
                psiren = 0.5 + heff / 200;
            }
            else
            {
                psiren = 1;
            }
            // Math.Abs makes the factor independent of the eccentricity's sign.
            psiecn1 = 1 / (1 + 2 * (Math.Abs(en1) / sdcrn));
            psiecn2 = 1 / (1 + 2 * (Math.Abs(en2) / sdcrn));
            psiecn = psiecn1 * psiecn2;
            psiucrn = 1;
            //fitted solution closest to bisection, function with 1 root
            double bonded1 = n0rkc1 * psic * acn * psisn * psiren * psiecn * 1000 / a0cn;

            //fitted solution closest to secant method, function with two roots
            double expectedScrn = 3 * heff, expectedCcrn = 1.5 * heff;
            // The second candidate counts edges against 1.5*heff, but cmax records every edge
            // distance, so here it is the largest of all four.
            d1p = 0;
            d2p = 0;
            d1n = 0;
            d2n = 0;

            cmax1p = 0;
            cmax1n = 0;
            cmax2p = 0;
            cmax2n = 0;
            if (cd1p <= expectedCcrn)
            {
                d1p = 1;
            }
            cmax1p = cd1p;
            if (cd1n <= expectedCcrn)
            {
                d1n = 1;
            }
            cmax1n = cd1n;
            if (cd2p <= expectedCcrn)
            {
                d2p = 1;
            }
            cmax2p = cd2p;
            if (cd2n <= expectedCcrn)
            {
                d2n = 1;
            }
            cmax2n = cd2n;
            dc = d1p + d1n + d2p + d2n;
            cmax = Calculate.Double.SetMax(new double[] { cmax1p, cmax1n, cmax2p, cmax2n });
            double isHdeffIncreased = heff;
            double sdcrnTemp = expectedScrn;
            double cdcrnTemp = expectedCcrn;
            if (dc > 2)
            {
                isHdeffIncreased = cmax * heff / expectedCcrn;
                sdcrnTemp = isHdeffIncreased / heff * expectedScrn;
                cdcrnTemp = 0.5 * sdcrnTemp;
            }
            n0rkc2 = 11.625 * Math.Pow(fckcube, 0.5) * Math.Pow(isHdeffIncreased, 1.5);
            double a0cnTemp = Math.Pow(sdcrnTemp, 2);
            acn1p = 0.5 * sdcrnTemp; acn1n = 0.5 * sdcrnTemp; acn2p = 0.5 * sdcrnTemp; acn2n = 0.5 * sdcrnTemp;
            if (cd1p < 0.5 * sdcrnTemp)
            {
                acn1p = cd1p;
            }
            if (cd1n < 0.5 * sdcrnTemp)
            {
                acn1n = cd1n;
            }
            if (cd2p < 0.5 * sdcrnTemp)
            {
                acn2p = cd2p;
            }
            if (cd2n < 0.5 * sdcrnTemp)
            {
                acn2n = cd2n;
            }
            double acnTemp = (acn1n + sd1 + acn1p) * (acn2n + sd2 + acn2p);
            // Only group "h" applies alphag to this candidate.
            if (group == "h")
            {
                acnTemp = acnTemp * alphag;
            }
            minc = Calculate.Double.SetMin(new double[] { cd1p, cd1n, cd2p, cd2n });
            double psisnTemp = 1;
            if (minc < cdcrnTemp)
            {
                psisnTemp = 0.7 + 0.3 * minc / cdcrnTemp;
            }
            double psiecn1Temp = 1 / (1 + 2 * (Math.Abs(en1) / sdcrnTemp));
            double psiecn2Temp = 1 / (1 + 2 * (Math.Abs(en2) / sdcrnTemp));
            double psiecnTemp = psiecn1Temp * psiecn2Temp;
            // bonded2 carries neither psic nor psiucrn.
            double bonded2 = n0rkc2 * acnTemp * psisnTemp * psiren * psiecnTemp / a0cnTemp;

            //fitted solution
            nrkc = bonded2;
            // nrkc is the smaller candidate. On a tie both branches below run: the bonded2 fields
            // are taken, then n0rkc is replaced by the bonded1 base.
            if (bonded1 < bonded2)
            {
                nrkc = bonded1;
            }
            if (nrkc == bonded2)
            {
                n0rkc = n0rkc2;
                acn = acnTemp;
                psisn = psisnTemp;
                psiecn = psiecnTemp;
                a0cn = a0cnTemp;
            }
            // When bonded1 wins, acn, psisn, psiecn and a0cn keep the first candidate's values
            // computed above.
            if (nrkc == bonded1)
            {
                n0rkc = n0rkc1 * 1000 * psic;
            }
            vr.psiucrn = (decimal)this.psiucrn;
            vr.psiecn = (decimal)this.psiecn;
            vr.psiren = (decimal)this.psiren;
            vr.psisn = (decimal)this.psisn;
            vr.acn = (decimal)this.acn;
            vr.a0cn = (decimal)this.a0cn;
            vr.nrkc = (decimal)this.nrkc;
            vr.n0rkc = (decimal)this.n0rkc;
            return vr;
        }


    }

}
