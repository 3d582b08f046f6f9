/*
 * Computes a value pair for many subsets of loaded members by filling shared geometry fields and
 * passing each subset to GroupConcreteConeFailureLoop. The F method draws on loads nsd1 to nsd8
 * and writes ftccfg and ftsfg fields. The G method draws on nsd1 to nsd9 and writes gtccfg and
 * gtsfg fields. Each block zeroes its two result fields. Only when the subset's group load field
 * nsdg is positive does it set spacings sd1 and sd2, eccentricities en1 and en2 and four enlarged
 * edge distances, then call the loop with the result fields by ref and an integer code. Every
 * block rewrites all eight geometry fields, so no value carries over from an earlier block.
 */
using System;

namespace TORNEVAN.Calculate
{
    public partial class Base
    {
        /// <summary>
        /// Runs pairs first, then triples, then five-member groups, then all members. Later blocks
        /// overwrite the sd, en and cd fields, so after return those fields hold the values of the
        /// last block whose group load was positive.
        /// </summary>
        public void GroupConcreteConeFailureGroupF()
        {
            // Zeroed before the guard so that a group with zero or negative load reports 0 instead
            // of a value left from a previous run. Every block repeats this pattern.
            ftccfg12 = 0;
            ftsfg12 = 0;
            // The guard also keeps the divisions below from dividing by zero or by a negative
            // load.
            if (nsdg12 > 0.0)
            {
                sd1 = s1;
                // The eccentricity grows with the load imbalance between the two members. With s1
                // = 100, nsd1 = 30, nsd2 = 10 and nsdg12 = 40 it is 0.5 * 100 * 20 / 40 = 25, and
                // equal loads give 0. Math.Abs makes the result independent of which member
                // carries more.
                en1 = 0.5 * s1 * (Math.Abs(nsd1 - nsd2)) / nsdg12;
                // This pair varies only in direction 1, so direction 2 gets no spacing and no
                // eccentricity.
                sd2 = 0;
                en2 = 0;
                // In every block, the spacing plus the amounts added to the two edge distances
                // totals 2 * s1 in direction 1 and 2 * s2 in direction 2. Here that is s1 spacing
                // plus s1 on cd1p, and 0 spacing plus 2 * s2 on cd2n. Keep this balance when
                // adding a block.
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + 2 * s2;
                // The last argument, 3, is binary 11, with bits 0 and 1 set, the positions
                // matching nsd1 and nsd2 in en1. The other pair and group codes follow the same
                // pattern, bit n - 1 for nsd n, except the all-member code.
                GroupConcreteConeFailureLoop(ref ftccfg12, ref ftsfg12, nsdg12, 3);
            }
            ftccfg23 = 0;
            ftsfg23 = 0;
            if (nsdg23 > 0.0)
            {


                sd1 = s1;
                // Same shape as the 1-2 pair, but the extra s1 goes to the negative-side edge cd1n
                // instead of cd1p.
                en1 = 0.5 * s1 * (Math.Abs(nsd2 - nsd3)) / nsdg23;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p;
                cd2n = c2n + 2 * s2;
                GroupConcreteConeFailureLoop(ref ftccfg23, ref ftsfg23, nsdg23, 6);
            }

            ftccfg35 = 0;
            ftsfg35 = 0;
            if (nsdg35 > 0.0)
            {


                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                // Pairs in direction 2 swap roles: direction 1 takes no spacing but adds 2 * s1 to
                // one edge, while direction 2 takes spacing s2 and an eccentricity from nsd3
                // against nsd5.
                en2 = 0.5 * s2 * (Math.Abs(nsd3 - nsd5)) / nsdg35;
                cd1p = c1p;
                cd1n = c1n + 2 * s1;
                cd2p = c2p;
                cd2n = c2n + s2;
                // 20 = 16 + 4, bits 2 and 4, matching nsd3 and nsd5.
                GroupConcreteConeFailureLoop(ref ftccfg35, ref ftsfg35, nsdg35, 20);
            }
            ftccfg58 = 0;
            ftsfg58 = 0;
            if (nsdg58 > 0.0)
            {


                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd5 - nsd8)) / nsdg58;
                cd1p = c1p;
                cd1n = c1n + 2 * s1;
                // Here cd2p rather than cd2n receives the extra s2, the mirror of the 3-5 block.
                cd2p = c2p + s2;
                cd2n = c2n;
                // 144 = 128 + 16, bits 4 and 7, for nsd5 and nsd8.
                GroupConcreteConeFailureLoop(ref ftccfg58, ref ftsfg58, nsdg58, 144);
            }
            ftccfg78 = 0;
            ftsfg78 = 0;
            if (nsdg78 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd7 - nsd8)) / nsdg78;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p + 2 * s2;
                cd2n = c2n;

                // 192 = 128 + 64, bits for nsd7 and nsd8.
                GroupConcreteConeFailureLoop(ref ftccfg78, ref ftsfg78, nsdg78, 192);
            }
            ftccfg67 = 0;
            ftsfg67 = 0;
            if (nsdg67 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd6 - nsd7)) / nsdg67;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p + 2 * s2;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref ftccfg67, ref ftsfg67, nsdg67, 96);
            }
            ftccfg46 = 0;
            ftsfg46 = 0;
            if (nsdg46 > 0.0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd4 - nsd6)) / nsdg46;
                cd1p = c1p + 2 * s1;
                cd1n = c1n;
                cd2p = c2p + s2;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref ftccfg46, ref ftsfg46, nsdg46, 40);
            }
            ftccfg14 = 0;
            ftsfg14 = 0;
            if (nsdg14 > 0.0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd1 - nsd4)) / nsdg14;
                cd1p = c1p + 2 * s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + s2;
                GroupConcreteConeFailureLoop(ref ftccfg14, ref ftsfg14, nsdg14, 9);
            }
            ftccfg123 = 0;
            ftsfg123 = 0;
            if (nsdg123 > 0.0)
            {


                sd1 = 2 * s1;
                // Three members span 2 * s1, and only nsd1 and nsd3 enter, with factor s1 instead
                // of 0.5 * s1. With nsd1 = 30, nsd3 = 10, nsdg123 = 60 and s1 = 100, this gives
                // 100 * 20 / 60 ≈ 33.3, whatever nsd2 is.
                en1 = s1 * (Math.Abs(nsd1 - nsd3)) / nsdg123;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + 2 * s2;
                // 7 sets bits 0 to 2, for nsd1, nsd2 and nsd3.
                GroupConcreteConeFailureLoop(ref ftccfg123, ref ftsfg123, nsdg123, 7);
            }
            ftccfg358 = 0;
            ftsfg358 = 0;
            if (nsdg358 > 0.0)
            {


                sd1 = 0;
                en1 = 0;
                sd2 = 2 * s2;
                // Same three-member form in direction 2: spacing 2 * s2, with only nsd3 and nsd8
                // compared.
                en2 = s2 * (Math.Abs(nsd3 - nsd8)) / nsdg358;
                cd1p = c1p;
                cd1n = c1n + 2 * s1;
                cd2p = c2p;
                cd2n = c2n;
                // 148 = 128 + 16 + 4, bits for nsd3, nsd5 and nsd8.
                GroupConcreteConeFailureLoop(ref ftccfg358, ref ftsfg358, nsdg358, 148);
            }
            ftccfg678 = 0;
            ftsfg678 = 0;
            if (nsdg678 > 0.0)
            {


                sd1 = 2 * s1;
                en1 = s1 * (Math.Abs(nsd6 - nsd8)) / nsdg678;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p + 2 * s2;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref ftccfg678, ref ftsfg678, nsdg678, 224);
            }
            ftccfg146 = 0;
            ftsfg146 = 0;
            if (nsdg146 > 0.0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = 2 * s2;
                en2 = s2 * (Math.Abs(nsd1 - nsd6)) / nsdg146;
                cd1p = c1p + 2 * s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref ftccfg146, ref ftsfg146, nsdg146, 41);
            }
            ftccfg124 = 0;
            ftsfg124 = 0;
            if (nsdg124 > 0.0)
            {
                sd1 = s1;
                // Each direction subtracts one member's load from the sum of the other two. With
                // nsd1 = nsd2 = nsd4 = 10, nsdg124 = 30 and s1 = s2 = 100, en1 and en2 are each
                // 0.5 * 100 * 10 / 30 ≈ 16.7, so equal loads do not give zero here.
                en1 = 0.5 * s1 * (Math.Abs(nsd1 + nsd4 - nsd2)) / nsdg124;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd1 + nsd2 - nsd4)) / nsdg124;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + s2;
                // 11 = 8 + 2 + 1, bits for nsd1, nsd2 and nsd4. Both directions carry spacing s,
                // so each direction adds s to one edge distance only.
                GroupConcreteConeFailureLoop(ref ftccfg124, ref ftsfg124, nsdg124, 11);
            }
            ftccfg235 = 0;
            ftsfg235 = 0;
            if (nsdg235 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd3 + nsd5 - nsd2)) / nsdg235;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd2 + nsd3 - nsd5)) / nsdg235;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p;
                cd2n = c2n + s2;
                GroupConcreteConeFailureLoop(ref ftccfg235, ref ftsfg235, nsdg235, 22);
            }
            ftccfg578 = 0;
            ftsfg578 = 0;
            if (nsdg578 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd5 + nsd8 - nsd7)) / nsdg578;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd7 + nsd8 - nsd5)) / nsdg578;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p + s2;
                cd2n = c2n;

                // 208 = 128 + 64 + 16, bits for nsd5, nsd7 and nsd8.
                GroupConcreteConeFailureLoop(ref ftccfg578, ref ftsfg578, nsdg578, 208);
            }
            ftccfg467 = 0;
            ftsfg467 = 0;
            if (nsdg467 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd4 + nsd6 - nsd7)) / nsdg467;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd6 + nsd7 - nsd4)) / nsdg467;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p + s2;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref ftccfg467, ref ftsfg467, nsdg467, 104);
            }
            ftccfg12467 = 0;
            ftsfg12467 = 0;
            if (nsdg12467 > 0.0)
            {
                sd1 = s1;
                // Direction 1 weighs nsd1, nsd4 and nsd6 against nsd2 and nsd7. Direction 2 leaves
                // nsd4 out and uses s2 rather than 0.5 * s2. With all five loads at 10, nsdg12467
                // = 50 and s1 = s2 = 100, en1 = 0.5 * 100 * 10 / 50 = 10 and en2 = 100 * 0 / 50 =
                // 0.
                en1 = 0.5 * s1 * (Math.Abs(nsd1 + nsd4 + nsd6 - nsd2 - nsd7)) / nsdg12467;
                sd2 = 2 * s2;
                en2 = s2 * (Math.Abs(nsd1 + nsd2 - nsd6 - nsd7)) / nsdg12467;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                // 107 = 64 + 32 + 8 + 2 + 1, bits for nsd1, nsd2, nsd4, nsd6 and nsd7.
                GroupConcreteConeFailureLoop(ref ftccfg12467, ref ftsfg12467, nsdg12467, 107);
            }
            ftccfg23578 = 0;
            ftsfg23578 = 0;
            if (nsdg23578 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd3 + nsd5 + nsd8 - nsd2 - nsd7)) / nsdg23578;
                sd2 = 2 * s2;
                en2 = s2 * (Math.Abs(nsd2 + nsd3 - nsd7 - nsd8)) / nsdg23578;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref ftccfg23578, ref ftsfg23578, nsdg23578, 214);
            }
            ftccfg12345 = 0;
            ftsfg12345 = 0;
            if (nsdg12345 > 0.0)
            {
                sd1 = 2 * s1;
                // Direction 1 spans 2 * s1 and leaves nsd2 out. Direction 2 sets nsd1, nsd2 and
                // nsd3 against nsd4 and nsd5 at half weight.
                en1 = s1 * (Math.Abs(nsd1 + nsd4 - nsd3 - nsd5)) / nsdg12345;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd1 + nsd2 + nsd3 - nsd4 - nsd5)) / nsdg12345;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + s2;
                // 31 sets bits 0 to 4, for nsd1 through nsd5.
                GroupConcreteConeFailureLoop(ref ftccfg12345, ref ftsfg12345, nsdg12345, 31);
            }
            ftccfg45678 = 0;
            ftsfg45678 = 0;
            if (nsdg45678 > 0.0)
            {
                sd1 = 2 * s1;
                en1 = s1 * (Math.Abs(nsd4 + nsd6 - nsd5 - nsd8)) / nsdg45678;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd6 + nsd7 + nsd8 - nsd4 - nsd5)) / nsdg45678;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p + s2;
                cd2n = c2n;
                // 248 = 128 + 64 + 32 + 16 + 8, bits for nsd4 through nsd8.
                GroupConcreteConeFailureLoop(ref ftccfg45678, ref ftsfg45678, nsdg45678, 248);
            }
            ftccfgall = 0;
            ftsfgall = 0;
            if (nsdgall > 0.0)
            {
                sd1 = 2 * s1;
                // For all members, both spacings are the full 2 * s and no edge distance is
                // enlarged. Each eccentricity sets three loads against three others, leaving nsd2
                // and nsd7 out of en1 and nsd4 and nsd5 out of en2.
                en1 = s1 * (Math.Abs(nsd1 + nsd4 + nsd6 - nsd3 - nsd5 - nsd8)) / nsdgall;
                sd2 = 2 * s2;
                en2 = s2 * (Math.Abs(nsd6 + nsd7 + nsd8 - nsd1 - nsd2 - nsd3)) / nsdgall;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                // 8191 = 2^13 - 1 sets bits 0 through 12, and the G method passes the same code
                // for its all-member call.
                GroupConcreteConeFailureLoop(ref ftccfgall, ref ftsfgall, nsdgall, 8191);
            }

        }

        /// <summary>
        /// Uses the same block pattern and shared geometry fields as the F method, with loads nsd1
        /// to nsd9 and results in gtccfg and gtsfg. It reads some of the same group load fields,
        /// such as nsdg12, nsdg123 and nsdgall. For nsdg78 the extra s1 goes to cd1p here but to
        /// cd1n in the F method, so the two results for that name can differ.
        /// </summary>
        public void GroupConcreteConeFailureGroupG()
        {
            // Reset before the guard so that a non-positive group load leaves 0 rather than an
            // earlier result.
            gtccfg12 = 0;
            gtsfg12 = 0;
            if (nsdg12 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd1 - nsd2)) / nsdg12;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + 2 * s2;
                GroupConcreteConeFailureLoop(ref gtccfg12, ref gtsfg12, nsdg12, 3);
            }
            gtccfg23 = 0;
            gtsfg23 = 0;
            if (nsdg23 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd2 - nsd3)) / nsdg23;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p;
                cd2n = c2n + 2 * s2;
                GroupConcreteConeFailureLoop(ref gtccfg23, ref gtsfg23, nsdg23, 6);
            }
            gtccfg36 = 0;
            gtsfg36 = 0;
            if (nsdg36 > 0.0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd3 - nsd6)) / nsdg36;
                cd1p = c1p;
                cd1n = c1n + 2 * s1;
                cd2p = c2p;
                cd2n = c2n + s2;
                // 36 = 32 + 4, bits for nsd3 and nsd6.
                GroupConcreteConeFailureLoop(ref gtccfg36, ref gtsfg36, nsdg36, 36);
            }
            gtccfg69 = 0;
            gtsfg69 = 0;
            if (nsdg69 > 0.0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd6 - nsd9)) / nsdg69;
                cd1p = c1p;
                cd1n = c1n + 2 * s1;
                cd2p = c2p + s2;
                cd2n = c2n;
                // 288 = 256 + 32, bits 5 and 8, for nsd6 and nsd9. Bit 8 is reached only through
                // nsd9, which only this method uses.
                GroupConcreteConeFailureLoop(ref gtccfg69, ref gtsfg69, nsdg69, 288);
            }
            gtccfg89 = 0;
            gtsfg89 = 0;
            if (nsdg89 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd8 - nsd9)) / nsdg89;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p + 2 * s2;
                cd2n = c2n;
                // 384 = 256 + 128, bits for nsd8 and nsd9.
                GroupConcreteConeFailureLoop(ref gtccfg89, ref gtsfg89, nsdg89, 384);
            }
            gtccfg78 = 0;
            gtsfg78 = 0;
            if (nsdg78 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd7 - nsd8)) / nsdg78;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p + 2 * s2;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref gtccfg78, ref gtsfg78, nsdg78, 192);
            }
            gtccfg47 = 0;
            gtsfg47 = 0;
            if (nsdg47 > 0.0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd4 - nsd7)) / nsdg47;
                cd1p = c1p + 2 * s1;
                cd1n = c1n;
                cd2p = c2p + s2;
                cd2n = c2n;
                // 72 = 64 + 8, bits for nsd4 and nsd7.
                GroupConcreteConeFailureLoop(ref gtccfg47, ref gtsfg47, nsdg47, 72);
            }
            gtccfg14 = 0;
            gtsfg14 = 0;
            if (nsdg14 > 0.0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd1 - nsd4)) / nsdg14;
                cd1p = c1p + 2 * s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + s2;
                GroupConcreteConeFailureLoop(ref gtccfg14, ref gtsfg14, nsdg14, 9);
            }
            gtccfg123 = 0;
            gtsfg123 = 0;
            if (nsdg123 > 0.0)
            {
                sd1 = 2 * s1;
                en1 = s1 * (Math.Abs(nsd1 - nsd3)) / nsdg123;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + 2 * s2;
                GroupConcreteConeFailureLoop(ref gtccfg123, ref gtsfg123, nsdg123, 7);
            }
            gtccfg369 = 0;
            gtsfg369 = 0;
            if (nsdg369 > 0.0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = 2 * s2;
                // Three members in direction 2 take spacing 2 * s2, and only nsd3 is compared with
                // nsd9, with factor s2. nsd6 does not enter.
                en2 = s2 * (Math.Abs(nsd3 - nsd9)) / nsdg369;
                cd1p = c1p;
                cd1n = c1n + 2 * s1;
                cd2p = c2p;
                cd2n = c2n;
                // 292 = 256 + 32 + 4, bits for nsd3, nsd6 and nsd9.
                GroupConcreteConeFailureLoop(ref gtccfg369, ref gtsfg369, nsdg369, 292);
            }
            gtccfg789 = 0;
            gtsfg789 = 0;
            if (nsdg789 > 0.0)
            {
                sd1 = 2 * s1;
                en1 = s1 * (Math.Abs(nsd7 - nsd9)) / nsdg789;
                sd2 = 0;
                en2 = 0;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p + 2 * s2;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref gtccfg789, ref gtsfg789, nsdg789, 448);
            }
            gtccfg147 = 0;
            gtsfg147 = 0;
            if (nsdg147 > 0.0)
            {
                sd1 = 0;
                en1 = 0;
                sd2 = 2 * s2;
                en2 = s2 * (Math.Abs(nsd1 - nsd7)) / nsdg147;
                cd1p = c1p + 2 * s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref gtccfg147, ref gtsfg147, nsdg147, 73);
            }
            gtccfg124 = 0;
            gtsfg124 = 0;
            if (nsdg124 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd1 + nsd4 - nsd2)) / nsdg124;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd1 + nsd2 - nsd4)) / nsdg124;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + s2;
                GroupConcreteConeFailureLoop(ref gtccfg124, ref gtsfg124, nsdg124, 11);
            }
            gtccfg236 = 0;
            gtsfg236 = 0;
            if (nsdg236 > 0.0)
            {
                sd1 = s1;
                // Direction 1 sets nsd3 + nsd6 against nsd2, and direction 2 sets nsd2 + nsd3
                // against nsd6. For nsd2 = 5, nsd3 = 10, nsd6 = 5, nsdg236 = 20 and s1 = 100, en1
                // = 0.5 * 100 * 10 / 20 = 25.
                en1 = 0.5 * s1 * (Math.Abs(nsd3 + nsd6 - nsd2)) / nsdg236;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd2 + nsd3 - nsd6)) / nsdg236;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p;
                cd2n = c2n + s2;
                GroupConcreteConeFailureLoop(ref gtccfg236, ref gtsfg236, nsdg236, 38);
            }
            gtccfg689 = 0;
            gtsfg689 = 0;
            if (nsdg689 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd6 + nsd9 - nsd8)) / nsdg689;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd8 + nsd9 - nsd6)) / nsdg689;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p + s2;
                cd2n = c2n;
                // 416 = 256 + 128 + 32, bits for nsd6, nsd8 and nsd9.
                GroupConcreteConeFailureLoop(ref gtccfg689, ref gtsfg689, nsdg689, 416);
            }

            gtccfg478 = 0;
            gtsfg478 = 0;
            if (nsdg478 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd4 + nsd7 - nsd8)) / nsdg478;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd7 + nsd8 - nsd4)) / nsdg478;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p + s2;
                cd2n = c2n;
                GroupConcreteConeFailureLoop(ref gtccfg478, ref gtsfg478, nsdg478, 200);
            }
            gtccfg124578 = 0;
            gtsfg124578 = 0;
            if (nsdg124578 > 0.0)
            {
                sd1 = s1;
                // Direction 1 weighs nsd1, nsd4 and nsd7 against nsd2, nsd5 and nsd8. Direction 2
                // weighs nsd1 and nsd2 against nsd7 and nsd8, leaving nsd4 and nsd5 out, at the
                // full factor s2 because sd2 is 2 * s2.
                en1 = 0.5 * s1 * (Math.Abs(nsd1 + nsd4 + nsd7 - nsd2 - nsd5 - nsd8)) / nsdg124578;
                sd2 = 2 * s2;
                en2 = s2 * (Math.Abs(nsd1 + nsd2 - nsd7 - nsd8)) / nsdg124578;
                cd1p = c1p + s1;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                // 219 = 128 + 64 + 16 + 8 + 2 + 1, bits for nsd1, nsd2, nsd4, nsd5, nsd7 and nsd8.
                GroupConcreteConeFailureLoop(ref gtccfg124578, ref gtsfg124578, nsdg124578, 219);
            }
            gtccfg235689 = 0;
            gtsfg235689 = 0;
            if (nsdg235689 > 0.0)
            {
                sd1 = s1;
                en1 = 0.5 * s1 * (Math.Abs(nsd2 + nsd5 + nsd8 - nsd3 - nsd6 - nsd9)) / nsdg235689;
                sd2 = 2 * s2;
                en2 = s2 * (Math.Abs(nsd2 + nsd3 - nsd8 - nsd9)) / nsdg235689;
                cd1p = c1p;
                cd1n = c1n + s1;
                cd2p = c2p;
                cd2n = c2n;
                // 438 = 256 + 128 + 32 + 16 + 4 + 2, bits for nsd2, nsd3, nsd5, nsd6, nsd8 and
                // nsd9.
                GroupConcreteConeFailureLoop(ref gtccfg235689, ref gtsfg235689, nsdg235689, 438);
            }
            gtccfg123456 = 0;
            gtsfg123456 = 0;
            if (nsdg123456 > 0.0)
            {
                sd1 = 2 * s1;
                en1 = s1 * (Math.Abs(nsd1 + nsd4 - nsd3 - nsd6)) / nsdg123456;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd1 + nsd2 + nsd3 - nsd4 - nsd5 - nsd6)) / nsdg123456;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n + s2;
                // 63 sets bits 0 to 5, for nsd1 through nsd6.
                GroupConcreteConeFailureLoop(ref gtccfg123456, ref gtsfg123456, nsdg123456, 63);
            }
            gtccfg456789 = 0;
            gtsfg456789 = 0;
            if (nsdg456789 > 0.0)
            {
                sd1 = 2 * s1;
                en1 = s1 * (Math.Abs(nsd4 + nsd7 - nsd6 - nsd9)) / nsdg456789;
                sd2 = s2;
                en2 = 0.5 * s2 * (Math.Abs(nsd7 + nsd8 + nsd9 - nsd4 - nsd5 - nsd6)) / nsdg456789;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p + s2;
                cd2n = c2n;
                // 504 = 256 + 128 + 64 + 32 + 16 + 8, bits for nsd4 through nsd9.
                GroupConcreteConeFailureLoop(ref gtccfg456789, ref gtsfg456789, nsdg456789, 504);
            }
            gtccfgall = 0;
            gtsfgall = 0;
            if (nsdgall > 0.0)
            {
                sd1 = 2 * s1;
                // For all nine members, both spacings are 2 * s and no edge distance is enlarged.
                // nsd2, nsd5 and nsd8 stay out of en1, and nsd4, nsd5 and nsd6 stay out of en2, so
                // nsd5 enters neither eccentricity.
                en1 = s1 * (Math.Abs(nsd1 + nsd4 + nsd7 - nsd3 - nsd6 - nsd9)) / nsdgall;
                sd2 = 2 * s2;
                en2 = s2 * (Math.Abs(nsd7 + nsd8 + nsd9 - nsd1 - nsd2 - nsd3)) / nsdgall;
                cd1p = c1p;
                cd1n = c1n;
                cd2p = c2p;
                cd2n = c2n;
                // Same 8191 code as the F method's all-member call.
                GroupConcreteConeFailureLoop(ref gtccfgall, ref gtsfgall, nsdgall, 8191);
            }
        }
    }
}
