/*
 * Computes characteristic resistances and utilization ratios for anchors in concrete, then
 * combines them into a pass/fail verdict. The failure modes covered are steel, pullout, concrete
 * cone and pryout. Every method reads and writes fields of the partial Base class instead of
 * passing values, so call order matters. TensionFailureModeVerificationSteelFailure must fill atsf
 * and tsfa before the lever-arm shear check divides by (1 − tsfa), and CombinedConcreteConeFailure
 * must run before nrkpb is compared in the pryout check. EvaluateAnchor picks method A, B or C
 * from groupoption and group, and the group letter decides which of up to nine anchor positions
 * each check fills.
 */
using TORNEVAN.Data;
using Double = TORNEVAN.Calculate.Double;
using Math = System.Math;
using System;

namespace TORNEVAN.Calculate
{
    /// <summary>
    /// Is the base class which stores general variables and constraints
    /// </summary>
    public partial class Base
    {
        /// <summary>
        /// Builds the cone resistance nrkc from n0rkc, scaled by the projected-area ratio acn/a0cn
        /// and by the edge, reinforcement and eccentricity factors. Every intermediate is stored
        /// both in fields and in the returned object. Each of the edge distances cd1p, cd1n, cd2p
        /// and cd2n counts as a near edge when it is not beyond ccrn.
        /// </summary>
        public ConcreteConeFailureValues ConcreteConeFailure()
        {
            //TORNEVAN function for concret cone failure for single anchor and single anchor in a group calculation

            ConcreteConeFailureValues returnValues = new ConcreteConeFailureValues();

            // Diviation 5 hands the whole calculation to the bonded variant, so none of the fields
            // below are updated on that path.
            if (Diviation == 5)
            {
                return BondedConeFailure();
            }

            // Each edge flag is 1 when that edge distance is at most ccrn, and the distance is
            // then kept for cmax; a farther edge contributes 0 to both.
            d1p = 0.0;
            cmax1p = 0.0;
            if (cd1p <= ccrn)
            {
                d1p = 1.0;
                cmax1p = cd1p;
            }
            d1n = 0.0;
            cmax1n = 0.0;
            if (cd1n <= ccrn)
            {
                d1n = 1.0;
                cmax1n = cd1n;
            }
            d2p = 0.0;
            cmax2p = 0.0;
            if (cd2p <= ccrn)
            {
                d2p = 1.0;
                cmax2p = cd2p;
            }
            d2n = 0.0;
            cmax2n = 0.0;
            if (cd2n <= ccrn)
            {
                d2n = 1.0;
                cmax2n = cd2n;
            }

            // dc counts the near edges (0 to 4) and cmax is the largest near-edge distance.
            // Example: cd1p = 100, cd1n = 80, cd2p = 120, cd2n = 400 with ccrn = 180 gives dc = 3
            // and cmax = 120.
            dc = d1p + d1n + d2p + d2n;
            cmax = Double.SetMax(new[] { cmax1n, cmax2n, cmax2p, cmax1p });

            // The unreduced depth, spacing and edge distance are the defaults; they change only
            // when more than two edges are near.
            hdeff = heff;
            sdcrn = scrn;
            cdcrn = ccrn;
            if (dc > 2.0)
            {
                //Reduction of effective anchor depth for anchors close to more than two edges
                hdeff = cmax * heff / ccrn;
                // Spacing scales with the reduced depth, and the edge distance is half of it.
                // Continuing the example with heff = 150 and scrn = 450: hdeff = 120 × 150 / 180 =
                // 100, sdcrn = 100/150 × 450 = 300, cdcrn = 150.
                sdcrn = hdeff / heff * scrn;
                cdcrn = 0.5 * sdcrn;
            }

            // The factor is 10.1, or 7.2 for cracked concrete. n0rkc grows with the square root of
            // fckcube and with hdeff to the power 1.5, so a reduced hdeff lowers it sharply.
            double kcRk = 10.1;
            if (Input.Concrete.Cracked)
            {
                kcRk = 7.2;
            }
            n0rkc = kcRk * Math.Pow(fckcube, 0.5) * Math.Pow(hdeff, 1.5);

            // With Diviation 2, the fixed value 25.0 replaces fckcube and the result is also
            // multiplied by psic.
            if (Diviation == 2.0)
                //Product Augmentation
                n0rkc = kcRk * Math.Pow(25.0, 0.5) * Math.Pow(hdeff, 1.5) *
                        psic;

            // Intermediates are copied into the result as decimal at each stage, so after an early
            // return the object holds only the values set up to that point.
            returnValues.n0rkc = (decimal)n0rkc;

            // The spacings used for the cut-off are capped: sdd1 is the smaller of sd1 and s1, and
            // sdd2 the smaller of sd2 and s2.
            sdd1 = sd1;
            sdd2 = sd2;
            if (sd1 > s1)
            {
                sdd1 = s1;
            }

            if (sd2 > s2)
            {
                sdd2 = s2;
            }

            // When either capped spacing exceeds the critical spacing, the method stops with the
            // sentinel 10000000 as nrkc. The a0cn, acn and psi entries of the returned object then
            // stay at their defaults.
            if (sdd1 > sdcrn || sdd2 > sdcrn)
            {
                //no cone breakout failure
                nrkc = 10000000.0;
                returnValues.nrkc = (decimal)nrkc;
                return returnValues;
            }

            // The reference area is the square of the critical spacing, i.e. one anchor's full
            // footprint.
            a0cn = Math.Pow(sdcrn, 2);
            returnValues.a0cn = (decimal)a0cn;

            // Each side of the projected area reaches half the critical spacing unless the edge is
            // closer; the edge distance then limits that side.
            acn1p = 0.5 * sdcrn;
            if (cd1p < 0.5 * sdcrn)
            {
                acn1p = cd1p;
            }

            acn1n = 0.5 * sdcrn;
            if (cd1n < 0.5 * sdcrn)
            {
                acn1n = cd1n;
            }

            acn2p = 0.5 * sdcrn;
            if (cd2p < 0.5 * sdcrn)
            {
                acn2p = cd2p;
            }

            acn2n = 0.5 * sdcrn;
            if (cd2n < 0.5 * sdcrn)
            {
                acn2n = cd2n;
            }

            // Area is the width across direction 1 times the width across direction 2, each
            // including the outer spacing. Example: sdcrn = 300, cd1p = 100, other edges far, sd1
            // = 200, sd2 = 0 gives (150 + 200 + 100) × (150 + 0 + 150) = 135000, against a0cn =
            // 90000.
            acn = (acn1n + sd1 + acn1p) * (acn2n + sd2 + acn2p);

            // Groups h, i and l get the extra multiplier alphag on the area; every other group
            // uses the rectangle as computed.
            if (group == "h" | group == "i" | group == "l")
            {
                acn = acn * alphag;
            }

            returnValues.acn = (decimal)acn;

            // minc ends as the smallest of the four edge distances, including edges beyond ccrn.
            minc = cd1p;
            if (cd1n < minc)
            {
                minc = cd1n;
            }

            if (cd2p < minc)
            {
                minc = cd2p;
            }

            if (cd2n < minc)
            {
                minc = cd2n;
            }

            // The edge factor is 1 when the closest edge is at least cdcrn away; otherwise it
            // falls linearly toward 0.7 at zero distance. Example: minc = 60, cdcrn = 150 gives
            // 0.7 + 0.3 × 0.4 = 0.82.
            psisn = 1.0;
            if (minc < cdcrn)
            {
                psisn = 0.7 + 0.3 * minc / cdcrn;
            }

            returnValues.psisn = (decimal)psisn;

            // The factor stays 1 when distre is at least 150, or at least 100 with dre at most 10.
            // Otherwise an heff below 100 lowers it; for example heff = 80 gives 0.5 + 80/200 =
            // 0.9.
            psiren = 1.0;
            if (distre >= 150.0 || (dre <= 10.0 && distre >= 100.0))
            {
                psiren = 1.0;
            }
            else
            {
                psiren = 1.0;
                if (heff < 100.0)
                {
                    psiren = 0.5 + heff / 200.0;
                }
            }

            returnValues.psiren = (decimal)psiren;

            // Each eccentricity factor is 1 / (1 + 2e / sdcrn), and the two directions multiply.
            // With en1 = 30 and sdcrn = 300 it is 1/1.2 ≈ 0.833; zero eccentricity gives 1.
            psiecn1 = 1.0 / (1.0 + 2.0 * (en1 / sdcrn));
            //shift/move of tension load
            psiecn2 = 1.0 / (1.0 + 2.0 * (en2 / sdcrn));
            //shift/move of tension load
            psiecn = psiecn1 * psiecn2;
            returnValues.psiecn = (decimal)psiecn;

            // This method always uses 1 for this factor.
            psiucrn = 1.0;
            returnValues.psiucrn = (decimal)psiucrn;

            // The final resistance is n0rkc times the area ratio acn/a0cn times all the psi
            // factors.
            nrkc = n0rkc * acn * psisn * psiren * psiecn * psiucrn / a0cn;
            returnValues.nrkc = (decimal)nrkc;

            return returnValues;
        }

        /// <summary>
        /// Variant of the cone calculation with a combined basic resistance. The critical spacing
        /// comes from d and tRkucr instead of scrn, and the basic value is PI · d · hdeff · tRk ·
        /// psic. A group factor built from AnchorsInGroup can raise the result. The outcome goes to
        /// the field nrkpb and into the returned object.
        /// </summary>
        public ConcreteConeFailureValues CombinedConcreteConeFailure()
        {
            //TORNEVAN function for pullout and concrete cone failure for single anchor and single anchor in a group calculation

            ConcreteConeFailureValues returnValues = new ConcreteConeFailureValues();

            d1p = 0.0;
            cmax1p = 0.0;
            if (cd1p <= ccrn)
            {
                d1p = 1.0;
                cmax1p = cd1p;
            }
            d1n = 0.0;
            cmax1n = 0.0;
            if (cd1n <= ccrn)
            {
                d1n = 1.0;
                cmax1n = cd1n;
            }
            d2p = 0.0;
            cmax2p = 0.0;
            if (cd2p <= ccrn)
            {
                d2p = 1.0;
                cmax2p = cd2p;
            }
            d2n = 0.0;
            cmax2n = 0.0;
            if (cd2n <= ccrn)
            {
                d2n = 1.0;
                cmax2n = cd2n;
            }
            dc = d1p + d1n + d2p + d2n;
            cmax = Double.SetMax(new[] { cmax1n, cmax2n, cmax2p, cmax1p });
            // The critical spacing is 20·d·sqrt(tRkucr / 7.5), capped at 3·hefcalc. Example: d =
            // 12, tRkucr = 7.5 gives 240, which stays unchanged when hefcalc is at least 80.
            var scrCNperUKTP = 20.0 * d * Math.Pow(tRkucr / 7.5, 0.5);
            if (scrCNperUKTP > 3 * hefcalc)
                scrCNperUKTP = 3 * hefcalc;
            // The defaults come from hefcalc and the spacing above, with cdcrn at half of it. The
            // near-edge reduction for dc > 2 here divides by cdcrn rather than ccrn.
            hdeff = hefcalc;
            sdcrn = scrCNperUKTP;
            cdcrn = scrCNperUKTP / 2.0;
            if (dc > 2.0)
            {
                //Reduction of effective anchor depth for anchors close to more than two edges
                hdeff = cmax * hefcalc / cdcrn;
                sdcrn = hdeff / hefcalc * scrCNperUKTP;
                cdcrn = 0.5 * sdcrn;
            }

            // kuncr (3.2, or 2.3 when cracked) does not enter n0rkp; it is used only in the group
            // factor beta below.
            double kuncr = 3.2;
            if (Input.Concrete.Cracked)
            {
                kuncr = 2.3;
            }
            n0rkp = PI * d * hdeff * tRk * psic;

            // The combined basic value is stored under the n0rkc entry of the returned object, so
            // callers read it under the cone field names.
            returnValues.n0rkc = (decimal)n0rkp;

            sdd1 = sd1;
            sdd2 = sd2;
            if (sd1 > s1)
            {
                sdd1 = s1;
            }

            if (sd2 > s2)
            {
                sdd2 = s2;
            }

            // Same spacing cut-off as the cone method: the sentinel 10000000 goes into nrkpb and
            // into the returned nrkc.
            if (sdd1 > sdcrn || sdd2 > sdcrn)
            {
                nrkpb = 10000000.0;
                returnValues.nrkc = (decimal)nrkpb;
                return returnValues;
            }

            // The area terms follow ConcreteConeFailure but use the critical spacing derived
            // above.
            var A0cNperUKTP = Math.Pow(sdcrn, 2);
            returnValues.a0cn = (decimal)A0cNperUKTP;

            acn1p = 0.5 * sdcrn;
            if (cd1p < 0.5 * sdcrn)
            {
                acn1p = cd1p;
            }

            acn1n = 0.5 * sdcrn;
            if (cd1n < 0.5 * sdcrn)
            {
                acn1n = cd1n;
            }

            acn2p = 0.5 * sdcrn;
            if (cd2p < 0.5 * sdcrn)
            {
                acn2p = cd2p;
            }

            acn2n = 0.5 * sdcrn;
            if (cd2n < 0.5 * sdcrn)
            {
                acn2n = cd2n;
            }

            acn = (acn1n + sd1 + acn1p) * (acn2n + sd2 + acn2p);
            if (group == "h" | group == "i" | group == "l")
            {
                acn = acn * alphag;
            }

            returnValues.acn = (decimal)acn;

            minc = cd1p;
            if (cd1n < minc)
            {
                minc = cd1n;
            }

            if (cd2p < minc)
            {
                minc = cd2p;
            }

            if (cd2n < minc)
            {
                minc = cd2n;
            }

            psisn = 1.0;
            if (minc < cdcrn)
            {
                psisn = 0.7 + 0.3 * minc / cdcrn;
            }

            // Here the depth test for the reinforcement factor uses the possibly reduced hdeff.
            psiren = 1.0;
            if (distre >= 150.0 || (dre <= 10.0 && distre >= 100.0))
            {
                psiren = 1.0;
            }
            else
            {
                psiren = 1.0;
                if (hdeff < 100.0)
                {
                    psiren = 0.5 + hdeff / 200.0;
                }
            }

            returnValues.psisn = (decimal) psisn;
            returnValues.psiren = (decimal) psiren;
            psiecn1 = 1.0 / (1.0 + 2.0 * (en1 / sdcrn));
            //shift/move of tension load
            psiecn2 = 1.0 / (1.0 + 2.0 * (en2 / sdcrn));
            //shift/move of tension load
            psiecn = psiecn1 * psiecn2;

            returnValues.psiecn = (decimal) psiecn;

            // The returned psiucrn is fixed at 1; the group factor computed below is kept in the
            // field psignp instead.
            returnValues.psiucrn = 1;

            // Starts at 0 so that group a, which skips the beta calculation, ends at 1 after the
            // lower clamp.
            double psiucrNPerUKTP = 0.0;
            //Factor for influence of concrete cone for groups
            double smittelwertNPerUKTP = (s1 + s2) / 2.0;
            // The mean spacing is the average of s1 and s2, except for groups b and d, which use
            // s1 alone.
            if (group == "b" | group == "d")
            {
                smittelwertNPerUKTP = s1;
            }

            // beta = sqrt(n) − (sqrt(n) − 1)·X^1.5, where n comes from AnchorsInGroup and X =
            // d·tRk / (kuncr·sqrt(hdeff·fckcube)); beta is floored at 1. The factor then falls
            // from beta toward 1 as the mean spacing approaches sdcrn. Example: n = 4 and X^1.5 =
            // 0.5 give beta = 1.5; a mean spacing / sdcrn of 0.25 gives 1.5 − 0.5 × 0.5 = 1.25.
            if (group != "a")
            {
                double beta = Math.Pow(AnchorsInGroup(), 0.5) -
                                  (Math.Pow(AnchorsInGroup(), 0.5) - 1.0) *
                                  Math.Pow(d * tRk / (kuncr * Math.Pow(hdeff * fckcube, 0.5)), 1.5);
                if (beta < 1.0)
                {
                    beta = 1.0;
                }

                psiucrNPerUKTP = beta - Math.Pow(smittelwertNPerUKTP / sdcrn, 0.5) * (beta - 1.0);
            }

            // Clamped to at least 1, so the group factor can only raise the resistance.
            if (psiucrNPerUKTP < 1.0)
            {
                psiucrNPerUKTP = 1.0;
            }

            psignp = psiucrNPerUKTP;
            nrkpb = n0rkp * acn * psisn * psiren * psiecn * psiucrNPerUKTP / A0cNperUKTP;
            returnValues.nrkc = (decimal) nrkpb;

            return returnValues;
        }


        /// <summary>
        /// Per-anchor tension steel utilization is the design load times gammanrks over nrks,
        /// scaled by 1/1000. Group a fills atsf from the group load ngsd; other groups fill tsfa1
        /// plus whichever of tsfa2 to tsfa9 their layout includes. Fields for anchors a group does
        /// not include keep their earlier values.
        /// </summary>
        public void TensionFailureModeVerificationSteelFailure()
        {
            //Calculation of stress at tension failure mode
            if (group == "a")
            {
                atsf = ngsd * gammanrks / (1000.0 * nrks);
            }
            else
            {
                tsfa1 = nsd1 * gammanrks * 0.001 / nrks;
            }

            // Anchor 2 exists in groups b, c, h, i and l; the following blocks list the groups
            // that include anchors 3 to 9.
            if (group == "b" || group == "c" || group == "h" || group == "i" || group == "l")
            {
                tsfa2 = nsd2 * gammanrks * 0.001 / nrks;
            }

            if (group == "c" || group == "d" || group == "e" || group == "f" || group == "g" || group == "h" || group == "i" || group == "l")
            {
                tsfa3 = nsd3 * gammanrks * 0.001 / nrks;
            }

            if (group == "c" || group == "e" || group == "h" || group == "i")
            {
                tsfa4 = nsd4 * gammanrks * 0.001 / nrks;
            }

            if (group == "h" || group == "i")
            {
                tsfa5 = nsd5 * gammanrks * 0.001 / nrks;
            }

            if (group == "e" || group == "f" || group == "h" || group == "i")
            {
                tsfa6 = nsd6 * gammanrks * 0.001 / nrks;
            }

            if (group == "g")
            {
                tsfa7 = nsd7 * gammanrks * 0.001 / nrks;
            }

            if (group == "f")
            {
                tsfa8 = nsd8 * gammanrks * 0.001 / nrks;
            }

            if (group == "g")
            {
                tsfa9 = nsd9 * gammanrks * 0.001 / nrks;
            }
        }

        /// <summary>
        /// Pullout utilization mirrors the steel check but divides by the pullout resistance times
        /// psic. It uses ncrkp for cracked concrete and nrkp otherwise, and stores atpof for group
        /// a and tpof1 to tpof9 for the others.
        /// </summary>
        public void TensionFailureModeVerificationPulloutFailure()
        {
            //Calculation of stress at tension failure mode
            double nrrkp = nrkp;
            if (Input.Concrete.Cracked)
            {
                nrrkp = ncrkp;
            }

            if (group == "a")
            {
                // Example: ngsd = 10000, gammanrkp = 1.5, nrrkp = 25, psic = 1.2 gives 15000 /
                // 30000 = 0.5.
                atpof = ngsd * gammanrkp / (1000.0 * nrrkp * psic);
            }
            else
            {
                tpof1 = nsd1 * gammanrkp * 0.001 / (nrrkp * psic);
            }

            if (group == "b" || group == "c" || group == "h" || group == "i" || group == "l")
            {
                tpof2 = nsd2 * gammanrkp * 0.001 / (nrrkp * psic);
            }

            if (group == "c" || group == "d" || group == "e" || group == "f" || group == "g" || group == "h" || group == "i" || group == "l")
            {
                tpof3 = nsd3 * gammanrkp * 0.001 / (nrrkp * psic);
            }

            if (group == "c" || group == "e" || group == "h" || group == "i")
            {
                tpof4 = nsd4 * gammanrkp * 0.001 / (nrrkp * psic);
            }

            if (group == "h" || group == "i")
            {
                tpof5 = nsd5 * gammanrkp * 0.001 / (nrrkp * psic);
            }

            if (group == "e" || group == "f" || group == "h" || group == "i")
            {
                tpof6 = nsd6 * gammanrkp * 0.001 / (nrrkp * psic);
            }

            if (group == "g")
            {
                tpof7 = nsd7 * gammanrkp * 0.001 / (nrrkp * psic);
            }

            if (group == "f")
            {
                tpof8 = nsd8 * gammanrkp * 0.001 / (nrrkp * psic);
            }

            if (group == "g")
            {
                tpof9 = nsd9 * gammanrkp * 0.001 / (nrrkp * psic);
            }
        }

        /// <summary>
        /// Shear steel utilization is each vsdaN times gammavrks over vrks, scaled by 0.001.
        /// Anchors 1 to 4 are computed for every group and the higher anchors only for the groups
        /// listed. Group a also gets assf from the group shear vgsd, without the 0.001 factor.
        /// </summary>
        public void ShearFailureModeVerificationSteelFailure()
        {
            //Calculation of stress at shear failure mode
            if (group == "a")
            {
                assf = vgsd * gammavrks / vrks;
            }

            ssf1 = vsda1 * gammavrks * 0.001 / vrks;
            ssf2 = vsda2 * gammavrks * 0.001 / vrks;
            ssf3 = vsda3 * gammavrks * 0.001 / vrks;
            ssf4 = vsda4 * gammavrks * 0.001 / vrks;
            if (group == "h" || group == "i")
            {
                ssf5 = vsda5 * gammavrks * 0.001 / vrks;
            }

            if (group == "e" || group == "f" || group == "h" || group == "i")
            {
                ssf6 = vsda6 * gammavrks * 0.001 / vrks;
            }

            if (group == "f")
            {
                ssf8 = vsda8 * gammavrks * 0.001 / vrks;
            }

            if (group == "g")
            {
                ssf7 = vsda7 * gammavrks * 0.001 / vrks;
                ssf9 = vsda9 * gammavrks * 0.001 / vrks;
            }
        }

        /// <summary>
        /// When e1 &gt; 0, the capacity esta is m0rks times alpham, reduced by the anchor's tension
        /// share (1 − tsfa) and divided by the lever arm e1 + a3. Each utilization is then
        /// vsdaN·gammam0rks·0.001/esta. This needs atsf and tsfa from
        /// TensionFailureModeVerificationSteelFailure first. The method returns false only when e1
        /// &gt; 0 and m0rks is 0.
        /// </summary>
        public bool ShearFailureModeVerificationSteelFailureLevelArm()
        {
            //Calculation of stress at shear failure mode with lever arm
            if (e1 > 0.0)
            {
                // A zero m0rks would make every esta zero, so the value is marked with -999999 and
                // failure is reported before any division.
                if (m0rks == 0.0)
                {
                    //No value for elasticity
                    m0rks = -999999.0;
                    return false;
                }

                if (group == "a")
                {
                    // For groups a, b and d, alpham is 1, or 2 when a mortar layer is present; the
                    // remaining groups use 2 regardless.
                    alpham = 1.0;
                    if (MortarLayer > 0)
                    {
                        alpham = 2.0;
                    }

                    assfla = vgsd * (e1 + a3) * gammam0rks / (alpham * m0rks * (1.0 - atsf));
                }

                if (group == "d" || group == "b")
                {
                    alpham = 1.0;
                    if (MortarLayer > 0)
                    {
                        alpham = 2.0;
                    }

                    // Example: m0rks = 100, alpham = 1, tsfa1 = 0.4, e1 + a3 = 50 gives esta = 100
                    // × 0.6 / 50 = 1.2, and vsda1 = 600 with gammam0rks = 1.25 gives 0.75 / 1.2 =
                    // 0.625.
                    double esta = alpham * m0rks * (1.0 - tsfa1) / (e1 + a3);
                    ssfla1 = vsda1 * gammam0rks * 0.001 / esta;
                    if (group == "d")
                    {
                        alpham = 1.0;
                        if (MortarLayer > 0)
                        {
                            alpham = 2.0;
                        }

                        esta = alpham * m0rks * (1.0 - tsfa3) / (e1 + a3);
                        ssfla3 = vsda3 * gammam0rks * 0.001 / esta;
                    }

                    if (group == "b")
                    {
                        alpham = 1.0;
                        if (MortarLayer > 0)
                        {
                            alpham = 2.0;
                        }

                        esta = alpham * m0rks * (1.0 - tsfa2) / (e1 + a3);
                        ssfla2 = vsda2 * gammam0rks * 0.001 / esta;
                    }
                }

                // These groups always use alpham = 2. Anchors 1 and 3 are always computed here;
                // each further anchor is computed only for the groups named in its block.
                if (group == "c" || group == "e" || group == "f" || group == "g" || group == "h" || group == "i" || group == "l")
                {
                    alpham = 2.0;
                    double esta = alpham * m0rks * (1.0 - tsfa1) / (e1 + a3);
                    double esta2 = alpham * m0rks * (1.0 - tsfa3) / (e1 + a3);
                    ssfla1 = vsda1 * gammam0rks * 0.001 / esta;
                    ssfla3 = vsda3 * gammam0rks * 0.001 / esta2;
                    if (group == "c" || group == "h" || group == "i" || group == "l")
                    {
                        double esta3 = alpham * m0rks * (1.0 - tsfa2) / (e1 + a3);
                        ssfla2 = vsda2 * gammam0rks * 0.001 / esta3;
                    }

                    if (group == "c" || group == "e" || group == "h" || group == "i")
                    {
                        double esta4 = alpham * m0rks * (1.0 - tsfa4) / (e1 + a3);
                        ssfla4 = vsda4 * gammam0rks * 0.001 / esta4;
                    }

                    if (group == "h" || group == "i")
                    {
                        double esta5 = alpham * m0rks * (1.0 - tsfa5) / (e1 + a3);
                        ssfla5 = vsda5 * gammam0rks * 0.001 / esta5;
                    }

                    if (group == "e" || group == "f" || group == "h" || group == "i")
                    {
                        double esta6 = alpham * m0rks * (1.0 - tsfa6) / (e1 + a3);
                        ssfla6 = vsda6 * gammam0rks * 0.001 / esta6;
                    }

                    if (group == "f")
                    {
                        double esta8 = alpham * m0rks * (1.0 - tsfa8) / (e1 + a3);
                        ssfla8 = vsda8 * gammam0rks * 0.001 / esta8;
                    }

                    if (group == "g")
                    {
                        double esta7 = alpham * m0rks * (1.0 - tsfa7) / (e1 + a3);
                        ssfla7 = vsda7 * gammam0rks * 0.001 / esta7;
                        double esta9 = alpham * m0rks * (1.0 - tsfa9) / (e1 + a3);
                        ssfla9 = vsda9 * gammam0rks * 0.001 / esta9;
                    }
                }
            }
            else
            {
                // Without a lever arm (e1 ≤ 0), every lever-arm utilization is reset to 0 and the
                // method reports success.
                ssfla1 = 0.0;
                ssfla2 = 0.0;
                ssfla3 = 0.0;
                ssfla4 = 0.0;
                ssfla5 = 0.0;
                ssfla6 = 0.0;
                ssfla7 = 0.0;
                ssfla8 = 0.0;
                ssfla9 = 0.0;
                assfla = 0.0;
            }

            return true;
        }

        /// <summary>
        /// Pryout utilization compares the group shear vgsd and each anchor's vsdaN with k times
        /// the matching cone resistance. maxScpf, maxVrkcp and maxScpfid track the anchor with the
        /// highest ratio. The id is 2^(n−1) for anchor n (1, 2, 4, … 256), and ties keep the
        /// earlier anchor.
        /// </summary>
        public void ShearFailureModeVerificationSingleConcretePryoutFailure()
        {
            //Calculation of stress at shear failure mode, concret pryout failure
            if (Diviation == 29)
            {
                // With Diviation 29, the combined value is computed first, and each cone
                // resistance is lowered to the matching pullout value when that is smaller. Only
                // the field nrkpb is read; the returned object is discarded.
                CombinedConcreteConeFailure();
                if (nrkpb < nrkc)
                    nrkc = nrkpb;

                if (local_nrkp1 < nrkc1) nrkc1 = local_nrkp1;
                if (local_nrkp2 < nrkc2) nrkc2 = local_nrkp2;
                if (local_nrkp3 < nrkc3) nrkc3 = local_nrkp3;
                if (local_nrkp4 < nrkc4) nrkc4 = local_nrkp4;
                if (local_nrkp5 < nrkc5) nrkc5 = local_nrkp5;
                if (local_nrkp6 < nrkc6) nrkc6 = local_nrkp6;
                if (local_nrkp7 < nrkc7) nrkc7 = local_nrkp7;
                if (local_nrkp8 < nrkc8) nrkc8 = local_nrkp8;
                if (local_nrkp9 < nrkc9) nrkc9 = local_nrkp9;
            }

            // The group ratio scales vgsd by 1000 while the per-anchor ratios do not. Example:
            // vsda1 = 5, gammavrkcp = 1.5, k = 2, nrkc1 = 15 gives 7.5 / 30 = 0.25.
            ascpf = vgsd * gammavrkcp * 1000.0 / (k * nrkc);
            scpf1 = vsda1 * gammavrkcp / (k * nrkc1);
            // Anchor 1 seeds the maximum; a later anchor replaces it only with a strictly larger
            // ratio.
            maxScpf = scpf1;
            maxVrkcp = k * nrkc1;
            maxScpfid = 1;
            if (group == "b" || group == "c" || group == "h" || group == "i" || group == "l")
            {
                scpf2 = vsda2 * gammavrkcp / (k * nrkc2);
                if (maxScpf < scpf2)
                {
                    maxScpf = scpf2;
                    maxVrkcp = k * nrkc2;
                    maxScpfid = 2;
                }
            }

            if (group == "c" || group == "d" || group == "e" || group == "f" || group == "g" || group == "h" || group == "i" || group == "l")
            {
                scpf3 = vsda3 * gammavrkcp / (k * nrkc3);
                if (maxScpf < scpf3)
                {
                    maxScpf = scpf3;
                    maxVrkcp = k * nrkc3;
                    maxScpfid = 4;
                }
            }

            if (group == "c" || group == "e" || group == "h" || group == "i")
            {
                scpf4 = vsda4 * gammavrkcp / (k * nrkc4);
                if (maxScpf < scpf4)
                {
                    maxScpf = scpf4;
                    maxVrkcp = k * nrkc4;
                    maxScpfid = 8;
                }
            }

            if (group == "h" || group == "i")
            {
                scpf5 = vsda5 * gammavrkcp / (k * nrkc5);
                if (maxScpf < scpf5)
                {
                    maxScpf = scpf5;
                    maxVrkcp = k * nrkc5;
                    maxScpfid = 16;
                }
            }

            if (group == "e" || group == "f" || group == "h" || group == "i")
            {
                scpf6 = vsda6 * gammavrkcp / (k * nrkc6);
                if (maxScpf < scpf6)
                {
                    maxScpf = scpf6;
                    maxVrkcp = k * nrkc6;
                    maxScpfid = 32;
                }
            }

            if (group == "f")
            {
                scpf8 = vsda8 * gammavrkcp / (k * nrkc8);
                if (maxScpf < scpf8)
                {
                    maxScpf = scpf8;
                    maxVrkcp = k * nrkc8;
                    maxScpfid = 128;
                }
            }

            if (group == "g")
            {
                scpf7 = vsda7 * gammavrkcp / (k * nrkc7);
                if (maxScpf < scpf7)
                {
                    maxScpf = scpf7;
                    maxVrkcp = k * nrkc7;
                    maxScpfid = 64;
                }

                scpf9 = vsda9 * gammavrkcp / (k * nrkc9);
                if (maxScpf < scpf9)
                {
                    maxScpf = scpf9;
                    maxVrkcp = k * nrkc9;
                    maxScpfid = 256;
                }
            }
        }

        /// <summary>
        /// Calls ShearLoadEvalLoop per anchor with its two directional shear components, passing
        /// vsdaN and alphaaN by reference so they can be updated. Anchors 1 and 2 are always
        /// evaluated and the exclusions below decide the rest. For example, group b evaluates only
        /// 1 and 2, group l evaluates 1 to 3, group f evaluates 1 to 8 and group g all nine.
        /// </summary>
        public void ShearLoadDistributionAnchorsSingleResultant()
        {
            ShearLoadEvalLoop(ref vsda1, vsd1a1, vsd2a1, ref alphaa1);
            ShearLoadEvalLoop(ref vsda2, vsd1a2, vsd2a2, ref alphaa2);
            if (group != "b")
            {
                ShearLoadEvalLoop(ref vsda3, vsd1a3, vsd2a3, ref alphaa3);
            }

            if (group != "b" && group != "d" && group != "l")
            {
                ShearLoadEvalLoop(ref vsda4, vsd1a4, vsd2a4, ref alphaa4);
            }

            if (group != "b" && group != "c" && group != "l")
            {
                ShearLoadEvalLoop(ref vsda5, vsd1a5, vsd2a5, ref alphaa5);
            }

            if (group != "b" && group != "c" && group != "d" && group != "l")
            {
                ShearLoadEvalLoop(ref vsda6, vsd1a6, vsd2a6, ref alphaa6);
            }

            if (group != "b" && group != "c" && group != "d"
                && group != "e" && group != "h" && group != "i" && group != "l")
            {
                ShearLoadEvalLoop(ref vsda7, vsd1a7, vsd2a7, ref alphaa7);
                ShearLoadEvalLoop(ref vsda8, vsd1a8, vsd2a8, ref alphaa8);
                if (group != "f")
                {
                    ShearLoadEvalLoop(ref vsda9, vsd1a9, vsd2a9, ref alphaa9);
                }
            }
        }

        /// <summary>
        /// The exponent is 2 when both utilizations equal their steel-failure values utensionsf and
        /// ushearsf, otherwise 1.5. The combined value is the smaller of that power sum and
        /// (utension + ushear)/1.2. Example with exponent 1.5: 0.6 and 0.5 give 0.465 + 0.354 =
        /// 0.818 against 1.1/1.2 = 0.917, so ucombined and umax are 0.818 and the check passes.
        /// </summary>
        public bool CombinedUtilizationFactor()
        {
            // Calculation of combined utilization factor ucombined.
            // Combination of tension and shear, where utilization factors uv and uf are given.
            // The maximum utilization factor umax is the maximum of the utilization factors for shear uv
            // for tension uf or ucombined.

            if (utension == utensionsf & ushear == ushearsf)
            {
                ucombined1 = Math.Pow(utension, 2) + Math.Pow(ushear, 2);
            }
            else
            {
                ucombined1 = Math.Pow(utension, 1.5) + Math.Pow(ushear, 1.5);
            }

            ucombined2 = (utension + ushear) / 1.2;

            ucombined = Double.SetMin(new[] { ucombined1, ucombined2 });
            umax = Double.SetMax(new[] { utension, ushear, ucombined });

            // When either utilization is zero, the combined value is ignored and umax is simply
            // the larger of the two.
            if (utension == 0.0 | ushear == 0.0)
            {
                umax = Double.SetMax(new[] { utension, ushear });
            }

            // atccf29 is copied from atccf29max before the verdict; false is returned only when
            // umax exceeds 1.
            atccf29 = atccf29max;
            if (umax > 1.0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// groupoption 1, 2, 7 or 8 selects method A for every group. Any other option uses methods
        /// B or C, except for groups h, i and l, which then return false without calculating.
        /// </summary>
        public bool EvaluateAnchor()
        {
            if (groupoption == 1 | groupoption == 2 | groupoption == 7 | groupoption == 8)
            {
                //methode A
                //calculation of utilization factor without combined tension and bending

                return MethodA();
            }

            //methode B and C
            //calculation of utilization factor with combined tension and bending
            if (group != "h" && group != "i" && group != "l")
            {
                return MethodBC();
            }

            return false;
        }

        /// <summary>
        /// Tension distribution and verification run first. CombinedUtilizationFactor reads
        /// utension and ushear, so it runs last.
        /// </summary>
        private bool MethodA()
        {
            TensionLoadDistribution();
            TensionFailureVerification();
            // For group a the boolean from ShearFailure is not checked; the combined factor alone
            // decides the result.
            if (group == "a")
            {
                //only for one anchor
                ShearFailure();
                return CombinedUtilizationFactor();
            }

            // With no shear in either direction and mtsdd at zero, shear distribution is skipped
            // and both shear utilizations become 0, so CombinedUtilizationFactor returns the
            // tension utilization alone as umax.
            if (vsd1d == 0.0 & vsd2d == 0.0 & mtsdd == 0.0)
            {
                ushearsf = 0.0;
                ushear = 0.0;
            }
            else
            {
                ShearLoadDistribution();
                // A failed shear check ends method A with false before any combination.
                if (ShearFailure() == false)
                {
                    return false;
                }
            }

            return CombinedUtilizationFactor();
        }

        /// <summary>
        /// groupoption 5, 6, 11 or 12 chooses method C, and any other option reaching here chooses
        /// B. Tension distribution always runs, shear distribution only when some shear or mtsdd is
        /// nonzero. MethodBC_InitVars then loads the per-anchor nsd, vsd and alpham slots that both
        /// methods read.
        /// </summary>
        private bool MethodBC()
        {
            var useMethodC = false;
            if (groupoption == 5 || groupoption == 6 || groupoption == 11 || groupoption == 12)
            {
                useMethodC = true;
            }

            TensionLoadDistribution();

            if (!(vsd1d == 0.0 & vsd2d == 0.0 & mtsdd == 0.0))
            {
                ShearLoadDistribution();
            }

            MethodBC_InitVars();
            return useMethodC ? CalcMethodC() : CalcMethodB();
        }

        /// <summary>
        /// Method B checks fhsd against a design resistance frd built like a cone calculation on
        /// the edge distances c1p to c2n. It also checks each of up to four anchor slots in shear
        /// against a bending capacity reduced by that slot's tension share nsd/xfrd. The result is
        /// the plain maximum of the two utilizations, with no interaction formula.
        /// </summary>
        public bool CalcMethodB()
        {
            psic = GetPsic();
            // sccr and cccr are used for cracked concrete, scr and ccr otherwise.
            double loc_scr = sccr;
            double loc_ccr = cccr;

            if (Input.Concrete.Cracked == false)
            {
                loc_scr = scr;
                loc_ccr = ccr;
            }

            a0c = Math.Pow(loc_scr, 2);
            if (c1p < 0.5 * loc_scr)
            {
                acn1p = c1p;
            }
            else
            {
                acn1p = 0.5 * loc_scr;
            }

            if (c1n < 0.5 * loc_scr)
            {
                acn1n = c1n;
            }
            else
            {
                acn1n = 0.5 * loc_scr;
            }

            if (c2p < 0.5 * loc_scr)
            {
                acn2p = c2p;
            }
            else
            {
                acn2p = 0.5 * loc_scr;
            }

            if (c2n < 0.5 * loc_scr)
            {
                acn2n = c2n;
            }
            else
            {
                acn2n = 0.5 * loc_scr;
            }

            // The area uses sd1 and sd2 as set by the group initializer; group a zeroes both,
            // giving a single-anchor footprint. Example: loc_scr = 200, c1p = 60, other edges far,
            // sd1 = sd2 = 0 gives (100 + 60) × 200 = 32000, against a0c = 40000.
            ac = (acn1n + sd1 + acn1p) * (acn2n + sd2 + acn2p);
            minc = Double.SetMin(new[] { c1p, c1n, c2p, c2n });
            psis = 1.0;
            if (minc < loc_ccr)
            {
                psis = 0.7 + 0.3 * minc / loc_ccr;
            }

            if (distre >= 150.0 || (dre <= 10.0 && distre >= 100.0))
            {
                psire = 1.0;
            }
            else if (heff < 100.0)
            {
                psire = 0.5 + heff / 200.0;
            }
            else
            {
                psire = 1.0;
            }

            // Uncracked concrete multiplies the result by 1.4, and the base value below switches
            // from fcrk to frk.
            psiucr = 1.0;
            if (Input.Concrete.Cracked == false)
            {
                psiucr = 1.4;
            }

            // xfrd is frk (or fcrk when cracked) times psic over gammafrk, scaled by 1000. frd
            // applies the area and psi reductions and divides the result among no anchors.
            double xfrd = frk * psic * 1000.0 / gammafrk;
            if (Input.Concrete.Cracked)
            {
                xfrd = fcrk * psic * 1000.0 / gammafrk;
            }

            //tensil design load capacity
            frd = ac * psis * psire * psiucr * xfrd / (no * a0c);

            //validation
            if (e1 > 0.0 & m0rks == 0.0)
            {
                //no value for elasticity
                m0rks = -999999.0;
                return false;
            }

            // uv11 to uv44 are zeroed only when e1 > 0; a slot whose vsd is 0 then stays at 0 in
            // the maximum.
            uv = 0.0;
            if (e1 > 0.0)
            {
                uv11 = 0.0;
                uv22 = 0.0;
                uv33 = 0.0;
                uv44 = 0.0;
            }

            if (vsd11 != 0.0)
            {
                // The slot's tension share nsd11/xfrd reduces m0rks. The result is multiplied by
                // alpham11, divided by the lever arm (e1 + a3)/1000, then scaled by psic over
                // gammam0rks. Example: m0rks = 100, nsd11/xfrd = 0.25, alpham11 = 2, e1 + a3 = 50
                // gives 100 × 0.75 × 2 / 0.05 = 3000 before psic and gammam0rks.
                double x11 = m0rks * (1.0 - nsd11 / xfrd);
                double x112 = alpham11 * x11 / ((e1 + a3) / 1000.0);
                double v110 = x112 * psic / gammam0rks;
                uv11 = vsd11 / v110;
            }

            if (vsd22 != 0.0)
            {
                double x22 = m0rks * (1.0 - nsd22 / xfrd);
                double x222 = alpham22 * x22 / ((e1 + a3) / 1000.0);
                double v220 = x222 * psic / gammam0rks;
                uv22 = vsd22 / v220;
            }

            if (vsd33 != 0.0)
            {
                double x33 = m0rks * (1.0 - nsd33 / xfrd);
                double x332 = alpham33 * x33 / ((e1 + a3) / 1000.0);
                double v330 = x332 * psic / gammam0rks;
                uv33 = vsd33 / v330;
            }

            if (vsd44 != 0.0)
            {
                double x44 = m0rks * (1.0 - nsd44 / xfrd);
                double x442 = alpham44 * x44 / ((e1 + a3) / 1000.0);
                double v440 = x442 * psic / gammam0rks;
                uv44 = vsd44 / v440;
            }

            // The shear utilization is the largest of the four slot ratios.
            uv = Double.SetMax(new[] { uv11, uv22, uv33, uv44 });
            ushear = uv;

            // Tension utilization is fhsd over frd; umax is also copied into ucombined so later
            // readers see one value.
            uf = fhsd / frd;
            utension = uf;

            umax = Double.SetMax(new[] { uv, uf });
            ucombined = umax;
            if (umax > 1.0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method C differs from B only in frd. Here frd is frk or fcrk times psic over gammafrk,
        /// with no area, edge, reinforcement or spacing reduction. The same frd sets each slot's
        /// tension share in the shear checks.
        /// </summary>
        public bool CalcMethodC()
        {
            psic = GetPsic();
            if (Input.Concrete.Cracked)
            {
                frd = fcrk * psic * 1000.0 / gammafrk;
            }
            else
            {
                frd = frk * psic * 1000.0 / gammafrk;
            }

            if (e1 > 0.0 & m0rks == 0.0)
            {
                //no value for elasticity
                m0rks = -999999.0;
                return false;
            }

            uv = 0.0;
            if (e1 > 0.0)
            {
                uv11 = 0.0;
                uv22 = 0.0;
                uv33 = 0.0;
                uv44 = 0.0;
            }

            if (vsd11 != 0.0)
            {
                double x11 = m0rks * (1.0 - nsd11 / frd);
                double x112 = alpham11 * x11 / ((e1 + a3) / 1000.0);
                double v110 = x112 * psic / gammam0rks;
                uv11 = vsd11 / v110;
            }

            if (vsd22 != 0.0)
            {
                double x22 = m0rks * (1.0 - nsd22 / frd);
                double x222 = alpham22 * x22 / ((e1 + a3) / 1000.0);
                double v220 = x222 * psic / gammam0rks;
                uv22 = vsd22 / v220;
            }

            if (vsd33 != 0.0)
            {
                double x33 = m0rks * (1.0 - nsd33 / frd);
                double x332 = alpham33 * x33 / ((e1 + a3) / 1000.0);
                double v330 = x332 * psic / gammam0rks;
                uv33 = vsd33 / v330;
            }

            if (vsd44 != 0.0)
            {
                double x44 = m0rks * (1.0 - nsd44 / frd);
                double x442 = alpham44 * x44 / ((e1 + a3) / 1000.0);
                double v440 = x442 * psic / gammam0rks;
                uv44 = vsd44 / v440;
            }

            uv = Double.SetMax(new[] { uv11, uv22, uv33, uv44 });
            ushear = uv;

            uf = fhsd / frd;
            utension = uf;

            umax = Double.SetMax(new[] { uv, uf });
            ucombined = umax;
            if (umax > 1.0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Dispatches on the group letter to fill nsd11 to nsd44, vsd11 to vsd44, alpham11 to
        /// alpham44, fhsd, no, sd1 and sd2. A group letter without a case leaves them as they were.
        /// </summary>
        private void MethodBC_InitVars()
        {
            switch (group)
            {
                case "a":
                    MethodBC_InitVarsGroupA();
                    break;
                case "b":
                    MethodBC_InitVarsGroupB();
                    break;
                case "c":
                    MethodBC_InitVarsGroupC();
                    break;
                case "d":
                    MethodBC_InitVarsGroupD();
                    break;
                case "e":
                    MethodBC_InitVarsGroupE();
                    break;
                case "f":
                    MethodBC_InitVarsGroupF();
                    break;
                case "g":
                    MethodBC_InitVarsGroupG();
                    break;
            }
        }

        /// <summary>
        /// Group a is treated as a single anchor: slots 2 to 4 are zeroed, and the shear is the
        /// vector sum of vsd1d and vsd2d. fhsd is the resultant of ngsd and that shear. Example:
        /// ngsd = 3, vsd1d = 3, vsd2d = 4 gives vsd11 = 5 and fhsd = √34 ≈ 5.83.
        /// </summary>
        private void MethodBC_InitVarsGroupA()
        {
            psic = GetPsic();
            nsd22 = 0.0;
            alpham22 = 0.0;
            vsd22 = 0.0;
            nsd33 = 0.0;
            alpham33 = 0.0;
            vsd33 = 0.0;
            nsd44 = 0.0;
            alpham44 = 0.0;
            vsd44 = 0.0;
            nsd11 = ngsd;
            vsd11 = Math.Pow(
                       Math.Pow(vsd1d, 2) + 
                       Math.Pow(vsd2d, 2)
                    , 0.5);
            alpham11 = 1.0;
            fhsd = Math.Pow(Math.Pow(nsd11, 2) + Math.Pow(vsd11, 2), 0.5);
            // no = 1 and zero spacings make method B use a single anchor's area without sharing.
            no = 1.0;
            sd1 = 0.0;
            sd2 = 0.0;
        }

        private void MethodBC_InitVarsGroupB()
        {
            // Group b fills two slots, taking tension from nsd1 and nsd2 and shear from the
            // distributed values vsda1 and vsda2.
            nsd11 = nsd1;
            nsd22 = nsd2;
            nsd33 = 0.0;
            vsd33 = 0.0;
            alpham33 = 0.0;
            nsd44 = 0.0;
            vsd44 = 0.0;
            alpham44 = 0.0;
            // Without any shear and with mtsd at zero, the shear and alpham slots are zeroed so
            // both shear checks skip them.
            if (vsd1d == 0.0 & vsd2d == 0.0 & mtsd == 0.0)
            {
                vsd11 = 0.0;
                vsd22 = 0.0;
                alpham11 = 0.0;
                alpham22 = 0.0;
            }
            else
            {
                vsd11 = vsda1;
                vsd22 = vsda2;
                // alpham = sqrt((2·cos α)² + sin² α), with α in radians as Math.Cos expects. α = 0
                // gives 2 and α = π/2 gives 1, and the value falls steadily between them.
                alpham11 = Math.Pow(Math.Pow(Math.Cos(alphaa1) * 2.0, 2) + Math.Pow(Math.Sin(alphaa1), 2), 0.5);
                alpham22 = Math.Pow(Math.Pow(Math.Cos(alphaa2) * 2.0, 2) + Math.Pow(Math.Sin(alphaa2), 2), 0.5);
            }

            fsd1 = Math.Pow(Math.Pow(nsd11, 2) + Math.Pow(vsd11, 2), 0.5);
            fsd2 = Math.Pow(Math.Pow(nsd22, 2) + Math.Pow(vsd22, 2), 0.5);
            // fhsd is the larger of the two anchors' resultants.
            fhsd = Double.SetMax(new[] { fsd1, fsd2 });
            // A spacing below scr makes method B use one area spanning s1, shared by no = 2
            // anchors. Otherwise each anchor is checked alone with zero spacing.
            if (s1 < scr)
            {
                no = 2.0;
                sd1 = s1;
                sd2 = 0.0;
            }
            else
            {
                no = 1.0;
                sd1 = 0.0;
                sd2 = 0.0;
            }
        }
    }
}
