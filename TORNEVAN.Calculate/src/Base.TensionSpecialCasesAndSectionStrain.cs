/*
 * Distributes a design axial force and two design moments over the anchors of a base plate,
 * writing each anchor's tension into the nsd fields. Each TensionSpecialCaseGroup method tests
 * closed-form cases first: the plate staying in compression, no moments, or an axial force large
 * enough for a linear split. It returns false when it has settled the result and true when none of
 * those cases applied. SectionStrain handles biaxial bending by splitting nsdd into nsdd1 and
 * nsdd2 and running Strain or StrainCircular once per axis, after InitVarStrain1d or
 * InitVarStrain2d loads that axis's anchor rows, until CalcStrainYRatio gives a ratio near 1.
 * TensionGeneralCaseGroupA and TensionGeneralCaseGroupBD read the per-axis strains SectionStrain
 * stores, and all methods share state only through fields of Base.
 */
#pragma warning disable 1591

namespace TORNEVAN.Calculate
{

    public partial class Base
    {
        /// <summary>
        /// Special case for group A
        /// </summary>
        public bool TensionSpecialCaseGroupA()
        {
            // Both raw moments zero: ngsd takes nsdd only when the design moments msd1d and msd2d
            // are zero as well; otherwise ngsd keeps its earlier value, and false is returned
            // either way.
            if (msd1 == 0 & msd2 == 0)
            {
                if (msd1d == 0 & msd2d == 0)
                    ngsd = nsdd;
                return false;
            }
            // With a raw moment present, a non-negative nsd is sent to the general calculation.
            if (nsd >= 0)
                return true;
            // Each design moment is compared with a third of nsdd times a length, lfix2 for msd1d
            // and lfix1 for msd2d; e.g. lfix2 = 300 and nsdd = -90 give a limit of 9000 for
            // |msd1d|. Only when both reach their limits is true returned.
            if (System.Math.Abs(msd1d) >= System.Math.Abs(lfix2 * nsdd / 3) & System.Math.Abs(msd2d) >= System.Math.Abs(lfix1 * nsdd / 3))
                return true;
            return false;
        }

        /// <summary>
        /// Special case for group B
        /// </summary>
        public bool TensionSpecialCaseGroupB()
        {
            // Compression-only test: with nsdd not positive and each moment under |nsdd| times a
            // limit, no anchor force is set. The msd2d limit is bfix1/2 minus a third of bfix1 -
            // (bfix1 - s1)/2; for bfix1 = 300 and s1 = 200 that is 150 - 250/3 ≈ 66.7. The msd1d
            // limit is bfix2/3.
            if (nsdd <= 0 & System.Math.Abs(msd2d) < System.Math.Abs(nsdd) * (bfix1 / 2 - (bfix1 - (bfix1 - s1) / 2) / 3) & System.Math.Abs(msd1d) < System.Math.Abs(nsdd) * (bfix2 / 3))
                return false;
            if (msd1d == 0)
            {
                if (msd2d != 0)
                {
                    // beta compares bfix1 + s1 with bfix1 - s1; for bfix1 = 300 and s1 = 200 it is
                    // 500/100 = 5. bfix1 equal to s1 makes the denominator zero.
                    double beta = (bfix1 + s1) / (bfix1 - s1);
                    // Threshold for the linear split: with beta = 5 and s1 = 200 it is
                    // 2·|M|·6/(200·4) = 0.015·|M|, so M = 1000 needs nsdd above 15. The test is
                    // strict, so nsdd equal to the threshold falls through to return true.
                    if (nsdd > 2 * System.Math.Abs(msd2d) * (beta + 1) / (s1 * (beta - 1)))
                    {
                        // Each anchor's moment share is |msd2d|/s1; with nsdd = 100, M = 1000 and
                        // s1 = 200 this is 5, so the anchors carry 55 and 45. The sign of msd2d
                        // picks which anchor gets the larger share.
                        double fak = System.Math.Abs(msd2d) / (double)s1;
                        if (msd2d > 0)
                        {
                            nsd1 = nsdd / 2 + fak;
                            nsd2 = nsdd / 2 - fak;
                        }
                        else
                        {
                            nsd1 = nsdd / 2 - fak;
                            nsd2 = nsdd / 2 + fak;
                        }
                        return false;
                    }
                }
                else
                {
                    // No moments at all: positive nsdd splits evenly over the two anchors. A
                    // non-positive nsdd leaves nsd1 and nsd2 as they were but still returns false.
                    if (nsdd > 0)
                    {
                        nsd1 = nsdd / 2;
                        nsd2 = nsdd / 2;
                    }
                    return false;
                }
            }
            // Any msd1d, or an msd2d too large for the threshold, needs the general calculation.
            return true;
        }

        /// <summary>
        /// special case for group C
        /// </summary>
        public bool TensionSpecialCaseGroupC()
        {
            // Same compression-only test as group B, except that the msd1d limit uses the two-row
            // form with bfix2 and s2 instead of bfix2/3.
            if (nsdd <= 0 & System.Math.Abs(msd2d) < System.Math.Abs(nsdd) * (bfix1 / 2 - (bfix1 - (bfix1 - s1) / 2) / 3) & System.Math.Abs(msd1d) < System.Math.Abs(nsdd) * (bfix2 / 2 - (bfix2 - (bfix2 - s2) / 2) / 3))
                return false;
            else if (nsdd > 0)
            {
                // r and t are the axial-force thresholds from msd1d over s2 and msd2d over s1.
                // E.g. msd1d = 1000, s2 = 200 and bfix2 = 300 give r = 10·(1 + 100/200) = 15. An
                // nsdd at or above r + t gets the linear split below.
                double r = 2 * System.Math.Abs(msd1d) / s2 * (1 + 2 * ((bfix2 - s2) / 2) / s2);
                double t = 2 * System.Math.Abs(msd2d) / s1 * (1 + 2 * ((bfix1 - s1) / 2) / s1);
                if (nsdd >= r + t)
                {
                    // Each of the four anchors gets a quarter of nsdd plus ±msd1d/(2·s2) and
                    // ±msd2d/(2·s1), and the moment terms cancel in pairs so the four sum to nsdd.
                    // E.g. nsdd = 100, msd1d = 1000, s2 = 200 and msd2d = 0 give 27.5, 27.5, 22.5
                    // and 22.5.
                    double fak1 = -msd1d / (2 * s2);
                    double fak2 = msd1d / (2 * s2);
                    double fak3 = msd2d / (2 * s1);
                    double fak4 = -msd2d / (2 * s1);
                    nsd1 = fak2 + fak3 + nsdd / 4;
                    nsd2 = fak2 + fak4 + nsdd / 4;
                    nsd3 = fak1 + fak3 + nsdd / 4;
                    nsd4 = fak1 + fak4 + nsdd / 4;
                    return false;
                }
                else if (msd1d == 0 & msd2d == 0)
                {
                    nsd1 = nsdd / 4;
                    nsd2 = nsdd / 4;
                    nsd3 = nsdd / 4;
                    nsd4 = nsdd / 4;
                    return false;
                }
            }
            // A non-positive nsdd outside the compression-only range goes to the general
            // calculation.
            return true;
        }

        /// <summary>
        /// Special case for group D
        /// </summary>
        public bool TensionSpecialCaseGroupD()
        {
            // Compression-only limits for three anchors in a line: msd2d against |nsdd|·(bfix1 -
            // s1)/3 and msd1d against |nsdd|·bfix2/3.
            if (nsdd <= 0 & System.Math.Abs(msd2d) < System.Math.Abs(nsdd) * (bfix1 / 3 - s1 / 3) & System.Math.Abs(msd1d) < System.Math.Abs(nsdd) * (bfix2 / 3))
                return false;
            else if (msd1d == 0)
            {
                if (msd2d != 0)
                {
                    // The row is loaded before the threshold test so the fields are ready for the
                    // Strain call further down. It has as0 at bfix1/2 and at s1 either side of it.
                    as1 = as0;
                    d1 = bfix1 / 2 + (double)s1;
                    as2 = as0;
                    d2 = bfix1 / 2;
                    as3 = as0;
                    d3 = bfix1 / 2 - (double)s1;
                    // Nmax = 3·bfix1·|msd2d|/(4·s1²); for bfix1 = 300, s1 = 100 and msd2d = 10000
                    // it is 9000000/40000 = 225.
                    double Nmax = 3 * bfix1 * System.Math.Abs(msd2d) / (4 * System.Math.Pow((double)s1, 2));
                    if (nsdd >= Nmax)
                    {
                        // Linear split over three anchors: the middle one takes nsdd/3 and the
                        // outer ones nsdd/3 ± msd2d/(2·s1). These terms give back msd2d about the
                        // middle anchor. With nsdd = 300, msd2d = 10000 and s1 = 100 the shares
                        // are 150, 100 and 50.
                        double fak = msd2d / (2 * s1);
                        nsd1 = nsdd / 3 + fak;
                        nsd2 = nsdd / 3;
                        nsd3 = nsdd / 3 - fak;
                        return false;

                    }
                    // Below Nmax, Strain runs for axis 2 alone, with lfix set to bfix1, the length
                    // the d values above are measured in. Its epsilonl and epsilonc results are
                    // read straight back.
                    nd = nsdd;
                    md = System.Math.Abs(msd2d);
                    bfix = bfix2;
                    lfix = bfix1;
                    Strain();
                    // Anchor strain is epsilonl·d - epsilonc; a negative msd2d swaps d1 and d3,
                    // mirroring the row.
                    if (msd2d > 0)
                    {
                        epsilon21 = epsilonl * d1 - epsilonc;
                        epsilon22 = epsilonl * d2 - epsilonc;
                        epsilon23 = epsilonl * d3 - epsilonc;
                    }
                    else
                    {
                        epsilon21 = epsilonl * d3 - epsilonc;
                        epsilon22 = epsilonl * d2 - epsilonc;
                        epsilon23 = epsilonl * d1 - epsilonc;
                    }
                }
                else
                {
                    // No moments: positive nsdd gives equal thirds; otherwise the nsd fields are
                    // left untouched.
                    if (nsdd > 0)
                    {
                        nsd1 = nsdd / 3;
                        nsd2 = nsdd / 3;
                        nsd3 = nsdd / 3;
                    }
                    return false;
                }
            }
            // Reached when msd1d is non-zero, or after the strain branch above, which fills
            // epsilon21 to epsilon23 but still asks for the general calculation.
            return true;
        }

        /// <summary>
        /// special case for group E
        /// </summary>
        public bool TensionSpecialCaseGroupE()
        {
            // Compression-only test: the three-column limit (bfix1 - s1)/3 for msd2d, and the
            // two-row limit of group C for msd1d.
            if (nsdd <= 0 & System.Math.Abs(msd2d) < System.Math.Abs(nsdd) * (bfix1 / 3 - s1 / 3) & System.Math.Abs(msd1d) < System.Math.Abs(nsdd) * (bfix2 / 2 - (bfix2 - (bfix2 - s2) / 2) / 3))
                return false;
            else if (msd1d == 0 & msd2d == 0)
            {
                // Zero moments: six equal shares for any sign of nsdd, unlike groups B and D,
                // which skip non-positive nsdd.
                nsd1 = nsdd / 6;
                nsd2 = nsdd / 6;
                nsd3 = nsdd / 6;
                nsd4 = nsdd / 6;
                nsd5 = nsdd / 6;
                nsd6 = nsdd / 6;
                return false;

            }
            else if (nsdd > 0)
            {
                // N1 is the two-row threshold of group C for msd1d, and N2 a three-column
                // threshold for msd2d. With msd2d = 1000, s1 = 100 and bfix1 = 300, N2 = 15 +
                // 3·(1000/20000)·50 = 22.5.
                double N1 = 2 * System.Math.Abs(msd1d) / s2 * (1 + 2 * ((bfix2 - s2) / 2) / s2);
                double N2 = 1.5 * System.Math.Abs(msd2d) / s1 + 3 * (System.Math.Abs(msd2d) / (2 * System.Math.Pow((double)s1, 2))) * (bfix1 / 2 - (double)s1);
                if (nsdd >= N1 + N2)
                {
                    // Each row of three anchors shifts by ±msd1d/(3·s2), and each outer column of
                    // two by ±msd2d/(4·s1). The middle column (nsd2, nsd5) gets no msd2d term, and
                    // all six shares still sum to nsdd.
                    double fak3 = msd1d / (3 * s2);
                    double fak4 = -msd1d / (3 * s2);
                    double fak1 = msd2d / (4 * s1);
                    double fak2 = -msd2d / (4 * s1);
                    nsd1 = fak3 + fak1 + nsdd / 6;
                    nsd2 = fak3 + nsdd / 6;
                    nsd3 = fak3 + fak2 + nsdd / 6;
                    nsd4 = fak4 + fak1 + nsdd / 6;
                    nsd5 = fak4 + nsdd / 6;
                    nsd6 = fak4 + fak2 + nsdd / 6;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// special case for group F
        /// </summary>
        public bool TensionSpecialCaseGroupF()
        {
            // Compression-only limits (bfix - s)/3 on both axes for eight anchors.
            if (nsdd <= 0 & System.Math.Abs(msd2d) < System.Math.Abs(nsdd) * (bfix1 / 3 - s1 / 3) & System.Math.Abs(msd1d) < System.Math.Abs(nsdd) * (bfix2 / 3 - s2 / 3))
                return false;
            else if (msd1d == 0 & msd2d == 0)
            {
                // Zero moments: eight equal shares for any sign of nsdd.
                nsd1 = nsdd / 8;
                nsd2 = nsdd / 8;
                nsd3 = nsdd / 8;
                nsd4 = nsdd / 8;
                nsd5 = nsdd / 8;
                nsd6 = nsdd / 8;
                nsd7 = nsdd / 8;
                nsd8 = nsdd / 8;
                return false;

            }
            else if (nsdd > 0)
            {
                // Both thresholds use the three-line form of N2 in group E, here also applied to
                // msd1d with s2 and bfix2.
                double N1 = 1.5 * System.Math.Abs(msd1d) / s2 + 3 * (System.Math.Abs(msd1d) / (2 * System.Math.Pow((double)s2, 2))) * (bfix2 / 2 - (double)s2);
                double N2 = 1.5 * System.Math.Abs(msd2d) / s1 + 3 * (System.Math.Abs(msd2d) / (2 * System.Math.Pow((double)s1, 2))) * (bfix1 / 2 - (double)s1);
                if (nsdd >= N1 + N2)
                {
                    // The outer rows, at ±s2 (see d1 and d3 in InitVarStrain1d), hold three
                    // anchors each at ±msd1d/(6·s2), so both sides together give back msd1d. The
                    // outer columns take ±msd2d/(6·s1) in the same way. nsd4 and nsd5 lie on the
                    // middle row; nsd2 and nsd7 lie on the middle column.
                    double fak3 = msd1d / (6 * s2);
                    double fak4 = -msd1d / (6 * s2);
                    double fak1 = msd2d / (6 * s1);
                    double fak2 = -msd2d / (6 * s1);
                    nsd1 = fak3 + fak1 + nsdd / 8;
                    nsd2 = fak3 + nsdd / 8;
                    nsd3 = fak3 + fak2 + nsdd / 8;
                    nsd4 = fak1 + nsdd / 8;
                    nsd5 = fak2 + nsdd / 8;
                    nsd6 = fak4 + fak1 + nsdd / 8;
                    nsd7 = fak4 + nsdd / 8;
                    nsd8 = fak4 + fak2 + nsdd / 8;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// special case for group G
        /// </summary>
        public bool TensionSpecialCaseGroupG()
        {
            // Same compression-only limits and thresholds as group F, here for nine anchors.
            if (nsdd <= 0 & System.Math.Abs(msd2d) < System.Math.Abs(nsdd) * (bfix1 / 3 - s1 / 3) & System.Math.Abs(msd1d) < System.Math.Abs(nsdd) * (bfix2 / 3 - s2 / 3))
                return false;
            else if (msd1d == 0 & msd2d == 0)
            {
                // Zero moments: nine equal shares for any sign of nsdd.
                nsd1 = nsdd / 9;
                nsd2 = nsdd / 9;
                nsd3 = nsdd / 9;
                nsd4 = nsdd / 9;
                nsd5 = nsdd / 9;
                nsd6 = nsdd / 9;
                nsd7 = nsdd / 9;
                nsd8 = nsdd / 9;
                nsd9 = nsdd / 9;
                return false;

            }
            else if (nsdd > 0)
            {
                double N1 = 1.5 * System.Math.Abs(msd1d) / s2 + 3 * (System.Math.Abs(msd1d) / (2 * System.Math.Pow((double)s2, 2))) * (bfix2 / 2 - (double)s2);
                double N2 = 1.5 * System.Math.Abs(msd2d) / s1 + 3 * (System.Math.Abs(msd2d) / (2 * System.Math.Pow((double)s1, 2))) * (bfix1 / 2 - (double)s1);
                if (nsdd >= N1 + N2)
                {
                    // Same moment terms as group F; the centre anchor nsd5 takes only nsdd/9. E.g.
                    // nsdd = 90, msd1d = 600, s2 = 100, bfix2 = 300 and msd2d = 0 pass the
                    // threshold of 13.5. They give 11 for nsd1 to nsd3, 10 for nsd4 to nsd6 and 9
                    // for nsd7 to nsd9.
                    double fak3 = msd1d / (6 * s2);
                    double fak4 = -msd1d / (6 * s2);
                    double fak1 = msd2d / (6 * s1);
                    double fak2 = -msd2d / (6 * s1);
                    nsd1 = fak3 + fak1 + nsdd / 9;
                    nsd2 = fak3 + nsdd / 9;
                    nsd3 = fak3 + fak2 + nsdd / 9;
                    nsd4 = fak1 + nsdd / 9;
                    nsd5 = nsdd / 9;
                    nsd6 = fak2 + nsdd / 9;
                    nsd7 = fak4 + fak1 + nsdd / 9;
                    nsd8 = fak4 + nsdd / 9;
                    nsd9 = fak4 + fak2 + nsdd / 9;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// special case for group H and I
        /// </summary>
        public bool TensionSpecialCaseGroupHI()
        {
            // The anchor positions for these groups, set in InitVarStrain1d and InitVarStrain2d,
            // are basePlateR ± ap about axis 1, and basePlateR ± anchorLayoutR and ±
            // anchorLayoutR/2 about axis 2.
            double N1, N2, fak1, fak2, fak3, fak4, fak5, fak6;
            // Compression-only limits divide (2·basePlateR)² by 16·anchorLayoutR for msd2d and by
            // 16·ap for msd1d. For basePlateR = 200 and ap = 100 the msd1d limit is 160000/1600 =
            // 100 times |nsdd|.
            if (nsdd <= 0 & System.Math.Abs(msd2d) < System.Math.Abs(nsdd) * (System.Math.Pow(2 * basePlateR, 2) / (16 * anchorLayoutR)) & System.Math.Abs(msd1d) < System.Math.Abs(nsdd) * (System.Math.Pow(2 * basePlateR, 2) / (16 * ap)))
            {
                return false;
            }
            else if (msd1d == 0 & msd2d == 0)
            {
                // Zero moments: six equal shares for any sign of nsdd.
                nsd1 = nsdd / 6;
                nsd2 = nsdd / 6;
                nsd3 = nsdd / 6;
                nsd4 = nsdd / 6;
                nsd5 = nsdd / 6;
                nsd6 = nsdd / 6;
                return false;
            }
            else if (nsdd > 0)
            {
                // Thresholds per axis; e.g. msd1d = 1000, basePlateR = 200 and ap = 100 give N1 =
                // 1200000/40000 = 30.
                N1 = System.Math.Abs(msd1d) * 6 * basePlateR / (4 * System.Math.Pow(ap, 2));
                N2 = System.Math.Abs(msd2d) * 6 * basePlateR / (3 * System.Math.Pow(anchorLayoutR, 2));
                if (nsdd >= N1 + N2)
                {
                    // Four anchors (nsd1, nsd2, nsd5, nsd6) at ±ap take ±msd1d/(4·ap). For msd2d,
                    // nsd3 and nsd4 at ±anchorLayoutR take ±msd2d/(3·anchorLayoutR), giving 2/3 of
                    // the moment. The four anchors at ±anchorLayoutR/2 take
                    // ±msd2d/(6·anchorLayoutR), giving the remaining 1/3.
                    fak3 = msd1d / (4 * ap);
                    fak4 = -msd1d / (4 * ap);
                    fak5 = msd2d / (3 * anchorLayoutR);
                    fak1 = msd2d / (6 * anchorLayoutR);
                    fak6 = -msd2d / (3 * anchorLayoutR);
                    fak2 = -msd2d / (6 * anchorLayoutR);
                    nsd1 = fak3 + fak1 + nsdd / 6;
                    nsd2 = fak3 + fak2 + nsdd / 6;
                    nsd3 = fak5 + nsdd / 6;
                    nsd4 = fak6 + nsdd / 6;
                    nsd5 = fak4 + fak1 + nsdd / 6;
                    nsd6 = fak4 + fak2 + nsdd / 6;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// special case for group L
        /// </summary>
        public bool TensionSpecialCaseGroupL()
        {
            // Compression-only checks run only for non-positive nsdd. They use the raw msd1, msd2
            // and nsd, with li and aint divided by 3000, and the allowed |msd1| doubles when msd1
            // is negative.
            if (nsdd <= 0)
            {
                // First check the special cases
                // Case1
                if ((msd1 > 0) & (System.Math.Abs(msd2) < System.Math.Abs(nsd * li / 3000))
                      & (System.Math.Abs(msd1) < System.Math.Abs(nsd * aint / 3000)))
                    return false;
                if ((msd1 > 0) & (msd2 == 0) & (System.Math.Abs(msd1) < System.Math.Abs(nsd * aint / 3000)))
                    return false;
                if ((msd1 < 0) & (System.Math.Abs(msd2) < System.Math.Abs(nsd * li / 3000))
                    & (System.Math.Abs(msd1) < System.Math.Abs(nsd * aint * 2 / 3000)))
                    return false;

                if ((msd1 < 0) & (msd2 == 0) & (System.Math.Abs(msd1) < System.Math.Abs(nsd * aint * 2 / 3000)))
                    return false;
                if ((msd1 == 0) & (System.Math.Abs(msd2) < System.Math.Abs(nsd * li / 3000)))
                    return false;
            }
            // Second special case
            if (msd1d == 0 & msd2d == 0)
            {
                // Zero design moments: equal thirds, whatever the sign of nsdd.
                nsd1 = nsdd / 3;
                nsd2 = nsdd / 3;
                nsd3 = nsdd / 3;
                return false;

            }
            // Calc the part
            nsd1 = msd1d / aint + nsdd / 3;
            // Anchor 1 takes msd1d/aint, and anchors 2 and 3 each give back half of it; msd2d is
            // shared ±msd2d/li between anchors 2 and 3. Before clamping, the three shares always
            // sum to nsdd.
            nsd2 = msd2d / li - msd1d / (2 * aint) + nsdd / 3;
            nsd3 = -msd2d / li - msd1d / (2 * aint) + nsdd / 3;
            // Negative shares are cut to zero, so after clamping the sum can exceed nsdd. E.g.
            // nsdd = 30, msd1d = -600, aint = 20 and msd2d = 0 give -20, 25 and 25, and then 0, 25
            // and 25.
            if (nsd1 < 0)
                nsd1 = 0;
            if (nsd2 < 0)
                nsd2 = 0;
            if (nsd3 < 0)
                nsd3 = 0;
            // Group L always returns false, so it never asks for the general calculation.
            return false;
        }

        /// <summary>
        /// Calculates the concrete strain for each cross-section.
        /// The number of cross-section depends on the group.
        /// </summary>
        public void SectionStrain()
        {
            // speedup drives the outer pass that redoes the split once a sign is known, and
            // iterate drives the inner refinement. nosign skips the proportional split on the
            // first biaxial pass.
            bool speedup = true;
            bool iterate = true;
            bool nosign = false;
            double n1max = 0;
            double nsigncalc;
            double beta = 0;
            double fak1 = 0;
            X1 = 0;
            X2 = 0;
            // n1max caps the axial share of axis 2 and fak1 that of axis 1 (fak1 is set only for
            // groups c to i). For groups b, c, d, e, h and i these use the same formulas as the
            // special-case thresholds; e.g. group B with bfix1 = 300, s1 = 200 and msd2d = 1000
            // gives 15.
            if (group == "b")
            {
                beta = (bfix1 + s1) / (bfix1 - s1);
                n1max = 2 * System.Math.Abs(msd2d) * (beta + 1) / (s1 * (beta - 1));
            }
            if (group == "c")
            {
                fak1 = 2 * System.Math.Abs(msd1d) / s2 * (1 + 2 * ((bfix2 - s2) / 2) / s2);
                n1max = 2 * System.Math.Abs(msd2d) / s1 * (1 + 2 * ((bfix1 - s1) / 2) / s1);
            }
            if (group == "d")
                n1max = 3 * bfix1 * System.Math.Abs(msd2d) / (4 * System.Math.Pow((double)s1, 2));
            if (group == "e")
            {
                fak1 = 2 * System.Math.Abs(msd1d) / s2 * (1 + 2 * ((bfix2 - s2) / 2) / s2);
                n1max = 1.5 * System.Math.Abs(msd2d) / s1 + 3 * (System.Math.Abs(msd2d) / (2 * System.Math.Pow((double)s1, 2))) * (bfix1 / 2 - (double)s1);
            }
            if (group == "f" | group == "g")
            {
                fak1 = System.Math.Abs(msd1d) * 4 * bfix2 / (6 * System.Math.Pow((double)s2, 2));
                n1max = System.Math.Abs(msd2d) * 4 * bfix1 / (6 * System.Math.Pow((double)s1, 2));
            }
            if (group == "h" | group == "i")
            {
                fak1 = System.Math.Abs(msd1d) * 6 * basePlateR / (4 * System.Math.Pow(ap, 2));
                n1max = System.Math.Abs(msd2d) * 6 * basePlateR / (3 * System.Math.Pow(anchorLayoutR, 2));
            }
            // Biaxial case, starting split: for groups b to i, an nsdd above n1max puts just under
            // n1max on axis 2 and the rest on axis 1. Otherwise axis 1 gets a probe force of 1,
            // whose result later picks the sign.
            if (msd1d != 0 & msd2d != 0)
            {
                sign = 0;
                if ((group == "b") || (group == "c") || (group == "d") || (group == "e") || (group == "f") || (group == "g") || (group == "h") || (group == "i"))
                {
                    if (nsdd > n1max)
                    {
                        // Subtracting 1e-14 keeps nsdd2 below n1max rather than equal to it.
                        nsdd2 = n1max - 0.00000000000001;
                        nsdd1 = nsdd - nsdd2;
                        if (group == "b" || group == "e" || group == "f" || group == "g" || group == "h" || group == "i")
                            sign = 1;
                    }
                    else
                    {
                        // nsdd1 = 1 marks a probe pass; the sign test further down recognises it
                        // by this exact value.
                        nsdd1 = 1;
                        nsdd2 = nsdd - nsdd1;
                    }
                }
                else
                {
                    nsdd1 = 1;
                    nsdd2 = nsdd - nsdd1;
                }
                // The bracket values start at 1 as markers: a minratio or maxratio still equal to
                // 1 means no ratio on that side has been seen yet.
                nsdmax = 1;
                nsdmin = 1;
                maxratio = 1;
                minratio = 1;
                // nosign makes the first outer pass use the split chosen here instead of the
                // proportional one.
                nosign = true;
            }
            while (speedup)
            {
                speedup = false;
                if (!nosign)
                {
                    // split the axial force between the two axes
                    if (msd1d != 0 & msd2d != 0)
                    {
                        // nsdd1 = sign·|nsdd|·|msd1d|/(|msd1d| + |msd2d|); e.g. sign = 1, nsdd =
                        // 100, msd1d = 300 and msd2d = 100 give 75, leaving nsdd2 = 25. With nsdd
                        // zero, a fixed sign·1000 is used, so nsdd2 becomes its negative.
                        if (nsdd == 0)
                            nsdd1 = sign * 1000;
                        else
                            nsdd1 = sign * System.Math.Abs(nsdd) * System.Math.Abs(msd1d) / (System.Math.Abs(msd1d) + System.Math.Abs(msd2d));
                        nsdd2 = nsdd - nsdd1;
                        // The caps keep axis 1 under fak1 for group C and axis 2 under n1max for
                        // groups B, C and D, moving the excess to the other axis.
                        if (group == "c" && nsdd1 > fak1)
                        {
                            nsdd1 = fak1 - 0.00000000000001;
                            nsdd2 = nsdd - nsdd1;
                        }
                        if ((group == "b" || group == "c" || group == "d") && nsdd2 > n1max)
                        {
                            nsdd2 = n1max - 0.00000000000001;
                            nsdd1 = nsdd - nsdd2;
                        }
                    }
                    else if (msd1d != 0)
                    {
                        // Only one moment: the whole axial force goes to the loaded axis.
                        nsdd1 = nsdd;
                        nsdd2 = 0;
                    }
                    else
                    {
                        nsdd1 = 0;
                        nsdd2 = nsdd;
                    }
                    // Group B resets both bracket ends onto the current nsdd1, with the ratio
                    // markers back at 1.
                    if (group == "b")
                    {
                        nsdmax = nsdd1;
                        nsdmin = nsdd1;
                        maxratio = 1;
                        minratio = 1;
                    }
                }
                iterate = true;
                while (iterate)
                {
                    iterate = false;
                    // yratioold holds the ratio from the previous inner pass, or from before the
                    // call, so a repeated value can be caught at the end.
                    double yratioold = yratio;
                    // The groups with two caps re-check both on every pass, because the updates
                    // below can move either share past its limit.
                    if ((group == "c") || (group == "e") || (group == "f") || (group == "g") || (group == "h") || (group == "i"))
                    {
                        if (nsdd1 > fak1)
                        {
                            nsdd1 = fak1 - 0.00000000000001;
                            nsdd2 = nsdd - nsdd1;
                        }
                    }
                    if ((group == "c") || (group == "e") || (group == "f") || (group == "g") || (group == "h") || (group == "i"))
                    {
                        if (nsdd2 > n1max)
                        {
                            nsdd2 = n1max - 0.00000000000001;
                            nsdd1 = nsdd - nsdd2;
                        }
                    }
                    // For axis 1, InitVarStrain1d loads the anchors, nd and md take the axis-1
                    // share, and lfix is set to bfix2. The x, epsilonc, epsilonl and yg results
                    // are copied into the axis-1 fields before the axis-2 call overwrites them.
                    if (msd1d != 0)
                    {
                        InitVarStrain1d();
                        nd = nsdd1;
                        md = System.Math.Abs(msd1d);
                        if (group != "h" && group != "i")
                        {
                            bfix = bfix1;
                            lfix = bfix2;
                            Strain();
                        }
                        else
                        {
                            StrainCircular();
                        }
                        X1 = x;
                        epsilonc1 = epsilonc;
                        epsilonl1 = epsilonl;
                        Yg1 = yg;
                    }
                    else
                    {
                        // No moment about axis 1: its depth and strains are zeroed, so the
                        // general-case formulas get no axis-1 contribution.
                        X1 = 0;
                        epsilonc1 = 0;
                        epsilonl1 = 0;
                    }
                    // Axis 2 mirrors axis 1, with bfix and lfix swapped.
                    if (msd2d != 0)
                    {
                        InitVarStrain2d();
                        nd = nsdd2;
                        md = System.Math.Abs(msd2d);
                        if (group != "h" & group != "i")
                        {
                            bfix = bfix2;
                            lfix = bfix1;
                            Strain();
                        }
                        else
                            StrainCircular();
                        X2 = x;
                        epsilonc2 = epsilonc;
                        epsilonl2 = epsilonl;
                        Yg2 = yg;
                    }
                    else
                    {
                        X2 = 0;
                        epsilonc2 = 0;
                        epsilonl2 = 0;
                    }

                    // Only biaxial bending needs the ratio loop; with one moment, iterate stays
                    // false and both loops end after this single pass.
                    if (msd1d != 0 & msd2d != 0)
                    {
                        CalcStrainYRatio();
                        // calc the first time the sign (sign !=0)to calculate the concrete and tensions
                        // to do this, the value for yratio should be reasonable. We initialise sign with 0
                        // if nsdd1 is 1, the yratio has no useable info.
                        if (sign == 0 & nsdd1 == 1)
                        {
                            // Probe result: a ratio under 1 sets sign to -1 with step factors 2
                            // and 0.5, and records the probe as the upper bracket. Otherwise sign
                            // becomes 1, with factors 0.5 and 2 set only for groups c, e, f, g, h
                            // and i.
                            if (yratio < 1)
                            {
                                //nsdd1 > 1 and there is a little tensions in Axis 1
                                sign = -1;
                                signberegnA = 2;
                                signberegnB = 0.5;
                                maxratio = yratio;
                                nsdmax = nsdd1;
                            }
                            else
                            {
                                sign = 1;
                                if (group == "c" || group == "e" || group == "f" || group == "g" || group == "h" || group == "i")
                                {
                                    signberegnA = 0.5;
                                    signberegnB = 2;
                                }
                            }
                            // A probe ratio above 1 is recorded as the lower bracket; a ratio of
                            // exactly 1 records neither side.
                            if (yratio > 1)
                            {
                                minratio = yratio;
                                nsdmin = nsdd1;
                            }
                            // Leave the inner loop and start a new outer pass, which now splits
                            // proportionally with the chosen sign.
                            nosign = false;
                            speedup = true;
                            break;
                        }
                        // Ratio below 0.995: this split is recorded as the maxratio side. While
                        // the other side is still unknown, nsdd1 is scaled by signberegnA and
                        // retried, with the n1max cap re-applied for groups B and D.
                        if (yratio < 0.995)
                        {
                            maxratio = yratio;
                            nsdmax = nsdd1;
                            if (minratio == 1)
                            {
                                nsdd1 = nsdd1 * signberegnA;
                                nsdd2 = nsdd - nsdd1;
                                if (group == "b" | group == "d")
                                {
                                    if (nsdd2 > n1max)
                                    {
                                        nsdd2 = n1max - 0.00000000000001;
                                        nsdd1 = nsdd - nsdd2;
                                    }
                                }
                                iterate = true;
                            }
                        }
                        else
                        {
                            // Ratio above 1.005: this split is recorded as the minratio side. With
                            // no maxratio yet, nsdd1 is scaled by signberegnB, capped just under
                            // fak1 for groups c to i and n1max for groups b and d.
                            if (yratio > 1.005)
                            {
                                minratio = yratio;
                                nsdmin = nsdd1;
                                if (maxratio == 1)
                                {
                                    nsdd1 = nsdd1 * signberegnB;
                                    if (group == "c" || group == "e" || group == "f" || group == "g" || group == "h" || group == "i")
                                    {
                                        if (nsdd1 > fak1 - 0.00000000000001)
                                        {
                                            nsdd1 = fak1 - 0.00000000000001;
                                        }
                                    }
                                    nsdd2 = nsdd - nsdd1;
                                    if (group == "b" | group == "d")
                                    {
                                        if (nsdd2 > n1max)
                                        {
                                            nsdd2 = n1max - 0.00000000000001;
                                            nsdd1 = nsdd - nsdd2;
                                        }
                                    }
                                    iterate = true;
                                }
                                if (!iterate)
                                {
                                    // Once both sides are known, the next split is the midpoint of
                                    // nsdmin and nsdmax; e.g. 20 and 60 give 40.
                                    nsigncalc = nsdmin + (nsdmax - nsdmin) / 2;
                                    nsdd1 = nsigncalc;
                                    nsdd2 = nsdd - nsdd1;
                                }
                                iterate = true;
                            }
                            else
                            {
                                // A ratio within 0.995 to 1.005 accepts the split and ends the
                                // loop.
                                break;
                            }
                        }
                        if (!iterate)
                        {
                            // A ratio below tolerance with both sides known is bisected in the
                            // same way.
                            nsigncalc = nsdmin + (nsdmax - nsdmin) / 2;
                            nsdd1 = nsigncalc;
                            nsdd2 = nsdd - nsdd1;
                            iterate = true;
                        }
                        if (group == "e" || group == "f" || group == "g" || group == "h" || group == "i")
                        {
                            iterate = true;
                        }
                        if (yratioold.Equals(yratio))
                        {
                            // A ratio identical to the previous pass's (compared exactly with
                            // Equals) stops the loop with an exception instead of repeating the
                            // same step.
                            throw new System.Exception("Calculation Convergence problem");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calc the ration between the points of application of the resultants of compression stresses in
        /// concrete in sections where acting positive and negative bending moments.
        /// </summary>
        private void CalcStrainYRatio()
        {
            // tp1 calculation y for compression force in concrete for bottom fiber section
            // tp2 calculation y for compression force in concrete for top fiber section
            if (group != "h" && group != "i")
            {
                // X1 within bfix2 gives a triangular stress block, whose resultant lies X1/3 from
                // the compressed edge.
                if (X1 <= bfix2)
                {
                    tp1 = X1 / 3;
                }
                else
                {
                    // X1 beyond bfix2 gives a trapezoid: epsilonc11 is the strain at the far edge,
                    // fr1 the rectangular part and fr2 the triangle, combined by centroids at
                    // bfix2/2 and bfix2/3. E.g. X1 = 400, bfix2 = 300 and epsilonc1 = 0.0035 give
                    // epsilonc11 = 0.000875, fr1 = 0.2625, fr2 = 0.39375 and tp1 = 120.
                    epsilonc11 = epsilonc1 * ((X1 - bfix2) / X1);
                    fr1 = epsilonc11 * bfix2;
                    fr2 = 0.5 * (epsilonc1 - epsilonc11) * bfix2;
                    tp1 = (fr1 * bfix2 / 2 + fr2 * bfix2 / 3) / (fr1 + fr2);
                }
                // Same for axis 2, measured against bfix1.
                if (X2 <= bfix1)
                {
                    tp2 = X2 / 3;
                }
                else
                {
                    epsilonc22 = epsilonc2 * ((X2 - bfix1) / X2);
                    fr1 = epsilonc22 * bfix1;
                    fr2 = 0.5 * (epsilonc2 - epsilonc22) * bfix1;
                    tp2 = (fr1 * bfix1 / 2 + fr2 * bfix1 / 3) / (fr1 + fr2);
                }
                // yratio is 1 exactly when tp1/tp2 equals |msd1d/msd2d|. SectionStrain calls this
                // method only when msd2d is non-zero.
                vtp1 = tp2 * System.Math.Abs(msd1d / msd2d);
                yratio = tp1 / vtp1;
            }
            else
            {
                // CalcFactorsCircularStrain overwrites alpha, ac and yg with values for a segment
                // of depth 1.6·basePlateR. Yg1 and Yg2, copied after each StrainCircular call,
                // keep the per-axis values.
                CalcFactorsCircularStrain(2 * basePlateR);
                if (X1 <= 2 * basePlateR)
                {
                    tp1 = Yg1;
                }
                else
                {
                    // Beyond the diameter, fr1 takes the full circle area PI·basePlateR² at strain
                    // epsilonc11, with centroid basePlateR. fr2 takes the segment area ac, with
                    // centroid yg.
                    epsilonc11 = epsilonc1 * ((X1 - 2 * basePlateR) / X1);
                    fr1 = epsilonc11 * PI * System.Math.Pow(basePlateR, 2);
                    fr2 = 0.5 * (epsilonc1 - epsilonc11) * this.ac;
                    tp1 = (fr1 * basePlateR + fr2 * yg) / (fr1 + fr2);
                }
                if (X2 <= 2 * basePlateR)
                {
                    tp2 = Yg2;
                }
                else
                {
                    epsilonc22 = epsilonc2 * ((X2 - 2 * basePlateR) / X2);
                    fr1 = epsilonc22 * PI * System.Math.Pow(basePlateR, 2);
                    fr2 = 0.5 * (epsilonc2 - epsilonc22) * this.ac;
                    tp2 = (fr1 * basePlateR + fr2 * yg) / (fr1 + fr2);
                }
                vtp1 = tp2 * System.Math.Abs(msd1d / msd2d);
                yratio = tp1 / vtp1;
            }
        }

        /// <summary>
        /// Calculate the circles sector and its centre point coordinates in circular resistance block (for group H and I).
        /// </summary>
        private void CalcFactorsCircularStrain(double var)
        {
            // Central angle of the circle sector
            alpha = 2 * System.Math.Acos((basePlateR - 0.8 * var) / basePlateR);

            // Area of circle sector
            ac = System.Math.Pow(basePlateR, 2) * alpha / 2 - System.Math.Pow(basePlateR - 0.8 * var, 2) * System.Math.Tan(alpha / 2);

            // y coordinate to centre point
            yg = basePlateR - 2 * basePlateR * System.Math.Pow(System.Math.Sin(alpha / 2), 3) / (3 * (alpha / 2 - System.Math.Sin(alpha / 2) * System.Math.Cos(alpha / 2)));
        }

        /// <summary>
        /// Loads the anchor rows for bending about axis 1: asN is the area of row N, in multiples
        /// of as0, and dN its position, in bfix2 and s2 (basePlateR and ap for h and i). Row 2 is
        /// cleared first, so groups without a middle row carry none. E.g. group C with bfix2 = 300
        /// and s2 = 200 puts 2·as0 at 250 and at 50.
        /// </summary>
        private void InitVarStrain1d()
        {
            as2 = 0;
            d2 = 0;
            if (group == "a")
            {
                as1 = 0;
                as3 = as0;
                d1 = 0;
                d3 = bfix2 / 2;
            }
            if (group == "b")
            {
                as1 = 0;
                as3 = 2 * as0;
                d1 = 0;
                d3 = bfix2 / 2;
            }
            if (group == "c")
            {
                as1 = 2 * as0;
                d1 = (bfix2 + s2) / 2;
                as3 = 2 * as0;
                d3 = (bfix2 - s2) / 2;
            }
            if (group == "d")
            {
                as1 = 0;
                d1 = 0;
                as3 = 3 * as0;
                d3 = bfix2 / 2;
            }
            if (group == "e")
            {
                as1 = 3 * as0;
                d1 = (bfix2 + s2) / 2;
                as3 = 3 * as0;
                d3 = (bfix2 - s2) / 2;
            }
            if (group == "f")
            {
                as1 = 3 * as0;
                d1 = (bfix2) / 2 + s2;
                as2 = 2 * as0;
                d2 = bfix2 / 2;
                as3 = 3 * as0;
                d3 = bfix2 / 2 - s2;
            }
            if (group == "g")
            {
                as1 = 3 * as0;
                d1 = (bfix2) / 2 + s2;
                as2 = 3 * as0;
                d2 = bfix2 / 2;
                as3 = 3 * as0;
                d3 = bfix2 / 2 - s2;
            }
            if (group == "h" | group == "i")
            {
                as1 = 2 * as0;
                d1 = basePlateR - ap;
                as2 = 2 * as0;
                d2 = basePlateR;
                as3 = 2 * as0;
                d3 = basePlateR + ap;
                // The fourth row is cleared here because InitVarStrain2d sets one for these
                // groups.
                as4 = 0;
                d4 = 0;
            }
        }

        /// <summary>
        /// Axis-2 counterpart, with positions in bfix1 and s1. Unlike InitVarStrain1d it does not
        /// clear row 2 first, but each listed group sets it. Group B with bfix1 = 300 and s1 = 200
        /// puts as0 at 50 and at 250.
        /// </summary>
        private void InitVarStrain2d()
        {
            if (group == "a")
            {
                d2 = 0;
                d3 = bfix1 / 2;
                as2 = 0;
                as1 = 0;
                as3 = as0;
                d1 = 0;
            }
            if (group == "b")
            {
                d2 = (bfix1 - s1) / 2;
                d3 = (bfix1 + s1) / 2;
                as2 = as0;
                as1 = 0;
                as3 = as0;
                d1 = 0;
            }
            if (group == "c")
            {
                as1 = 2 * as0;
                d1 = (bfix1 + s1) / 2;
                as2 = 0;
                d2 = 0;
                as3 = 2 * as0;
                d3 = (bfix1 - s1) / 2;
            }
            if (group == "d")
            {
                as1 = as0;
                d1 = bfix1 / 2 + s1;
                as2 = as0;
                d2 = bfix1 / 2;
                as3 = as0;
                d3 = bfix1 / 2 - s1;
            }
            if (group == "e")
            {
                as1 = 2 * as0;
                d1 = bfix1 / 2 + s1;
                as2 = 2 * as0;
                d2 = bfix1 / 2;
                as3 = 2 * as0;
                d3 = bfix1 / 2 - s1;
            }
            if (group == "f")
            {
                as1 = 3 * as0;
                d1 = bfix1 / 2 + s1;
                as2 = 2 * as0;
                d2 = bfix1 / 2;
                as3 = 3 * as0;
                d3 = bfix1 / 2 - s1;
            }
            if (group == "g")
            {
                as1 = 3 * as0;
                d1 = bfix1 / 2 + s1;
                as2 = 3 * as0;
                d2 = bfix1 / 2;
                as3 = 3 * as0;
                d3 = bfix1 / 2 - s1;
            }
            if (group == "h" | group == "i")
            {
                // Four rows: single anchors at basePlateR ± anchorLayoutR and pairs at ±
                // anchorLayoutR/2, matching the six-anchor shares in TensionSpecialCaseGroupHI.
                as1 = as0;
                d1 = basePlateR - anchorLayoutR;
                as2 = 2 * as0;
                d2 = basePlateR - anchorLayoutR / 2;
                as3 = 2 * as0;
                d3 = basePlateR + anchorLayoutR / 2;
                as4 = as0;
                d4 = basePlateR + anchorLayoutR;
            }
        }

        private void TensionGeneralCase()
        {
            // A group string with no matching case does nothing.
            switch (group)
            {
                case "a":
                    TensionGeneralCaseGroupA();
                    break;
                case "c":
                case "e":
                    TensionGeneralCaseGroupCE();
                    break;
                case "b":
                case "d":
                    TensionGeneralCaseGroupBD();
                    break;
                case "f":
                    TensionGeneralCaseGroupF();
                    break;
                case "g":
                    TensionGeneralCaseGroupG();
                    break;
                case "h":
                    TensionGeneralCaseGroupHI();
                    break;
                case "i":
                    TensionGeneralCaseGroupHI();
                    break;
            }
        }

        /// <summary>
        /// Special case N and N+N for the group A
        /// </summary>
        public void TensionGeneralCaseGroupA()
        {
            // Each axis gives an anchor strain epsilonl·d3 - epsilonc, using whatever d3 the last
            // InitVarStrain call left, and the two strains are added.
            double fak1 = d3 * epsilonl1 - epsilonc1;
            double fak2 = d3 * epsilonl2 - epsilonc2;
            epsilona = fak1 + fak2;
            // Criterion on case of tensions
            if (epsilona > 0)
            {
                // Positive strain means tension, and the force is strain·est·as0; e.g.
                // 0.001·210000·100 = 21000 when est = 210000 and as0 = 100. Otherwise ngsd is
                // zero.
                ngsd = epsilona * est * as0;
            }
            else
            {
                ngsd = 0;
            }
        }



        /// <summary>
        /// Special case N and N+N for the group B and D
        /// </summary>
        public void TensionGeneralCaseGroupBD()
        {
            // fak1 is the axis-1 strain at bfix2/2, the only row InitVarStrain1d sets for groups B
            // and D, so it is shared by every anchor.
            double fak1 = epsilonl1 * bfix2 / 2 - epsilonc1;
            // Axis-2 strain per anchor uses the d values InitVarStrain2d left; a negative msd2d
            // reverses their order, mirroring the layout.
            if (msd2d > 0)
            {
                if (group == "b")
                {
                    epsilon21 = epsilonl2 * d3 - epsilonc2;
                    epsilon22 = epsilonl2 * d2 - epsilonc2;
                }
                if (group == "d")
                {
                    epsilon21 = epsilonl2 * d1 - epsilonc2;
                    epsilon22 = epsilonl2 * d2 - epsilonc2;
                    epsilon23 = epsilonl2 * d3 - epsilonc2;
                }
            }
            else
            {
                if (group == "b")
                {
                    epsilon21 = epsilonl2 * d2 - epsilonc2;
                    epsilon22 = epsilonl2 * d3 - epsilonc2;
                }
                if (group == "d")
                {
                    epsilon21 = epsilonl2 * d3 - epsilonc2;
                    epsilon22 = epsilonl2 * d2 - epsilonc2;
                    epsilon23 = epsilonl2 * d1 - epsilonc2;
                }
            }
            // Anchor force is as0 times the summed strain times 210000, clamped at zero so
            // compressed anchors carry no tension; e.g. a strain of 0.0005 with as0 = 100 gives
            // 10500.
            nsd1 = as0 * (fak1 + epsilon21) * 210000; if (nsd1 < 0) nsd1 = 0;
            nsd2 = as0 * (fak1 + epsilon22) * 210000; if (nsd2 < 0) nsd2 = 0;
            if (group == "d")
            {
                nsd3 = as0 * (fak1 + epsilon23) * 210000; if (nsd3 < 0) nsd3 = 0;
            }

        }
    }
}
#pragma warning restore 1591
